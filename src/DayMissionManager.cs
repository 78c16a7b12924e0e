/*
 * Daily three-mission system kept in PlayerPrefs. On a new day-of-year, Awake clears progress and
 * flags, stores today, and rolls three mission types with target counts for slots 0 to 2. Gameplay
 * calls AddTodayMissionCount to add to a per-type count, and CheckMission compares that count with
 * each slot's target to set the slot's completion flag. UI rows read the per-slot type, target,
 * completion and claim flags. Keys join a prefix with either the slot number or the enum member's
 * name.
 */
using UnityEngine;

public class DayMissionManager : MonoBehaviour
{

	public enum MissionType
	{
		EndLevelUp = 0,
		AllHealthBag = 1,
		AllTimeNoHit = 2,
		EndDestroyEnemy = 3,
		AllDestroyEnemyTotle = 4,
		EndTimeLive = 5,
		EndScore = 6,
		TimeDestroyEnemy = 7,
		EndFirst = 8,
		TimeFirst = 9,
		AllRunWayTotle = 10,
	}
	
	/// <summary>
	/// These arrays are used only while rolling missions; the PlayerPrefs copies are what the rest
	/// of the code reads.
	/// </summary>
	MissionType[] typeList = new MissionType[3];

	int[] missionNeedCount = new int[3];

	static public int LastDay {
		get {
			return PlayerPrefs.GetInt ("DayMissionLastDay", -1);
		}
		set {
			PlayerPrefs.SetInt ("DayMissionLastDay", value);
		}
	}
	
	static public void SetToday ()
	{
		LastDay = System.DateTime.Now.DayOfYear;
	}
	
	static public bool IsNewDay ()
	{
		
		if (LastDay == System.DateTime.Now.DayOfYear) {
			return false;
		}
		
		return true;
	}

	static public MissionType GetTodayMissionType (int missionID)
	{
		string key = "TodayMissionType" + missionID;
		
		// An unset key reads as 0, which is EndLevelUp.
		return (MissionType)PlayerPrefs.GetInt (key);
	}
	
	static public void SetTodayMissionType (int missionID, MissionType type)
	{
		string key = "TodayMissionType" + missionID;
		PlayerPrefs.SetInt (key, (int)type);
	}

	static public int GetTodayMissionNeedCount (int missionID)
	{
		string key = "TodayMissionNeedCount" + missionID;
		
		return PlayerPrefs.GetInt (key);
	}
	
	static public void SetTodayMissionNeedCount (int missionID, int count)
	{
		string key = "TodayMissionNeedCount" + missionID;
		PlayerPrefs.SetInt (key, count);
	}

	/// <summary>
	/// Reading the flag also sets it, so the first call for a type returns true and every later
	/// call returns false.
	/// </summary>
	static public bool CheckIsFirstMission (MissionType type)
	{
		string key = "FirstMission" + type;
		int value = PlayerPrefs.GetInt (key, 0);

		if (value == 0) {
			PlayerPrefs.SetInt (key, 1);
			return true;
		}

		return false;
	}

