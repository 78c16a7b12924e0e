using UnityEngine;

/// <summary>
/// Level mode: the level table and the trips between the menu and a level's scene. The menu root
/// rides along into the level (its over panel shows the result) and is rebuilt on the way back.
/// </summary>
public static class LevelManager
{
	public enum ValueType
	{
		ScoreNeed,
		Money,
		EX
	}

	const string menuScene = "Menu";

	// Data/Level rows "level;scoreNeed;money;ex" after a header line, by level ID.
	static int[][] levelData = ReadLevelData ();

	static int[][] ReadLevelData ()
	{
		string[] lines = Resources.Load ("Data/Level").ToString ().Trim ().Split ('\n');
		int[][] data = new int[lines.Length][];
		for (int i = 1; i < lines.Length; i++) {
			string[] fields = lines [i].Trim ().Split (';');
			data [int.Parse (fields [0])] = new int[] { int.Parse (fields [1]), int.Parse (fields [2]), int.Parse (fields [3]) };
		}
		return data;
	}

	public static int GetLevelValue (int levelID, ValueType type)
	{
		return levelData [levelID] [(int)type];
	}

	/// <summary>
	/// Level 1 is "level_1001", level 36 "level_1036"; the PK maps are level_0001..level_0005.
	/// </summary>
	public static string GetLevelScene (int levelID)
	{
		return "level_" + (1000 + levelID);
	}

	/// <summary>
	/// Costs one fuel (none left: the fuel popup opens instead), then loads the level's scene
	/// with the menu root kept and switched to game mode.
	/// </summary>
	public static void StartLevel (int levelID)
	{
		if (!EnergyManager.UseEnergy ()) {
			EnergyPopUp.Create ();
			return;
		}

		PlayerManager.LevelSelect = levelID;

		NewUIManager manager = SingletonMonoBehaviour<NewUIManager>.Instance;
		Object.DontDestroyOnLoad (manager.gameObject);
		manager.ToGame ();

		Application.LoadLevel (GetLevelScene (levelID));
	}

	/// <summary>
	/// Back to the menu scene, whose fresh menu root opens at NewUIManager.firstSelectPage. A level
	/// keeps the old menu root, a PK scene does not.
	/// </summary>
	public static void StartMenu ()
	{
		if (SingletonMonoBehaviour<NewUIManager>.Instance) {
			SingletonMonoBehaviour<NewUIManager>.Instance.ToDestroy ();
		}
		Application.LoadLevel (menuScene);
	}
}
