/*
 * Shows the end-of-match results for the PK modes. Show plays the show animation, turns on raycast
 * blocking and fills the table from PKScorePane and PlayerEXPane. The same fill grants the coin
 * reward and reports daily missions, then ShowAD runs 0.8 seconds later to count rounds toward an
 * interstitial, a rating prompt and the banner. The reward buttons call ShowVideo, which records
 * videoKind, and the AdManager close events subscribed in OnEnable pay that reward and clear it.
 * The static counters adFullTimes and rateTime persist across panel instances.
 */
using UnityEngine;
using UnityEngine.UI;

public class PKOverPanel : MonoBehaviour
{
	public Text firstScoreTitle;
	public Text secontScoreTitle;
	/// <summary>
	/// Rows 0 to 2 hold ranks 1 to 3, and ReflashInfo reads exactly three entries, so these arrays
	/// and PKScorePane's lists each need at least three items.
	/// </summary>
	public Text[] nameList= new Text[3],
		scoreList= new Text[3],
		secondScoreList =new Text[3];
	public Text myNo;
	public Text myName;
	public Text myScore;
	public Text mySecondScore;
	public Text moneyLabel;
	public CanvasGroup panel;

	public GameObject fakeBanner;

	public PKRatePanel pkRatePanel;

	public PKUIWarningPanel warningPanel;

	/// <summary>
	/// Static, so it keeps counting across rounds; it restarts at 0 when the rating prompt shows, so
	/// the prompt is offered every "OverRateTime" rounds.
	/// </summary>
	public static int rateTime = 0;

	public GameObject freeMoneyButton;

	public GameObject freeDiamondButton;

	/// <summary>
	/// 0 means no pending reward video, 1 means diamonds and 2 means coins. ShowVideo sets it and
	/// both close handlers clear it.
	/// </summary>
	private int videoKind;

	//广告数据
	public static int adFullTimes = 0;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Show()
	{
		GetComponent<Animation> ().Play ("show_panel");

		panel.blocksRaycasts = true;

		ReflashInfo ();

		// Invoke finds the method by name, so renaming ShowAD breaks it silently. Hide does not
		// cancel a pending call.
		Invoke ("ShowAD", 0.8f);
	}

	public void Hide()
	{
		GetComponent<Animation> ().Play ("hide_panel");

		panel.blocksRaycasts = false;
	}

