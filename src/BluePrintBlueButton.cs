/*
 * Runs the blue blueprint box button. It allows up to maxTime free opens per day, spaced by a
 * 600-second cooldown; otherwise an open costs diamonds. The counters live in PlayerPrefs, and
 * reading LiftTime restores the daily count and clears the cooldown when the day changes. Update
 * refreshes the labels every frame, and BuyButton acts on the isFree value set by the last
 * refresh.
 */
using UnityEngine;
using System;

public class BluePrintBlueButton : MonoBehaviour {

	public UILabel timeLabel;
	public UILabel needLabel;
	public UILabel freeLabel;
	bool isFree;
	int maxTime = 5;
	int needDiamond = 3;
	int nextSecond = 60 * 10;

	void OnEnable()
	{
	}

	// Update is called once per frame
	void Update () {
		ReflashUI();
	}

	public void ReflashUI()
	{
		// The labels are toggled from isFree before it is recomputed below, so they reflect the
		// previous refresh.
		freeLabel.gameObject.SetActive(isFree);
		needLabel.gameObject.SetActive(!isFree);
		int liftTime = LiftTime;
		if(liftTime <= 0)
		{
			isFree = false;
			timeLabel.text = Localization.Get("今日免费次数已用光");
		}
		else if(EnergyManager.GetCurrentSec() > NextTime  || !TeachPanel.IsTeachOver)
		{
			isFree = true;
			timeLabel.text = string.Format(Localization.Get("今日还能免费领取{0}次"),liftTime);
		}
		else
		{
			isFree = false;
			string _sTime = NewShopPanel.TimeToString(NextTime - EnergyManager.GetCurrentSec());
			timeLabel.text = string.Format(Localization.Get("{0}后免费，今日还能免费领取{1}次"),_sTime,liftTime);
		}
	}

	public int LiftTime
	{
		get
		{
			// Defaults to maxTime on first run; CheckIsNewDay runs on every read and, when it
			// fires, also clears NextTime.
			int liftTime = PlayerPrefs.GetInt("BlueBoxLiftTime",maxTime);
			if(CheckIsNewDay())
			{
				liftTime = maxTime;
				LiftTime = liftTime;
			}
			return liftTime;
		}
		set
		{
			PlayerPrefs.SetInt("BlueBoxLiftTime",value);
		}
	}

	public int NextTime
	{
		get
		{
			return PlayerPrefs.GetInt("BlueBoxNextTime",int.MinValue);
		}
		set
		{
			PlayerPrefs.SetInt("BlueBoxNextTime",value);
		}
	}
	
	public bool CheckIsNewDay()
	{
		// Compares the day-of-year number with the saved one and saves the new day on a mismatch,
		// so only the first call on a new day returns true.
		int day = DateTime.Now.DayOfYear;
		int lastDay = PlayerPrefs.GetInt("BlueBoxLastDay",int.MinValue);
		if(day != lastDay)
		{
			PlayerPrefs.SetInt("BlueBoxLastDay",day);
			NextTime = int.MinValue;
			return true;
		}
		return false;
	}

	public void BuyButton()
	{
		if(isFree)
		{
			LiftTime --;
			// A free open uses one daily open and starts a 600-second cooldown from the current
			// second.
			NextTime = EnergyManager.GetCurrentSec() + nextSecond;
			Umeng.Analytics.Event("OpenBox","BlueFree");
		}
		else
		{
			// With too few diamonds, the diamond shop opens and the method returns before any
			// popup.
			if(PlayerManager.Diamond < needDiamond)
			{
				NewUIManager.Instance.shopPanel.ShowPanel(NewShopPanel.ShopType.Diamond);
				return;
			}
			PlayerManager.Diamond -= needDiamond;
			Umeng.Analytics.Event("OpenBox","Blue");
		}
		BluePrintBoxPopUp.Create(BluePrintBoxPopUp.BoxType.Blue,0);
	}

	public bool CheckIsFree()
	{
		ReflashUI();
		return isFree;
	}

	
}