	/// <summary>
	/// A type's first mission asks the first-time value; later ones roll. Example: EndLevelUp gives 5
	/// the first time, then 9 + [0,12), so 9 to 20.
	/// </summary>
	static public int GetMissionNeedCount (MissionType type)
	{
		int returnValue = 0;
		if (type == MissionType.EndLevelUp) {
			if (CheckIsFirstMission (type)) {
				returnValue = 5;
			} else {
				returnValue = 9 + Random.Range (0, 12);
			}
		} else if (type == MissionType.AllHealthBag) {
			if (CheckIsFirstMission (type)) {
				returnValue = 10;
			} else {
				returnValue = 15 + Random.Range (0, 16);
			}
		} else if (type == MissionType.AllTimeNoHit) {
			if (CheckIsFirstMission (type)) {
				returnValue = 30;
			} else {
				returnValue = 30 + Random.Range (0, 31);
			}
		} else if (type == MissionType.EndDestroyEnemy) {
			if (CheckIsFirstMission (type)) {
				returnValue = 3;
			} else {
				returnValue = 3 + Random.Range (0, 3);
			}
		} else if (type == MissionType.AllDestroyEnemyTotle) {
			if (CheckIsFirstMission (type)) {
				returnValue = 10;
			} else {
				returnValue = 15 + Random.Range (0, 16);
			}
		} else if (type == MissionType.EndTimeLive) {
			if (CheckIsFirstMission (type)) {
				returnValue = 30;
			} else {
				returnValue = 45 + Random.Range (0, 16);
			}
		} else if (type == MissionType.EndScore) {
			if (CheckIsFirstMission (type)) {
				returnValue = 2000;
			} else {
				// Random.Range with ints excludes the maximum, so EndScore targets fall between
				// 2000 and 5000.
				returnValue = 2000 + Random.Range (0, 3001);
			}
		} else if (type == MissionType.TimeDestroyEnemy) {
			if (CheckIsFirstMission (type)) {
				returnValue = 5;
			} else {
				returnValue = 8 + Random.Range (0, 8);
			}
		} else if (type == MissionType.EndFirst) {
			if (CheckIsFirstMission (type)) {
				returnValue = 1;
			} else {
				returnValue = 1 + Random.Range (0, 3);
			}
		} else if (type == MissionType.TimeFirst) {
			if (CheckIsFirstMission (type)) {
				returnValue = 1;
			} else {
				returnValue = 1 + Random.Range (0, 3);
			}
		} else if (type == MissionType.AllRunWayTotle) {
			if (CheckIsFirstMission (type)) {
				returnValue = 1000;
			} else {
				returnValue = 2000 + Random.Range (0, 1001);
			}
		}
		
		// A type with no branch gets a target of 0.
		return returnValue;
	}

	/// <summary>
	/// Each text has a {0} placeholder that DayMissionUnit fills with the target through
	/// string.Format. The fallback shows the bare number.
	/// </summary>
	static public string GetMissionDescribe (MissionType type)
	{
		if (type == MissionType.EndLevelUp) {
			return Localization.Get("无尽模式单场游戏升到{0}级");
		}else if (type == MissionType.AllHealthBag) {
			return Localization.Get("单场游戏收集到{0}个补血包");
		}else if (type == MissionType.AllTimeNoHit) {
			return Localization.Get("单场{0}秒内未收到任何伤害");
		}else if (type == MissionType.EndDestroyEnemy) {
			return Localization.Get("无尽模式单场击毁{0}辆坦克");
		}else if (type == MissionType.AllDestroyEnemyTotle) {
			return Localization.Get("累计击毁{0}辆坦克");
		}else if (type == MissionType.EndTimeLive) {
			return Localization.Get("无尽模式单场游戏生存{0}秒");
		}else if (type == MissionType.EndScore) {
			return Localization.Get("无尽模式单场获得{0}分以上");
		}else if (type == MissionType.TimeDestroyEnemy) {
			return Localization.Get("限时模式单场摧毁{0}架坦克");
		}else if (type == MissionType.EndFirst) {
			return Localization.Get("无尽模式{0}次单场排名第1");
		}else if (type == MissionType.TimeFirst) {
			return Localization.Get("限时模式{0}次单场排名第1");
		}else if (type == MissionType.AllRunWayTotle) {
			return Localization.Get("累计行走{0}米");
		}
		
		
		return "{0}";
	}

	static public void AddTodayMissionCount (MissionType type, int count = 1)
	{
		string key = "TodayMissionCount" + type;
		int value = PlayerPrefs.GetInt (key);
		value += count;

		// The check runs on the new total before it is saved. A completion flag, once set, is not
		// cleared by this method.
		CheckMission (type, value);

		PlayerPrefs.SetInt (key, value);
	}

