/*
 * Runs the shop screen: tab selection, purchase buttons, and free money and diamond rewards earned
 * by watching a rewarded ad. A free request goes through ShowVideo, which records the reward kind
 * in the static videoKind and asks the ad manager to show the ad. The close handlers, subscribed
 * while the panel is enabled, then either grant that kind's reward or discard it, and reset
 * videoKind to 0. Each frame, Update redraws both free-reward labels from the daily count and the
 * cooldown left.
 */
using UnityEngine;

public class NewShopPanel : MonoBehaviour {

	public enum ShopType
	{
		Money,
		Diamond,
		BluePrint,
	}

	public ShopTabButton moneyButton;
	public ShopTabButton diamondButton;
	public ShopTabButton bluePrintButton;

	public UILabel freeMoneyCountLabel;
	public UILabel freeDiamondCountLabel;

	public BluePrintBlueButton bluePrintBlueButton;
	public BluePrintPurpleButton bluePrintPurpleButton;
	// Use this for initialization
	void Start () {

		freeMoneyCountLabel.text = "" + ADController.GetFreeMoney ();
		freeDiamondCountLabel.text = "" + ADController.GetFreeSkillPoint ();
	}

	public UILabel freeMoneyTimeLabel;
	public UILabel freeDiamondTimeLabel;

	/// <summary>
	/// 0 means no reward is pending, 1 means diamonds and 2 means money. Because the field is
	/// static, a pending kind outlives this instance.
	/// </summary>
	public static int videoKind = 0;

	public ShopTabButton[] tabButtonList = new ShopTabButton[3];
	// Update is called once per frame
	void Update () {

		float moneyTime = ADController.GetFreeMoneyLeaveTime ();
		
		// The exhausted daily count is tested before the cooldown, so once it reaches 0 the label
		// keeps that message even after the timer runs out.
		if (ADController.FreeMoneyLiftTime <= 0) {
			freeMoneyTimeLabel.text = Localization.Get("今日免费次数已用完");
		} else {
			if(moneyTime <=0)
			{
				freeMoneyTimeLabel.text = Localization.Get("免费");
			}
			else
			{
				string time_text = TimeToString((int)moneyTime);
				
				freeMoneyTimeLabel.text = time_text + Localization.Get("后免费");
			}
		}
		
		float diamondTime = ADController.GetFreeSkillPointLeaveTime ();
		
		if (ADController.FreeDiamondLiftTime <= 0) {
			freeDiamondTimeLabel.text = Localization.Get("今日免费次数已用完");
		} else {
			if(diamondTime <=0)
			{
				freeDiamondTimeLabel.text = Localization.Get("免费");
			}
			else
			{
				string diamondTimeText =TimeToString((int)diamondTime);
				
				freeDiamondTimeLabel.text =  diamondTimeText + Localization.Get("后免费");
			}
		}
	}

	/// <summary>
	/// Activates the panel first, then opens the tab matching the type through that tab's own touch
	/// handler.
	/// </summary>
	public void ShowPanel(ShopType type)
	{
		gameObject.SetActive (true); 
		
		if (type == ShopType.Money) {
			moneyButton.TouchButton ();
		}
		
		if (type == ShopType.Diamond) {
			diamondButton.TouchButton ();
		}
		
		if (type == ShopType.BluePrint) {
			bluePrintButton.TouchButton ();
			SingletonMonoBehaviour<NewUIManager>.Instance.teachPanel.CheckBluePrintShopButton();
		}
	}

	public void UnSelectAllTab()
	{
		moneyButton.UnSelect ();
		diamondButton.UnSelect ();
		bluePrintButton.UnSelect ();
	}

