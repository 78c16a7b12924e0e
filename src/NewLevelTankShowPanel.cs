using UnityEngine;

public class NewLevelTankShowPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		// Entering this panel switches the game to level mode every time it becomes active.
		GameManager.gameMode = GameManager.GameMode.LevelMode;
	}
}
