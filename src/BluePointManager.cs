using UnityEngine;

public class BluePointManager : MonoBehaviour {

	public enum BlueType
	{
		Money = 0,
		Box,
		Shield,
		DoubleHit,
		HitHealth,
		DestroyHealth,
	}

	public enum ValueType
	{
		NeedCount = 0,
		UpValue
	}

	public static string GetValueBack(BlueType type)
	{
		if(type == BlueType.Shield)
		{
			return string.Empty;
		}
		return Localization.Get("%");
	}

	public static string GetName(BlueType type)
	{
		if(type == BlueType.Money)
		{
			return Localization.Get("印钞机");
		}
		else if(type == BlueType.Box)
		{
			return Localization.Get("幸运装置");
		}
		else if(type == BlueType.Shield)
		{
			return Localization.Get("量子盾");
		}
		else if(type == BlueType.DoubleHit)
		{
			return Localization.Get("爆破弹");
		}
		else if(type == BlueType.HitHealth)
		{
			return Localization.Get("修理箱");
		}
		else if(type == BlueType.DestroyHealth)
		{
			return Localization.Get("吸血装置");
		}
		return Localization.Get(string.Empty);
	}
  
	public static string GetDestribe(BlueType type)
	{
		if(type == BlueType.Money)
		{
			return Localization.Get("结算时，军费额外加成{0}%");
		}
		else if(type == BlueType.Box)
		{
			return Localization.Get("战斗中宝箱掉落提升{0}%，停留时间增加{1}秒");
		}
		else if(type == BlueType.Shield)
		{
			return Localization.Get("阻挡敌人炮弹{0}次");
		}
		else if(type == BlueType.DoubleHit)
		{
			return Localization.Get("提升坦克{0}%暴击率");
		}
		else if(type == BlueType.HitHealth)
		{
			return Localization.Get("受到攻击后有{0}%几率回复10%生命");
		}
		else if(type == BlueType.DestroyHealth)
		{
			return Localization.Get("击毁敌人后回复{0}%生命值");
		}
		return Localization.Get(string.Empty);
	}
	
	public static int GetUIShowLevel(BlueType type)
	{
		int _level = GetBluePrintLevel(type);
		_level ++;
		if(_level >= 5)
		{
			_level = 5;
		}
		return _level;
	}
		
	public static string GetUIShowDestribe(BlueType type)
	{
		int _l = GetUIShowLevel(type);
		int _v = GetBluePrintValue(type,_l,ValueType.UpValue);
		string _d;
		if(type == BlueType.Box)
		{
			_d = string.Format(GetDestribe(type),_v,GetBoxAddTimeValue(_l));
		}
		else
		{
			_d = string.Format(GetDestribe(type),_v);
		}
		return _d;
	}

	public static int GetBluePrintValue(BlueType type,int level,ValueType valueType)
	{
		int _i = DataReader.Instance.GetBluePointValue(type,level,valueType);
		return _i;
	}

	public static int GetBoxAddTimeValue(int level)
	{
		int _i = 0;
		if(level == 1)
		{
			_i = 2;
		}
		else if(level == 2)
		{
			_i = 4;
		}
		else if(level == 3)
		{
			_i = 6;
		}
		else if(level == 4)
		{
			_i = 8;
		}
		else if(level == 5)
		{
			_i = 10;
		}
		return _i;
	}

	public static int GetCurrentBoxAddTimeValue()
	{
		int _current = GetBluePrintLevel(BlueType.Box);
		int _i = GetBoxAddTimeValue(_current);
		return _i;
	}

	public static int GetBluePrintLevel(BlueType type)
	{
		string _s = "BlueLevel" + type;
		int _i = PlayerPrefs.GetInt(_s,0);
		return _i;
	}

	public static void SetBluePrintLevel(BlueType type,int level)
	{
		string _s = "BlueLevel" + type;
		PlayerPrefs.SetInt(_s,level);
		Umeng.Analytics.Event("BluePrintLevel",_s + level);
	}

	public static int GetBluePrintCount(BlueType type)
	{
		string _s = "BlueCount" + type;
		int _i = PlayerPrefs.GetInt(_s,0);
		return _i;
	}
	
	public static void AddBluePrintCount(BlueType type,int addCount)
	{
		string _s = "BlueCount" + type;
		int _i = GetBluePrintCount(type);
		_i += addCount;
		PlayerPrefs.SetInt(_s,_i);
	}
	
	public static float GetCurrentValue(BlueType type)
	{
		int _l = GetBluePrintLevel(type);
		if(_l == 0)
		{
			return 0;
		}
		float _v = GetBluePrintValue(type,_l,ValueType.UpValue);
		return _v;
	}
	
	public static float GetMoneyAddPer()
	{
		return GetCurrentValue(BlueType.Money);
	}
	
	public static float GetBoxRandomAdd()
	{
		return GetCurrentValue(BlueType.Box);
	}
	
	public static int GetShieldCount()
	{
		return (int)GetCurrentValue(BlueType.Shield);
	}
	
	public static bool IsDoubleHit()
	{
		float _v = GetCurrentValue(BlueType.DoubleHit);
		_v += 5f;
		float _r = Random.Range(0f,100f);
		if(_r <= _v)
		{
			return true;
		}
		return false;
	}
	
	public static float GetHitHealthRandom()
	{
		return GetCurrentValue(BlueType.HitHealth);
	}
	
	public static float GetDestroyHealth()
	{
		return GetCurrentValue(BlueType.DestroyHealth) * 0.01f;
	}

}
