/*
 * Fills in and shows the end-of-level result panel, and sends its buttons back to the menu or the
 * game. Show pays the bonus share of the money collected in the level and fills the loot labels
 * and the tank picture. On a win it then pays the level's money and experience reward and may open
 * a level-up popup; on a loss it shows the player's score. The menu-bound buttons set the static
 * page the menu should open on before calling StartMenu, so that setting has to come first.
 */
using UnityEngine;

public class NewOverPanel : MonoBehaviour {

	public UISprite winPane;
	public UISprite lostPane;

	public UILabel moneyLabel;
	public UILabel EXLabel;
	public UILabel winMoneyLabel;
	public UILabel addMoneyLabel;
	public UILabel winAddMoneyLabel;

	public UILabel getMoneyLabel;
	public UILabel getBlueLabel;
	public UILabel getDiamondLabel;

	public UI2DSprite tankSprite;
	public Sprite[] tankSpriteList = new Sprite[8];

	public UILabel myScoreLabel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void MenuButton()
	{
		NewUIManager.firstSelectPage = NewUIManager.PageType.TankShow;
		LevelManager.StartMenu ();
		if (SoundManager.CanPlay ()) {
			SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.Select);
		}
	}

	public void NextButton()
	{
		NewUIManager.firstSelectPage = NewUIManager.PageType.SelectLevel;
		LevelManager.StartMenu ();
		if (SoundManager.CanPlay ()) {
			SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.Select);
		}
	}

	public void ReplayButton()
	{
		Application.LoadLevel(Application.loadedLevel);
		SingletonMonoBehaviour<NewUIManager>.Instance.ToGame ();
	}

	public void ChangeTankPage()
	{
		NewUIManager.firstSelectPage = NewUIManager.PageType.TankSelect;
		LevelManager.StartMenu ();
		if (SoundManager.CanPlay ()) {
			SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.Select);
		}
	}
	
	public void UpGradeTankPage()
	{
		NewUIManager.firstSelectPage = NewUIManager.PageType.TankUpGrade;
		LevelManager.StartMenu ();
		if (SoundManager.CanPlay ()) {
			SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.Select);
		}
	}

	public void Show(bool  isWin)
	{
		SingletonMonoBehaviour<NewUIManager>.Instance.topMenu.gameObject.SetActive (true);

		int currentLevel = PlayerManager.LevelSelect;

		float per = BluePointManager.GetMoneyAddPer ();
		string bonusText = string.Format (Localization.Get ("(加成+{0}%)"), (int)per);
		addMoneyLabel.text = bonusText;
		winAddMoneyLabel.text = bonusText;

		int money = PlayerManager.levelMoney;
		// The bonus is a percentage of the money collected in the level. With per at 20 and 500
		// collected, (int)(0.2 * 500) = 100 is added, and the win label shows 600.
		int addMoney = (int)(per * 0.01f * money);
		money += addMoney;

		PlayerManager.AddMoney (addMoney);

		winMoneyLabel.text = "" + (PlayerManager.levelMoney + addMoney);
		getMoneyLabel.text = "x" + PlayerManager.boxMoney;
		getBlueLabel.text = "x" + PlayerManager.levelBluePrint;
		getDiamondLabel.text = "x" + PlayerManager.levelDiamond;

		// TankID picks the picture directly, so it has to be a valid index into tankSpriteList.
		tankSprite.sprite2D = tankSpriteList [PlayerManager.TankID];

		gameObject.SetActive (true); 
		if (isWin) {
						winPane.gameObject.SetActive (true);
						lostPane.gameObject.SetActive (false);
			int money_get = LevelManager.GetLevelValue (currentLevel, LevelManager.ValueType.Money);
			int ex_get = LevelManager.GetLevelValue (currentLevel, LevelManager.ValueType.EX);
			if (!PlayerManager.IsLevelWined(currentLevel)) {
					PlayerManager.SetLevelWined(currentLevel);
			} else {
				// A level that was already won pays only a tenth. A 300 money reward becomes 30,
				// and with a 20% bonus the next step makes it (int)(1.2 * 30) = 36.
				money_get = (int)(money_get * 0.1f);
				ex_get = (int)(ex_get * 0.1f);
			}

			money_get = (int)((1 + per * 0.01f) * money_get);

			bool isLevelUp = false;

			// This compares against the experience still needed before ex_get is added, so a
			// reward that exactly fills the remainder counts as a level-up.
			if (PlayerManager.GetLevelUpLeaveEx() <= ex_get)
			{
				isLevelUp = true;
			}

						moneyLabel.text = "" + money_get;
						EXLabel.text = "" + ex_get;
						PlayerManager.AddMoney (money_get);
						PlayerManager.PlayerEX += ex_get;
			            SingletonMonoBehaviour<NewUIManager>.Instance.topMenu.SetLevelBar();

						if(isLevelUp)
						{
							LevelUpPopUp.Create(PlayerManager.GetPlayerLevel());
						}
				} else {
						winPane.gameObject.SetActive (false);
						lostPane.gameObject.SetActive (true);

			if(SingletonMonoBehaviour<PlayerEXPane>.Instance)
			myScoreLabel.text = "我的得分："+SingletonMonoBehaviour<PlayerEXPane>.Instance.score;

				}

		if(isWin)
		{
			SingletonMonoBehaviour<NewUIManager>.Instance.teachPanel.CheckOverPanel();
		}

	}
}
