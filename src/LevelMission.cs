using UnityEngine;

public class LevelMission : SingletonMonoBehaviour<LevelMission> {
	public string missionText;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static int GetGoalCount()
	{
		int count = 0;
		// Counts every live EnemyAI registered in the shared list.
		foreach( EnemyAI ai in ListedMonoBehaviour<EnemyAI>.All )
		{
			count ++;
		}
		return count;
	}
}
