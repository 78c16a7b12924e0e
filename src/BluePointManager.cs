/*
 * Keeps the blueprint upgrade state for six BlueType kinds. Each kind's level and collected count
 * live in PlayerPrefs, under "BlueLevel" or "BlueCount" followed by the enum name, and the effect
 * value for a level is read from DataReader. The display helpers build localized names and
 * descriptions filled with the next level's value. The gameplay helpers read the current level's
 * value and return 0 while the level is 0.
 */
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

	/// <summary>
	/// Unit suffix placed after a shown value: Shield's value is a count, so it gets none, and
	/// every other type gets the localized percent.
	/// </summary>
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
		// A type matched by none of the branches falls through to a lookup with an empty key.
		return Localization.Get(string.Empty);
	}
  
	public static string GetDestribe(BlueType type)
	{
		if(type == BlueType.Money)
		{
			// Each template takes {0} for the UpValue; the Box one also takes {1} for seconds,
			// which is why GetUIShowDestribe passes it an extra argument.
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
	
	/// <summary>
	/// The level shown is the next one to reach: stored level plus one, capped at 5, so level 0
	/// shows 1 and levels 4 and above show 5.
	/// </summary>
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
		int level = GetUIShowLevel(type);
		// Uses the shown (next) level rather than the stored one, so the text previews the
		// upgrade.
		int value = GetBluePrintValue(type,level,ValueType.UpValue);
		string description;
		if(type == BlueType.Box)
		{
			description = string.Format(GetDestribe(type),value,GetBoxAddTimeValue(level));
		}
		else
		{
			description = string.Format(GetDestribe(type),value);
		}
		return description;
	}

	public static int GetBluePrintValue(BlueType type,int level,ValueType valueType)
	{
		return DataReader.Instance.GetBluePointValue(type,level,valueType);
	}

	/// <summary>
	/// Two seconds per level from 1 to 5, so level 3 gives 6; any other level, including 0, gives
	/// 0.
	/// </summary>
	public static int GetBoxAddTimeValue(int level)
	{
		int addTime = 0;
		if(level == 1)
		{
			addTime = 2;
		}
		else if(level == 2)
		{
			addTime = 4;
		}
		else if(level == 3)
		{
			addTime = 6;
		}
		else if(level == 4)
		{
			addTime = 8;
		}
		else if(level == 5)
		{
			addTime = 10;
		}
		return addTime;
	}

	public static int GetCurrentBoxAddTimeValue()
	{
		int boxLevel = GetBluePrintLevel(BlueType.Box);
		return GetBoxAddTimeValue(boxLevel);
	}

	public static int GetBluePrintLevel(BlueType type)
	{
		// The key is the prefix joined with the enum member name, e.g. Shield gives
		// "BlueLevelShield", so renaming a member leaves its saved level unread.
		string key = "BlueLevel" + type;
		return PlayerPrefs.GetInt(key,0);
	}

	public static void SetBluePrintLevel(BlueType type,int level)
	{
		string key = "BlueLevel" + type;
		PlayerPrefs.SetInt(key,level);
		// The analytics label is the key with the level appended, e.g. "BlueLevelMoney3".
		Umeng.Analytics.Event("BluePrintLevel",key + level);
	}

	public static int GetBluePrintCount(BlueType type)
	{
		string key = "BlueCount" + type;
		return PlayerPrefs.GetInt(key,0);
	}
	
	public static void AddBluePrintCount(BlueType type,int addCount)
	{
		string key = "BlueCount" + type;
		// Read, add and write back; a negative addCount lowers the stored count.
		int count = GetBluePrintCount(type);
		count += addCount;
		PlayerPrefs.SetInt(key,count);
	}
	
	public static float GetCurrentValue(BlueType type)
	{
		int level = GetBluePrintLevel(type);
		// Level 0 returns 0 without asking DataReader; otherwise the integer UpValue for that
		// level is returned as a float.
		if(level == 0)
		{
			return 0;
		}
		return GetBluePrintValue(type,level,ValueType.UpValue);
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
		// A flat 5 is added to the DoubleHit value and compared with a uniform roll in 0..100, so
		// a value of 10 makes rolls up to 15 succeed.
		float chance = GetCurrentValue(BlueType.DoubleHit);
		chance += 5f;
		float roll = Random.Range(0f,100f);
		if(roll <= chance)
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
		// Turns the percent into a fraction, so a stored value of 20 gives 0.2.
		return GetCurrentValue(BlueType.DestroyHealth) * 0.01f;
	}

}