	/// <summary>
	/// Resets the per-match counts but keeps the cumulative kill and distance totals and the two
	/// first-place counts. The index loop assumes the enum values run 0 to n-1 with no gaps.
	/// </summary>
	static public void CleanLevelMissionCount ()
	{
		for (int i = 0; i < System.Enum.GetValues(typeof(MissionType)).Length; i++) {
			if (i == (int)(MissionType.AllDestroyEnemyTotle))
				continue;
			if (i == (int)(MissionType.AllRunWayTotle))
				continue;
			if (i == (int)(MissionType.EndFirst))
				continue;
			if (i == (int)(MissionType.TimeFirst))
				continue;
			
			string key = "TodayMissionCount" + (MissionType)i;
			PlayerPrefs.SetInt (key, 0);
		}
	}

	static public void CleanTodayMissionCount ()
	{
		for (int i = 0; i < System.Enum.GetValues(typeof(MissionType)).Length; i++) {

			string key = "TodayMissionCount" + (MissionType)i;
			PlayerPrefs.SetInt (key, 0);
		}
	}

	static public void CheckMission (MissionType type, int count)
	{
		// Every slot whose type matches and whose target is reached gets its flag set.
		for (int i = 0; i < 3; i++) {
			if (type == GetTodayMissionType (i)
				&& count >= GetTodayMissionNeedCount (i)) {
				string key = "TodayMissionComplet" + i;
				PlayerPrefs.SetInt (key, 1);
			}
		}
	}

	static public bool CheckTodayMissionIsFinish (int missionID)
	{
		string key = "TodayMissionComplet" + missionID;
		
		if (PlayerPrefs.GetInt (key) == 1) {
			return true;
		}
		
		return false;
	}

	static public bool GetTodayMissionIsGet (int missionID)
	{
		string key = "GetTodayMissionIsGet" + missionID;
		
		if (PlayerPrefs.GetInt (key) == 1) {
			return true;
		}
		
		return false;
	}
	
	static public void SetTodayMissionIsGet (int missionID, int value)
	{
		string key = "GetTodayMissionIsGet" + missionID;
		
		PlayerPrefs.SetInt (key, value);
	}

	/// <summary>
	/// Clears completion and claim flags for all three slots and every per-type count. The
	/// first-mission flags are left alone.
	/// </summary>
	static public void CleanData ()
	{
		for (int i = 0; i < 3; i++) {
			string key = "TodayMissionComplet" + i;
			PlayerPrefs.SetInt (key, 0);
			SetTodayMissionIsGet (i, 0);
		}
		CleanTodayMissionCount ();
	}

	// Use this for initialization
	void Awake ()
	{
		CheckMission ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void CheckMission ()
	{
		// With LastDay at its default of -1, the very first Awake always rolls missions.
		if (IsNewDay ()) {
			CleanData ();
			SetToday ();
			
			SetNewMission ();

		}
	}

	void SetNewMission ()
	{
		// The int Random.Range excludes the maximum, so the draw covers 0 to 10, every enum value.
		typeList [0] = (MissionType)Random.Range (0, System.Enum.GetValues(typeof(MissionType)).Length);
		
		// Setting i to 200 ends the loop after the first distinct draw. If 100 draws in a row
		// match, the last draw is kept.
		for (int i = 0; i < 100; i++) {
			typeList [1] = (MissionType)Random.Range (0, System.Enum.GetValues(typeof(MissionType)).Length);
			
			if (typeList [0] != typeList [1]) {
				i = 200;
			}
		}

		for (int i = 0; i < 100; i++) {
			typeList [2] = (MissionType)Random.Range (0, System.Enum.GetValues(typeof(MissionType)).Length);
			
			if (typeList [0] != typeList [2] && typeList [1] != typeList [2]) {
				i = 200;
			}
		}

		for (int i = 0; i < 3; i++) {
			// GetMissionNeedCount uses up each type's first-time flag, so a type's first roll gets
			// the fixed starting target.
			missionNeedCount [i] = GetMissionNeedCount (typeList [i]);
			SetTodayMissionType (i, typeList [i]);
			SetTodayMissionNeedCount (i, missionNeedCount [i]);
		}
	}
}
