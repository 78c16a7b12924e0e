using System;
using UnityEngine;

/// <summary>
/// Reads the blueprint, part upgrade and tank tables from Resources/Data in Awake, each a header
/// line then one "a;b;c" row a line, and sets the stat bars' maxima from the upgrade table.
/// </summary>
public class DataReader : SingletonMonoBehaviour<DataReader>
{
	// [kind, level 1..5, NeedCount/UpValue]
	int[,,] bluePoint = new int[6, 6, 2];
	// [tank, part 0..4, level 0..5, TankUpGradeBarUnit.ValueType]
	float[,,,] upGrade = new float[8, 5, 6, 5];
	float[] baseScore = new float[8];
	// A tank's row: id, then the columns of PlayerTankManager.ValueType in order.
	string[][] playerTank = new string[8][];

	protected override void Awake ()
	{
		base.Awake ();

		ReadBluePointData ();
		ReadUpGradeData ();
		ReadPlayerTankData ();
	}

	static string[][] ReadTable (string path)
	{
		string[] lines = Resources.Load (path).ToString ().Trim ().Split ('\n');
		string[][] rows = new string[lines.Length - 1][];
		for (int i = 1; i < lines.Length; i++) {
			rows [i - 1] = lines [i].Trim ().Split (';');
		}
		return rows;
	}

	// type;level;count;value
	void ReadBluePointData ()
	{
		foreach (string[] d in ReadTable ("Data/BluePrint")) {
			int type = (int)Enum.Parse (typeof(BluePointManager.BlueType), d [0]);
			int level = int.Parse (d [1]);
			bluePoint [type, level, 0] = int.Parse (d [2]);
			bluePoint [type, level, 1] = int.Parse (d [3]);
		}
	}

	/// <summary>
	/// Rows "tank;part;level;score;money;value;coldTime;diamond", and "tank;score" base
	/// firepower in Data/UpGradeBase. Each bar's maximum is the highest value of its part.
	/// </summary>
	void ReadUpGradeData ()
	{
		foreach (string[] d in ReadTable ("Data/UpGrade")) {
			for (int k = 0; k < 5; k++) {
				upGrade [int.Parse (d [0]), int.Parse (d [1]), int.Parse (d [2]), k] = float.Parse (d [3 + k]);
			}
		}
		foreach (string[] d in ReadTable ("Data/UpGradeBase")) {
			baseScore [int.Parse (d [0])] = float.Parse (d [1]);
		}

		float[] max = new float[5];
		for (int t = 0; t < 8; t++) {
			for (int p = 0; p < 5; p++) {
				for (int l = 0; l < 6; l++) {
					max [p] = Mathf.Max (max [p], upGrade [t, p, l, (int)TankUpGradeBarUnit.ValueType.Value]);
				}
			}
		}
		TankUpGradeBarUnit.PowerMax = max [0];
		TankUpGradeBarUnit.HealthMax = max [1];
		TankUpGradeBarUnit.ShootRateMax = max [2];
		TankUpGradeBarUnit.SpeedMax = max [3];
		TankUpGradeBarUnit.PKHealthMax = max [4];
	}

	// id;name;shootType;describe;star;money;diamond;rmb
	void ReadPlayerTankData ()
	{
		foreach (string[] d in ReadTable ("Data/PlayerTank")) {
			playerTank [int.Parse (d [0])] = d;
		}
	}

	public int GetBluePointValue (BluePointManager.BlueType type, int level, BluePointManager.ValueType valueType)
	{
		return bluePoint [(int)type, level, (int)valueType];
	}

	/// <summary>
	/// Parts 0..3 are TankUpGradeBarUnit.PartType's; part 4 is the PK bar of the select panel.
	/// </summary>
	public float GetUpGradeValue (int tankID, int partID, int level, TankUpGradeBarUnit.ValueType valueType)
	{
		return upGrade [tankID, partID, level, (int)valueType];
	}

	public float GetUpGradeBaseScore (int tankID)
	{
		return baseScore [tankID];
	}

	public string GetPlayerTankValue (int tankID, PlayerTankManager.ValueType valueType)
	{
		return playerTank [tankID] [(int)valueType + 1];
	}
}
