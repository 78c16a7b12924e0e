using UnityEngine;

/// <summary>
/// The player's lasting data in PlayerPrefs: coins, diamonds, tanks, levels, EX and part levels,
/// plus the counters of the level being played, which NewOverPanel shows.
/// </summary>
public static class PlayerManager
{
	public static int levelMoney;
	public static int boxMoney;
	public static int levelBluePrint;
	public static int levelDiamond;

	/// <summary>
	/// The level being played; StartLevel sets it and NewOverPanel pays it out.
	/// </summary>
	public static int LevelSelect = 1;

	public static int Money
	{
		get { return PlayerPrefs.GetInt ("Money", 1000); }
		set { PlayerPrefs.SetInt ("Money", value); }
	}

	public static void AddMoney (int value)
	{
		Money += value;
	}

	public static bool IsMoneyEnough (int value)
	{
		return Money >= value;
	}

	public static int Diamond
	{
		get { return PlayerPrefs.GetInt ("Diamond", 20); }
		set { PlayerPrefs.SetInt ("Diamond", value); }
	}

	/// <summary>
	/// The equipped tank.
	/// </summary>
	public static int TankID
	{
		get { return PlayerPrefs.GetInt ("TankID", 0); }
		set { PlayerPrefs.SetInt ("TankID", value); }
	}

	public static bool IsTankHave (int tankID)
	{
		return tankID == 0 || PlayerPrefs.GetInt ("TankHave" + tankID) == 1;
	}

	public static void BuyTank (int tankID)
	{
		PlayerPrefs.SetInt ("TankHave" + tankID, 1);
	}

	/// <summary>
	/// The highest level won; TestButton writes the same key.
	/// </summary>
	public static int LevelPassed
	{
		get { return PlayerPrefs.GetInt ("completed", 0); }
		set { PlayerPrefs.SetInt ("completed", value); }
	}

	public static int GetNextLevel ()
	{
		return Mathf.Min (LevelPassed + 1, MyApplication.levelCount);
	}

	public static bool IsLevelWined (int levelID)
	{
		return PlayerPrefs.GetInt ("LevelWined" + levelID) == 1;
	}

	public static void SetLevelWined (int levelID)
	{
		PlayerPrefs.SetInt ("LevelWined" + levelID, 1);
		if (levelID > LevelPassed) {
			LevelPassed = levelID;
		}
	}

	/// <summary>
	/// All EX ever earned; the level and the bar are worked out from it.
	/// </summary>
	public static int PlayerEX
	{
		get { return PlayerPrefs.GetInt ("PlayerEX", 0); }
		set { PlayerPrefs.SetInt ("PlayerEX", value); }
	}

	/// <summary>
	/// Level n needs 100 * n EX to reach n + 1: 100 EX gives level 2, 300 gives level 3.
	/// </summary>
	static int GetLevelNeedEX (int level)
	{
		return level * 100;
	}

	public static int GetPlayerLevel ()
	{
		int level = 1;
		int ex = PlayerEX;
		while (ex >= GetLevelNeedEX (level)) {
			ex -= GetLevelNeedEX (level);
			level++;
		}
		return level;
	}

	/// <summary>
	/// EX earned inside the current level.
	/// </summary>
	public static int GetCurrentLevelEX ()
	{
		int ex = PlayerEX;
		for (int i = 1; i < GetPlayerLevel (); i++) {
			ex -= GetLevelNeedEX (i);
		}
		return ex;
	}

	public static int GetCurrentLevelNeedMax ()
	{
		return GetLevelNeedEX (GetPlayerLevel ());
	}

	public static int GetLevelUpLeaveEx ()
	{
		return GetCurrentLevelNeedMax () - GetCurrentLevelEX ();
	}

	/// <summary>
	/// Firepower of the equipped tank: its base plus the score of every part level reached, as
	/// NewTankSelectPanel.ReflashBar sums it.
	/// </summary>
	public static int GetCurrentScore ()
	{
		int tankID = TankID;
		int score = (int)DataReader.Instance.GetUpGradeBaseScore (tankID);
		for (int i = 0; i < 4; i++) {
			for (int j = 1; j <= GetTankPartLevel (tankID, i); j++) {
				score += (int)DataReader.Instance.GetUpGradeValue (tankID, i, j, TankUpGradeBarUnit.ValueType.Score);
			}
		}
		return score;
	}

	public static int GetTankPartLevel (int tankID, int partID)
	{
		return PlayerPrefs.GetInt ("TankPartLevel" + tankID + "_" + partID, 0);
	}

	public static void AddTankPartLevel (int tankID, int partID)
	{
		PlayerPrefs.SetInt ("TankPartLevel" + tankID + "_" + partID, GetTankPartLevel (tankID, partID) + 1);
	}

	/// <summary>
	/// The end of a part's wait is stored in the callers' seconds (DateTime based), keyed to the
	/// level it leaves, so it survives a restart and ends with that level.
	/// </summary>
	static string WaitKey (int tankID, TankUpGradeBarUnit.PartType part, int level)
	{
		return "TankPartWait" + tankID + "_" + (int)part + "_" + level;
	}

	public static bool IsTankPartWait (int tankID, TankUpGradeBarUnit.PartType part, int level)
	{
		return PlayerPrefs.GetInt (WaitKey (tankID, part, level)) != 0;
	}

	/// <summary>
	/// Seconds left at nowSec; zero or less once the wait is over.
	/// </summary>
	public static int GetTankPartLevelWait (int tankID, TankUpGradeBarUnit.PartType part, int level, int nowSec)
	{
		return PlayerPrefs.GetInt (WaitKey (tankID, part, level)) - nowSec;
	}

	public static void SetTankPartLevelWait (int tankID, TankUpGradeBarUnit.PartType part, int level, int endSec)
	{
		PlayerPrefs.SetInt (WaitKey (tankID, part, level), endSec);
	}
}
