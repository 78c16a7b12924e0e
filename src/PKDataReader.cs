/*
 * Loads text assets at startup: three ranking tables copied into PlayerPrefs per game mode, and a
 * list of AI names. The static getters then read those entries by mode and rank slot.
 */
using UnityEngine;

public class PKDataReader : SingletonMonoBehaviour<PKDataReader>
{
	public static string[] AINameList;
	void Start () {
	
	}
	
	void Update () {
	
	}

	protected override void Awake ()
    {
		base.Awake ();

		// Runs on every Awake, overwriting stored ranking values with the asset's.
		ReadRankingTimeData();
		ReadRankingEndlessData();
		ReadRankingCrownData();

		ReadAINameData();
	}
	
	//Ranking
	void ReadRankingTimeData()
	{
		string s = Resources.Load("Data/RankingTime").ToString();
		// Each line is "score;name" and its index is the rank slot, giving keys such as
		// "RankingTimeMode0" from the enum name. Every line needs an integer, a ';' and a name, or
		// Parse or the index throws.
		string[] lineDatas = s.Split('\n');
		for(int i = 0;i < lineDatas.Length;i++)
		{
			string[] datas = lineDatas[i].Split(';');
			PlayerPrefs.SetInt("Ranking"+GameManager.GameMode.TimeMode+i,int.Parse(datas[0]));
			PlayerPrefs.SetString("RankingName"+GameManager.GameMode.TimeMode+i,datas[1]);
		}
	}

	void ReadRankingEndlessData()
	{
		string s = Resources.Load("Data/RankingEndless").ToString();
		string[] lineDatas = s.Split('\n');
		for(int i = 0;i < lineDatas.Length;i++)
		{
			string[] datas = lineDatas[i].Split(';');
			PlayerPrefs.SetInt("Ranking"+GameManager.GameMode.EndlessMode+i,int.Parse(datas[0]));
			PlayerPrefs.SetString("RankingName"+GameManager.GameMode.EndlessMode+i,datas[1]);
		}
	}
	void ReadRankingCrownData()
	{
		string s = Resources.Load("Data/RankingCrown").ToString();
		string[] lineDatas = s.Split('\n');
		for(int i = 0;i < lineDatas.Length;i++)
		{
			string[] datas = lineDatas[i].Split(';');
			PlayerPrefs.SetInt("Ranking"+GameManager.GameMode.CrownMode+i,int.Parse(datas[0]));
			PlayerPrefs.SetString("RankingName"+GameManager.GameMode.CrownMode+i,datas[1]);
		}
	}
	void ReadAINameData()
	{
		string s = Resources.Load("Data/NameData").ToString();
		// Split on '\n' only, so each line becomes one name.
		AINameList = s.Split('\n');
    }

    public static int GetScore(GameManager.GameMode mode, int ID)
    {
        string key = "Ranking" + mode + ID;
        // Missing slots read as 0.
        return PlayerPrefs.GetInt(key, 0);
    }
    public static string GetName(GameManager.GameMode mode, int ID)
    {
        string key = "RankingName" + mode + ID;
        return PlayerPrefs.GetString(key);
    }
    public static string GetRandomAIName()
    {
        // Any entry can be picked; the upper bound is exclusive.
        int randomN = Random.Range(0, AINameList.Length);
        return AINameList[randomN];
    }
}
