/*
 * Handles the three mode buttons: each sets GameManager.gameMode, loads one of five levels at
 * random and switches the UI to the game view.
 */
using UnityEngine;

public class PKButton : MonoBehaviour
{
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void TimePKButton()
    {
        // The mode is set before loading so EXManager reads it in the new scene's Start.
        GameManager.gameMode = GameManager.GameMode.TimeMode;

        EnterRandomLevel();
		SingletonMonoBehaviour<NewUIManager>.Instance.ToGame();
	}

	public void EndlessPKButton()
    {
		// Endless mode stays locked until the stored time-mode score reaches 30; below that only a
		// warning shows.
		if (GameManager.GetModelScore(GameManager.GameMode.TimeMode) < 30)
		{
			WarningPopUp.Create(Localization.Get("限时模式单局消灭30量坦克开启"));
		}
		else
		{
			GameManager.gameMode = GameManager.GameMode.EndlessMode;
        	EnterRandomLevel();
			SingletonMonoBehaviour<NewUIManager>.Instance.ToGame();
		}
	}

	public void CrownPKButton()
    {
        GameManager.gameMode = GameManager.GameMode.CrownMode;

        EnterRandomLevel();
		SingletonMonoBehaviour<NewUIManager>.Instance.ToGame();
	}

	void EnterRandomLevel()
	{
		// The upper bound is exclusive, so 0 to 4 map to the five scenes.
		int random = Random.Range(0,5);
			if (random == 0)
			{
		     Application.LoadLevel("level_0001");
			}
			if (random == 1)
			{
		     Application.LoadLevel("level_0002");
			}
			if (random == 2)
			{
		     Application.LoadLevel("level_0003");
			}
			if (random == 3)
			{
		     Application.LoadLevel("level_0004");
			}
			if (random == 4)
			{
		     Application.LoadLevel("level_0005");
			}
	}
}
