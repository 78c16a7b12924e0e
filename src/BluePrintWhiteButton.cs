/*
 * Daily limited white-box purchase paid in diamonds. The remaining count, the last day seen and
 * the offered blueprint id are kept in PlayerPrefs. Reading LiftTime can start a new day, which
 * resets the count and rerolls the offer.
 */
using UnityEngine;
using System;

public class BluePrintWhiteButton : MonoBehaviour {
	public UISprite markSprite;
	public UILabel timeLabel;
	public UILabel needLabel;
	public UISprite buyOverCover;
	
	private int needDiamond;
	private int maxTime = 10;

	void OnEnable ()
	{
		ReflashUI();
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public void ReflashUI()
	{
		// This read may reset the day, so it comes before the other fields are shown.
		int time = LiftTime;
		timeLabel.text = string.Format( Localization.Get("每日限购{0}次(今日剩余{1}次)") , maxTime , time );
		// The price rises with each buy. With 10 left it costs 1, and with 9 left it costs 2.
		needDiamond = maxTime - LiftTime + 1;
		needLabel.text = "" + needDiamond;
		markSprite.spriteName = "BluePrint" + BluePrintID;
		if ( time <=0  )
		{
			buyOverCover.gameObject.SetActive(true);
		}
		else
		{
			buyOverCover.gameObject.SetActive(false);
		}
	}
	
	public int BluePrintID
	{
		get
		{
			return PlayerPrefs.GetInt("WhiteBoxBlueID" , 0 );
		}
		set
		{
			PlayerPrefs.SetInt( "WhiteBoxBlueID" , value );
		}
	}
	
	public void NewRandomBlueID()
	{
		int id = 0;
		// Integer 0 to 99, giving 30%, 30%, 20%, 10%, 5% and 5% for ids 0 to 5.
		float ran = UnityEngine.Random.Range(0 , 100);
		if ( ran < 30 )
		{
			id = 0;
		}
		else if ( ran < 60 )
		{
			id = 1;
		}
		else if ( ran < 80 )
		{
			id = 2;
		}
		else if ( ran < 90 )
		{
			id = 3;
		}
		else if ( ran < 95 )
		{
			id = 4;
		}
		else
		{
			id = 5;
		}
		BluePrintID = id;
	}
	
	public int LiftTime
	{
		get
		{
			// This getter writes: on a new day it stores maxTime and rolls a new offer.
			int liftTime = PlayerPrefs.GetInt("WhiteBoxLiftTime" , maxTime );
			if ( CheckIsNewDay())
			{
				liftTime = maxTime;
				LiftTime = liftTime;
				NewRandomBlueID();
			}
			return liftTime;
		}
		set
		{
			PlayerPrefs.SetInt( "WhiteBoxLiftTime" , value );
		}
	}
	
	public bool CheckIsNewDay()
	{
		int day = DateTime.Now.DayOfYear;
		// int.MinValue as the default makes the first check ever count as a new day.
		int lastDay = PlayerPrefs.GetInt("WhiteBoxLastDay" , int.MinValue);
		if ( day != lastDay )
		{
			PlayerPrefs.SetInt("WhiteBoxLastDay" , day);
			return true;
		}
		return false;
	}
	
	public void BuyButton()
	{
		if ( LiftTime <= 0 )
			return;
		
		if ( PlayerManager.Diamond < needDiamond )
		{
			NewUIManager.Instance.shopPanel.ShowPanel(NewShopPanel.ShopType.Diamond);
			return;
		}
		// The popup receives the current offer before NewRandomBlueID replaces it.
		BluePrintBoxPopUp.Create(BluePrintBoxPopUp.BoxType.White , BluePrintID ) ;
		PlayerManager.Diamond -= needDiamond;
		LiftTime--;
		NewRandomBlueID();
		ReflashUI();
		Umeng.Analytics.Event("OpenBox" , "White");
	}
}
