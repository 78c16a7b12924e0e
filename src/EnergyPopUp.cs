/*
 * Popup that refills energy for 5 diamonds or adds one energy after a rewarded ad. Update sets
 * isFull and the countdown label every frame, and both buttons check isFull first. The free path
 * sets checkFree when an ad is requested; the ad-close handlers, subscribed in OnEnable, grant the
 * energy only while checkFree is set.
 */
using UnityEngine;

public class EnergyPopUp : MonoBehaviour {
	public UILabel timeLabel;
	public static void Create(){
		GameObject prefab = Resources.Load ("Prefabs/UI/EnergyPopUp") as GameObject;
		NGUITools.AddChild (SingletonMonoBehaviour<NewUIManager>.Instance.uiRoot.gameObject, prefab);
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if (EnergyManager.IsEnergyFull()) {
			isFull = true;
			timeLabel.text = Localization.Get("你的油箱已满，快去战斗吧！");
		}else{
			isFull = false;
			// The remaining seconds are the next refill time minus the current time, formatted by
			// NewShopPanel.TimeToString.
			int nextAdd = EnergyManager.GetNextAddTime() - EnergyManager.GetCurrentSec();
			string nextAddTime = NewShopPanel.TimeToString(nextAdd);
			timeLabel.text = string.Format(Localization.Get("恢复中:{0}"),nextAddTime);
		}
	}

	public void BuyButton(){
		if (isFull) {
			WarningPopUp.Create(Localization.Get("你的油箱已满"));
			CancleButton();
			return;
		}
		
		// Without enough diamonds, the diamond shop opens and the popup closes, with nothing
		// spent.
		if (PlayerManager.Diamond < needDiamond) {
			
			SingletonMonoBehaviour<NewUIManager>.Instance.shopPanel.ShowPanel(NewShopPanel.ShopType.Diamond);

			CancleButton();
			return;
		}
		
		PlayerManager.Diamond-= needDiamond;
		EnergyManager.EnergyFull();
		
		WarningPopUp.Create(Localization.Get("恭喜你的油箱已满"));
		
		CancleButton();
	}

	public void FreeButton(){
		if (isFull) {
			WarningPopUp.Create(Localization.Get("你的油箱已满"));
			CancleButton();
			return;
		}

		// If no rewarded ad is ready, only a message is shown and the popup stays open.
		if (SingletonMonoBehaviour<AdManager>.Instance.isEncouragedInterstitial) {
			checkFree = true;
			SingletonMonoBehaviour<AdManager>.Instance.showEncouragedInterstitial = true;
		}else{
			WarningPopUp.Create(Localization.Get("视频正在加载中，请稍后再试"));
		}

	}

	public void CancleButton(){
		// Time scale goes back to 1 on every close, including the full-tank, purchase and reward
		// paths.
		Time.timeScale=1f;
		SoundManager.Play (SoundManager.Instance.Select);
		Destroy (gameObject);
	}

	bool checkFree = false;
	bool isFull = false;
	int needDiamond = 5;
	
	void OnEnable() {
		if (AdManager.Instance) {
			// The subscription in OnEnable is paired with the removal in OnDisable, so a destroyed
			// popup no longer gets ad events.
			AdManager.Instance.onInterstitialClosed += HandleonInterstitialClosed;
			AdManager.Instance.onInterstitialNotFinishClosed += HandleonInterstitialNotFinishClosed;
		}
	}
	
	void OnDisable() {
		if (AdManager.Instance) {
			AdManager.Instance.onInterstitialClosed -= HandleonInterstitialClosed;
			AdManager.Instance.onInterstitialNotFinishClosed -= HandleonInterstitialNotFinishClosed;
		}
	}
	
	void HandleonInterstitialClosed (){
		// Ad closes this popup did not request leave checkFree false, so they grant nothing.
		if (checkFree) {
			EnergyManager.Energy++;
			WarningPopUp.Create(Localization.Get("恭喜获得汽油x1"));
			checkFree = false;
			
			SoundManager.Play (SoundManager.Instance.Get);
			
			Umeng.Analytics.Event("FreeVideo","GetEnergy");
			CancleButton();
		}
	}
	
	void HandleonInterstitialNotFinishClosed (){
		// An ad closed before it finished clears the request without a reward, and the popup stays
		// open.
		checkFree = false;
	}
}