	private void ShowAD()
	{
		// adFullTimes resets only when it reaches the remote threshold. With the default of 1,
		// every call requests an interstitial; with 3, every third call does.
		int showTime = HLAnalyst.GetIntValue ("OverADTime", 1);
		adFullTimes++;
		if (adFullTimes >= showTime){
			if (AdManager.Instance) {
				AdManager.Instance.InterstitialSafe = false;
				AdManager.Instance.showInterstitial = true;
			}
			adFullTimes = 0;
		}

		showTime = HLAnalyst.GetIntValue ("OverRateTime", 2);
		rateTime++;
		if (rateTime >= showTime) {
			pkRatePanel.Show ();
			rateTime = 0;
		}

		if (AdManager.Instance) {
			AdManager.Instance.showBanner = true;
		}

		if (!AppStorePayManager.IsOnLine ()) {
			fakeBanner.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Besides filling the table, this adds coins through PlayerManager.AddMoney and reports
	/// missions, so every Show pays out again.
	/// </summary>
	void ReflashInfo ()
	{
		PKScorePane pkScorePane = PKScorePane.Instance;

		// With rank 2, TimeMode pays 30 plus 50, so 80 coins. In EndlessMode a shown score of
		// 12345 pays 123 by integer division. In CrownMode rank 4 pays (10 - 4) * 10, so 60. Any
		// other mode pays 0.
		int addMoney = 0;
		if (GameManager.gameMode == GameManager.GameMode.TimeMode) {
			firstScoreTitle.text = Localization.Get ("击败敌人");
			secontScoreTitle.text = Localization.Get ("等级");
		
			addMoney = 0;
			if (pkScorePane.myNO == 1) {
				addMoney = 50;
			} else if (pkScorePane.myNO == 2) {
				addMoney = 30;
			} else if (pkScorePane.myNO == 3) {
				addMoney = 10;
			}
			addMoney += 50;
		} else if (GameManager.gameMode == GameManager.GameMode.EndlessMode) {
			firstScoreTitle.text = Localization.Get ("得分");
			secontScoreTitle.text = Localization.Get ("等级");
			secontScoreTitle.gameObject.SetActive (false);
			for (int i = 0; i < 3; i++) {
				secondScoreList [i].gameObject.SetActive (false);
				mySecondScore.gameObject.SetActive (false);
			}

			addMoney = PlayerEXPane.Instance.GetModeShowScore () / 100;
		} else if (GameManager.gameMode == GameManager.GameMode.CrownMode) {
			firstScoreTitle.text = Localization.Get ("皇冠");
			secontScoreTitle.text = Localization.Get ("击败敌人");

			addMoney = (10 - pkScorePane.myNO) * 10;
			if (addMoney > 500) {
				addMoney = 500;
			}
		}


		for (int index = 0; index < 3; index++) {
			nameList [index].text = pkScorePane.nameList [index];
			nameList [index].color = Color.white;
			// myNO is 1-based, so rank 2 highlights row index 1, and a rank above 3 highlights no
			// row.
			if (index == pkScorePane.myNO - 1) {
				nameList [index].color = myNo.color;
			}
			scoreList [index].color = nameList [index].color;
			scoreList [index].text = "" + pkScorePane.firstScore [index];

			secondScoreList [index].color = nameList [index].color;
			secondScoreList [index].text = "" + pkScorePane.secondScore [index];
		}

		myNo.text = "" + pkScorePane.myNO;

		myName.text = GameManager.GetPlayerName ();
		myScore.text = "" + (PlayerEXPane.Instance.GetModeShowScore ());
		mySecondScore.text = "" + PlayerEXPane.Instance.GetModeSecondScore ();

		// The coins are already set from addMoney; the code below only replaces this label text
		// for TimeMode and EndlessMode. In TimeMode a rank above 3 shows only the 50-coin finish
		// bonus.
		moneyLabel.text = "金币+" + addMoney;
		PlayerManager.AddMoney (addMoney);

		if (GameManager.gameMode == GameManager.GameMode.TimeMode) {
			if (pkScorePane.myNO > 3) {
				moneyLabel.text = Localization.Get ("完成比赛 金币+") + 50;
			}
			if (pkScorePane.myNO == 1) {
				moneyLabel.text = Localization.Get ("完成比赛 金币+") + 50 + "       " + Localization.Get ("排名奖励 金币+") + 50;
			} else if (pkScorePane.myNO == 2) {
				moneyLabel.text = Localization.Get ("完成比赛 金币+") + 50 + "       " + Localization.Get ("排名奖励 金币+") + 30;
			} else if (pkScorePane.myNO == 3) {
				moneyLabel.text = Localization.Get ("完成比赛 金币+") + 50 + "       " + Localization.Get ("排名奖励 金币+") + 10;
			} 
		} else if (GameManager.gameMode == GameManager.GameMode.EndlessMode) {
			moneyLabel.text = GetEndlessWorld () + "       " + Localization.Get ("金币+") + addMoney;
		}

		GameManager.SaveModelScore (PlayerEXPane.Instance.GetModeShowScore (), GameManager.gameMode);


		if (GameManager.gameMode == GameManager.GameMode.EndlessMode) {
			DayMissionManager.CheckMission (DayMissionManager.MissionType.EndLevelUp, PlayerEXPane.Instance.playerLevel);
			DayMissionManager.CheckMission (DayMissionManager.MissionType.EndDestroyEnemy, PlayerEXPane.Instance.killCount);
			DayMissionManager.CheckMission (DayMissionManager.MissionType.EndScore, PlayerEXPane.Instance.GetModeScore ());

			if (pkScorePane.myNO == 1) {
				DayMissionManager.AddTodayMissionCount (DayMissionManager.MissionType.EndFirst, 1);
			}
		}

		if (GameManager.gameMode == GameManager.GameMode.TimeMode) {
			DayMissionManager.CheckMission (DayMissionManager.MissionType.TimeDestroyEnemy, PlayerEXPane.Instance.killCount);
			if (pkScorePane.myNO == 1) {
				DayMissionManager.AddTodayMissionCount (DayMissionManager.MissionType.TimeFirst, 1);
			}
		}

		// Tank statistics come from the first entry of TankController.All and are skipped when
		// that list is empty.
		if (TankController.All.Count > 0) {
			DayMissionManager.CheckMission (DayMissionManager.MissionType.AllTimeNoHit, (int)TankController.All [0].noHitTime);
			if (GameManager.gameMode == GameManager.GameMode.EndlessMode) {
				DayMissionManager.CheckMission (DayMissionManager.MissionType.EndTimeLive, (int)TankController.All [0].aliveTime);
			}
			DayMissionManager.AddTodayMissionCount (DayMissionManager.MissionType.AllRunWayTotle, (int)TankController.All [0].runLength);
		}

		DayMissionManager.AddTodayMissionCount (DayMissionManager.MissionType.AllDestroyEnemyTotle, PlayerEXPane.Instance.killCount);
		// Each reward button comes back only if AdManager and its interface exist,
		// market_reviwed_status is 1, a rewarded interstitial is available and that button's
		// remaining count is above 0.
		freeDiamondButton.SetActive (false);
		freeMoneyButton.SetActive (false);

		if (AdManager.Instance && AdManager.Instance.m_hlInterface != null && AdManager.Instance.m_hlInterface.market_reviwed_status == 1 && AdManager.Instance.isEncouragedInterstitial) {
			if (ADController.FreeDiamondLiftTime > 0) {
				freeDiamondButton.SetActive (true);
			}
			if (ADController.FreeMoneyLiftTime > 0) {
				freeMoneyButton.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Each threshold is an exclusive upper bound. A score of 12345 falls below 20000 and gives 25,
	/// a score of 100000 or more gives 99, and a negative score gives 1.
	/// </summary>
	public string GetEndlessWorld()
	{
		string tempInfo = Localization.Get ("击败了全球{0}%的玩家");
		int percent = 0;
		int score = PlayerEXPane.Instance.GetModeShowScore ();
		if (score < 100) {
			percent = 1;
		} else if (score < 1000) {
			percent = 5;
		} else if (score < 2000) {
			percent = 10;
		} else if (score < 5000) {
			percent = 15;
		} else if (score < 10000) {
			percent = 20;
		} else if (score < 20000) {
			percent = 25;
		} else if (score < 30000) {
			percent = 30;
		} else if (score < 40000) {
			percent = 35;
		} else if (score < 50000) {
			percent = 45;
		} else if (score < 60000) {
			percent = 55;
		} else if (score < 70000) {
			percent = 65;
		} else if (score < 80000) {
			percent = 75;
		} else if (score < 90000) {
			percent = 85;
		} else if (score < 100000) {
			percent = 95;
		} else {
			percent = 99;
		}

		return string.Format (tempInfo, percent);
	}

	public void FakeBannerButton()
	{
		Application.OpenURL ("https://games.example/q3/index.html");
	}

	/// <summary>
	/// OnDisable removes these same handlers, so re-enabling the panel does not stack
	/// subscriptions. If AdManager is missing at enable time, nothing is subscribed. The banner is
	/// hidden here, and ShowAD turns it back on.
	/// </summary>
	void OnEnable()
	{
		if (AdManager.Instance) {
			AdManager.Instance.onInterstitialClosed += HandleonInterstitialClosed;
			AdManager.Instance.onInterstitialNotFinishClosed += HandleonInterstitialNotFinishClosed;
			AdManager.Instance.showBanner = false;
		}
	}

	void OnDisable()
	{
		if (AdManager.Instance) {
			AdManager.Instance.onInterstitialClosed -= HandleonInterstitialClosed;
			AdManager.Instance.onInterstitialNotFinishClosed -= HandleonInterstitialNotFinishClosed;
		}
	}

	/// <summary>
	/// This runs for any interstitial close, not only reward videos. With videoKind 0 it just plays
	/// the sound.
	/// </summary>
	void HandleonInterstitialClosed ()
	{
		if (videoKind == 1) {
			int freeDiamond = ADController.GetFreeSkillPoint ();
			PlayerManager.Diamond += freeDiamond;
			warningPanel.Show (string.Format (Localization.Get ("恭喜获得{0}颗钻石"), freeDiamond));
		}

		if (videoKind == 2) {
			int freeMoney = ADController.GetFreeMoney ();
			PlayerManager.AddMoney (freeMoney);
			warningPanel.Show (string.Format (Localization.Get ("恭喜获得{0}金钱"), freeMoney));
		}

		SoundManager.Play (SoundManager.Instance.Get);

		videoKind = 0;
	}

	/// <summary>
	/// The video closed early, so the pending reward is dropped unpaid.
	/// </summary>
	void HandleonInterstitialNotFinishClosed ()
	{
		videoKind = 0;
	}



	public void MenuButton()
	{
		NewUIManager.firstSelectPage = NewUIManager.PageType.TankShow;
		LevelManager.StartMenu ();
		if (SoundManager.CanPlay ()) {
			SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.Select);
		}
	}

	/// <summary>
	/// The button is hidden even when ShowVideo declines the request, and it stays hidden until the
	/// next ReflashInfo.
	/// </summary>
	public void FreeMoneyButton()
	{
		freeMoneyButton.gameObject.SetActive (false);
		ShowVideo (2);
	}

	public void FreeDiamondButton()
	{
		freeDiamondButton.gameObject.SetActive (false);
		ShowVideo (1);
	}

	/// <summary>
	/// A kind is recorded only when a rewarded interstitial is available and that kind's cooldown
	/// check passes. Recording it resets that cooldown timer and uses up one remaining attempt. The
	/// payout comes later in HandleonInterstitialClosed, and the sound plays even when no video is
	/// requested.
	/// </summary>
	private void ShowVideo(int kind)
	{
		if (AdManager.Instance) {
			if (kind == 1 && AdManager.Instance.isEncouragedInterstitial && ADController.GetFreeSkillPointCDOK()) {
				videoKind = kind;
				AdManager.Instance.showEncouragedInterstitial = true;
				ADController.freeSkillPointTime = 0;
				ADController.FreeDiamondLiftTime--;
			} else if (kind == 2 && AdManager.Instance.isEncouragedInterstitial && ADController.GetFreeMoneyCDOK ()) {
				videoKind = kind;
				AdManager.Instance.showEncouragedInterstitial = true;
				ADController.freeMoneyTime = 0;
				ADController.FreeMoneyLiftTime--;
			} 
		}

		SoundManager.Play (SoundManager.Instance.Get);
	}


}
