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
		freeLabel.gameObject.SetActive(isFree);
		needLabel.gameObject.SetActive(!isFree);
		int _rTime = LiftTime;
		if(_rTime <= 0)
		{
			isFree = false;
			timeLabel.text = Localization.Get("今日免费次数已用光");
		}
		else if(EnergyManager.GetCurrentSec() > NextTime  || !TeachPanel.IsTeachOver)
		{
			isFree = true;
			timeLabel.text = string.Format(Localization.Get("今日还能免费领取{0}次"),_rTime);
		}
		else
		{
			isFree = false;
			int _tmp = NextTime - EnergyManager.GetCurrentSec();
			string _sTime = NewShopPanel.TimeToString(_tmp);
			timeLabel.text = string.Format(Localization.Get("{0}后免费，今日还能免费领取{1}次"),_sTime,_rTime);
		}
	}

	public int LiftTime
	{
		get
		{
			int _rTime = PlayerPrefs.GetInt("BlueBoxLiftTime",maxTime);
			if(CheckIsNewDay())
			{
				_rTime = maxTime;
				LiftTime = _rTime;
			}
			return _rTime;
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
			int _rTime = PlayerPrefs.GetInt("BlueBoxNextTime",int.MinValue);
			return _rTime;
		}
		set
		{
			PlayerPrefs.SetInt("BlueBoxNextTime",value);
		}
	}
	
	public bool CheckIsNewDay()
	{
		int _d = DateTime.Now.DayOfYear;
		int _save = PlayerPrefs.GetInt("BlueBoxLastDay",int.MinValue);
		if(_d != _save)
		{
			PlayerPrefs.SetInt("BlueBoxLastDay",_d);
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
			NextTime = EnergyManager.GetCurrentSec() + nextSecond;
			Umeng.Analytics.Event("OpenBox","BlueFree");
		}
		else
		{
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