	public void BuyMoneyButton()
	{
		PlayerManager.AddMoney (20000);
		SingletonMonoBehaviour<AppStorePayManager>.Instance.PurchaseProduct (AppStorePayManager.ProductType.Money);
		SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.Select);
	}

	public void BuyDiamondButton()
	{
		PlayerManager.Diamond += 60;
		SingletonMonoBehaviour<AppStorePayManager>.Instance.PurchaseProduct (AppStorePayManager.ProductType.Diamond);
		SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.Select);
	}

	public void BuyDiamondButton30()
	{
		PlayerManager.Diamond += 350;
		SingletonMonoBehaviour<AppStorePayManager>.Instance.PurchaseProduct (AppStorePayManager.ProductType.Diamond30);
		SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.Select);
	}

	public void BuyDiamondButton60()
	{
		PlayerManager.Diamond += 750;
		SingletonMonoBehaviour<AppStorePayManager>.Instance.PurchaseProduct (AppStorePayManager.ProductType.Diamond60);
		SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.Select);
	}
	
	public void BuyBluePrintButton()
	{
		// Adds one of each of the six blueprint types, casting 0 to 5 to BlueType.
		for (int i=0; i<6; i++) {
			BluePointManager.AddBluePrintCount((BluePointManager.BlueType)i,1);
		}
		
	}

	public bool CheckHaveFree()
	{
		bool haveFree = false;
		// Every tab is asked, with no early exit; the result is true if any tab reports a free
		// item.
		for (int i = 0; i < tabButtonList.Length; i++) {
			if(tabButtonList[i].CheckHaveFree())
			{
				haveFree = true;
			}
		}

		return haveFree;
	}

	public void FreeMoneyButton()
	{
		ShowVideo (2);
	}
	
	public void FreeDiamondButton()
	{
		ShowVideo (1);
	}

	void ShowVideo(int kind)
	{
				if (SingletonMonoBehaviour<AdManager>.Instance)
				{
			// The branches are checked in order. An ad that is ready, with its cooldown done,
			// starts playing, zeroes the cooldown timer and uses up one of the day's free uses.
			// Otherwise a popup explains the reason, in this order of precedence: the daily count
			// is used up, the ad is still loading, or the cooldown is not yet over.
			if (kind == 1 && SingletonMonoBehaviour<AdManager>.Instance.isEncouragedInterstitial&& ADController.GetFreeSkillPointCDOK()) 
			{
						videoKind = kind;
								SingletonMonoBehaviour<AdManager>.Instance.showEncouragedInterstitial = true;
								ADController.freeSkillPointTime = 0f;
								ADController.FreeDiamondLiftTime --;
			}
					else if (kind == 2 && SingletonMonoBehaviour<AdManager>.Instance.isEncouragedInterstitial && ADController.GetFreeMoneyCDOK())
					{
					videoKind = kind;
						SingletonMonoBehaviour<AdManager>.Instance.showEncouragedInterstitial = true;
					ADController.freeMoneyTime = 0f;
					ADController.FreeMoneyLiftTime --;
					}
			else if(ADController.FreeMoneyLiftTime <= 0 && kind == 2)
			{
						WarningPopUp.Create(Localization.Get("今日免费次数已用完"));
			}
			else if(ADController.FreeDiamondLiftTime <= 0 && kind == 1)
			{
						WarningPopUp.Create(Localization.Get("今日免费次数已用完"));
					}
					else if (!SingletonMonoBehaviour<AdManager>.Instance.isEncouragedInterstitial)
					{
						WarningPopUp.Create(Localization.Get("视频正在加载中，请稍后再试"));
					}
					else
					{
						WarningPopUp.Create(Localization.Get("免费时间未到，请稍后再来"));
					}
				}
		// This sits outside the ad-manager check, so the sound plays on every request: when an ad
		// starts, when a warning pops up, and when no ad manager exists.
		SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.Get);
	}

	void OnEnable()
	{
		if (SingletonMonoBehaviour<AdManager>.Instance)
		{
				// Subscribing here and unsubscribing in OnDisable keeps the handlers attached only
				// while the panel is enabled, so showing the panel again does not stack them.
				SingletonMonoBehaviour<AdManager>.Instance.onInterstitialClosed += HandleonInterstitialClosed;
	    	SingletonMonoBehaviour<AdManager>.Instance.onInterstitialNotFinishClosed += HandleonInterstitialNotFinishClosed;
			SingletonMonoBehaviour<AdManager>.Instance.showBanner = false;
		}
	}

	void OnDisable()
	{
		if (SingletonMonoBehaviour<AdManager>.Instance)
		{
				SingletonMonoBehaviour<AdManager>.Instance.onInterstitialClosed -= HandleonInterstitialClosed;
				SingletonMonoBehaviour<AdManager>.Instance.onInterstitialNotFinishClosed -= HandleonInterstitialNotFinishClosed;
		}
	}

	void HandleonInterstitialClosed ()
        { 
                // The reward amount is read when the ad closes, not when it was requested. With
                // videoKind at 0 nothing is granted, but the sound still plays.
                if (videoKind == 1) {
			int addDiamond = ADController.GetFreeSkillPoint();
			PlayerManager.Diamond += addDiamond;
			WarningPopUp.Create(string.Format(Localization.Get("恭喜获得{0}颗钻石"), addDiamond));
			Umeng.Analytics.Event("FreeVideo","GetDiamond");
                }
                if (videoKind == 2) {
			int addMoney = ADController.GetFreeMoney();
			PlayerManager.AddMoney(addMoney);
			WarningPopUp.Create(string.Format(Localization.Get("恭喜获得{0}金钱"), addMoney));
			Umeng.Analytics.Event("FreeVideo","GetMoney");
                }
				SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.Get);
                videoKind = 0;
	}

	void HandleonInterstitialNotFinishClosed ()
	{
		videoKind = 0;
	}

	public static string TimeToString(int leaveTime)
	{
		// 3725 seconds gives 1 hour, 125 / 60 = 2 minutes and 3725 - 3600 - 120 = 5 seconds,
		// formatted as 01:02:05. Hours above 99 print with more than two digits.
		int hour = leaveTime / 3600;
		int min = (leaveTime%3600) / 60;
		int sec = leaveTime -hour*3600 - min*60;
		
		return string.Format ("{0:00}:{1:00}:{2:00}",hour,min,sec);
	}
}
