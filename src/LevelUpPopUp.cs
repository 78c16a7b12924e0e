/*
 * Level-up popup. Create adds it under the UI root, writes the level, plays the level-up sound if
 * sound is allowed and reports the level to Umeng. Start then grants the rewards: 2 diamonds, two
 * random blueprints and a full energy tank, and runs the tutorial check against the close button.
 */
using UnityEngine;

public class LevelUpPopUp : MonoBehaviour
{

	public UILabel upLevelLabel;

	public UIButton cancleButton;

	public static void Create (int level)
	{
		GameObject prefab = Resources.Load ("Prefabs/UI/LevelUpPopUp") as GameObject;
		GameObject popUpObj = NGUITools.AddChild (SingletonMonoBehaviour<NewUIManager>.Instance.uiRoot.gameObject, prefab);
		
		LevelUpPopUp pop = popUpObj.GetComponent<LevelUpPopUp> ();
		pop.upLevelLabel.text = string.Empty + level;
		if (SoundManager.CanPlay ()) {
			SoundManager.Play (SoundManager.Instance.PlayerLevelUp);
		}
		Umeng.GA.SetUserLevel (level);
	}

	void Start ()
	{
		PlayerManager.Diamond += 2;
		for (int i = 0; i < 2; i++) {
			int bluePrintID = BoxManager.GetBluePrintID ();
			// Until the tutorial is over, both blueprints go to type 0 whatever BoxManager
			// returns.
			if (!TeachPanel.IsTeachOver) {
				bluePrintID = 0;
			}
			BluePointManager.AddBluePrintCount ((BluePointManager.BlueType)(bluePrintID), 1);
		}
		EnergyManager.EnergyFull ();
		SingletonMonoBehaviour<NewUIManager>.Instance.teachPanel.CheckPlayerLevelUp (cancleButton);
	}
	
	void Update ()
	{
	}

	public void CancleButton ()
	{
		SoundManager.Play (SoundManager.Instance.Select);
		// The tutorial's return check runs before the popup is destroyed.
		SingletonMonoBehaviour<NewUIManager>.Instance.teachPanel.CheckOverReturnMainPanel ();
		Destroy (gameObject);
	}




}
