/*
 * Static accessors for tank data read from DataReader by ValueType column. Numeric columns are
 * parsed with int.Parse. Pay type follows RMB, then Diamond, then Money. Skill names are mapped by
 * ID.
 */
using UnityEngine;

public class PlayerTankManager : MonoBehaviour {
	
	public enum ValueType
	{
		Name,
		ShootType,
		Describe,
		StarLevel,
		MoneyNeed,
		DiamondNeed,
		RMBNeed,
	}

	public static string GetName( int tankID )
	{
		return DataReader.Instance.GetPlayerTankValue(tankID  , ValueType.Name );
	}
	public static string GetShootType( int tankID )
	{
		// Only the shoot type is passed through Localization here; the name and description are
		// returned as stored.
		return Localization.Get( DataReader.Instance.GetPlayerTankValue(tankID  , ValueType.ShootType ) );
	}
	public static string GetDescribe( int tankID )
	{
		return DataReader.Instance.GetPlayerTankValue(tankID  , ValueType.Describe );
	}
	public static int GetStarLevel( int tankID )
	{
		string value = DataReader.Instance.GetPlayerTankValue(tankID  , ValueType.StarLevel );
		// int.Parse throws if the stored value is not an integer.
		return int.Parse(value);
	}
	public static int GetMoneyNeed( int tankID )
	{
		string value = DataReader.Instance.GetPlayerTankValue(tankID  , ValueType.MoneyNeed );
		return int.Parse(value);
	}
	public static int GetDiamondNeed( int tankID )
	{
		string value = DataReader.Instance.GetPlayerTankValue(tankID  , ValueType.DiamondNeed );
		return int.Parse(value);
	}
	public static int GetRMBNeed( int tankID )
	{
		string value = DataReader.Instance.GetPlayerTankValue(tankID  , ValueType.RMBNeed );
		return int.Parse(value);
	}

	public enum PayType
	{
		Money,
		Diamond,
		RMB
	}

	public static PayType GetPayType( int tankID )
	{
		// The first positive price wins. RMB 0 and Diamond 50 give Diamond; with both at 0 it
		// falls to Money.
		if ( GetRMBNeed(tankID) > 0 )
			return PayType.RMB;
		if ( GetDiamondNeed(tankID) > 0 )
			return PayType.Diamond;
		return PayType.Money;
	}

	/// <summary>
	/// Uses the same order as GetPayType, so it returns the price in that pay type.
	/// </summary>
	public static int GetPayValueCurrent( int tankID )
	{
		if ( GetRMBNeed(tankID) > 0 )
			return GetRMBNeed(tankID);
		if ( GetDiamondNeed(tankID) > 0 )
			return GetDiamondNeed(tankID);
		return GetMoneyNeed(tankID);
	}

	public static int GetPayTypeCost( int tankID , PayType type )
	{
		if ( type == PayType.Money )
			return GetMoneyNeed(tankID);
		if ( type == PayType.Diamond )
			return GetDiamondNeed(tankID);
		if ( type == PayType.RMB )
			return GetRMBNeed( tankID );
		// Reached only for a value outside the three PayType members.
		return 0;
	}

	public static string GetTankSkillType( int tankID )
	{
		// An ID outside 0–7 leaves the result empty.
		string skillType = string.Empty;

		if ( tankID == 0 )
		{
			skillType = "直线导弹";
		}
		else if ( tankID == 1 )
		{
			skillType = "反弹导弹";
		}
		else if ( tankID == 2 )
		{
			skillType = "双枚导弹"; 
		}
		else if ( tankID == 3 )
		{
			skillType = "辅助机枪";
		}
		else if ( tankID == 4 )
		{
			skillType = "激光导弹";
		}
		else if ( tankID == 5 )
		{
			skillType = "追踪导弹";
		}
		else if ( tankID == 6 )
		{
			skillType = "散射导弹";
		}
		else if ( tankID == 7 )
		{
			skillType = "投掷导弹";
		}

		return skillType;
	}
}
