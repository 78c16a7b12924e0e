/*
 * Ad gating and free-reward rules, driven by remotely tuned values read through HLAnalyst, with
 * static timers that the Update method advances in real time while any ADController is enabled.
 * OverFullScreen and BackApplicationFullScreen request an interstitial from AdManager by setting
 * its flags. The free skill point and free money rewards each combine a cooldown timer with a
 * daily allowance stored in PlayerPrefs. Closing an interstitial resets BackApplicationCD through
 * the handlers that OnEnable subscribes and OnDisable removes.
 */
using System;
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class ADController : MonoBehaviour
{
	/// <summary>
	/// Seconds since the free skill point reward last became due; starting at 10000 makes the first
	/// check pass against the default 300-second cooldown.
	/// </summary>
	public static float freeSkillPointTime = 10000f;

	public static float freeMoneyTime = 10000f;

	/// <summary>
	/// Counts down; at or below zero an end-of-level interstitial may be requested. It starts at 0,
	/// so the first qualifying call shows one.
	/// </summary>
	public static float overTime;

	/// <summary>
	/// Seconds since an interstitial was last closed, reset to zero by both close handlers.
	/// </summary>
	public static float BackApplicationCD;

	/// <summary>
	/// Does nothing until PlayerManager.LevelPassed reaches the remote "OverFullScreenLevelPass"
	/// threshold.
	/// </summary>
	public static void OverFullScreen()
	{
		int minLevelPassed = HLAnalyst.GetIntValue("OverFullScreenLevelPass", 0);
		if (PlayerManager.LevelPassed < minLevelPassed)
		{
			return;
		}
		if (ADController.overTime <= 0f && SingletonMonoBehaviour<AdManager>.Instance)
		{
			SingletonMonoBehaviour<AdManager>.Instance.InterstitialSafe = false;
			SingletonMonoBehaviour<AdManager>.Instance.showInterstitial = true;
			// Restarts the gap between requests; for example, a remote value of 60 means the next
			// request waits 60 real-time seconds.
			ADController.overTime = HLAnalyst.GetIntValue("OverFullScreenTime", 0);
		}
	}

	public static int GetWinRateTime()
	{
		return HLAnalyst.GetIntValue("WinRateTime", 3);
	}

	/// <summary>
	/// Only acts when the remote switch equals 1, and only once more than the cooldown (default 5
	/// seconds) has passed since the last interstitial closed. It does not reset the timer itself;
	/// the close handlers do.
	/// </summary>
	public static void BackApplicationFullScreen()
	{
		if (HLAnalyst.GetIntValue("BackApplicationFullScreen", 0) == 1)
		{
			int cooldown = HLAnalyst.GetIntValue("BackApplicationFullScreenCD", 5);
			if (ADController.BackApplicationCD > cooldown && SingletonMonoBehaviour<AdManager>.Instance)
			{
				SingletonMonoBehaviour<AdManager>.Instance.InterstitialSafe = false;
				SingletonMonoBehaviour<AdManager>.Instance.showInterstitial = true;
			}
		}
	}

	public static int GetFreeSkillPoint()
	{
		return HLAnalyst.GetIntValue("FreeSkillPoint", 2);
	}

	public static float GetFreeSkillPointCD()
	{
		return HLAnalyst.GetFloatValue("FreeDiamondCD", 300f);
	}

	public static bool GetFreeSkillPointCDOK()
	{
		float freeSkillPointCD = ADController.GetFreeSkillPointCD();
		// Because of short-circuit evaluation, the daily allowance, and with it the new-day reset,
		// is only read once the cooldown has elapsed.
		return ADController.freeSkillPointTime > freeSkillPointCD && ADController.FreeDiamondLiftTime > 0;
	}

	public static int GetFreeMoney()
	{
		return HLAnalyst.GetIntValue("GetFreeMoney", 100);
	}

	public static float GetFreeMoneyCD()
	{
		return HLAnalyst.GetFloatValue("GetFreeMoneyCD", 300f);
	}

	public static bool GetFreeMoneyCDOK()
	{
		float freeMoneyCD = ADController.GetFreeMoneyCD();
		return ADController.freeMoneyTime > freeMoneyCD && ADController.FreeMoneyLiftTime > 0;
	}

	public static float GetFreeSkillPointLeaveTime()
	{
		// Remaining cooldown in seconds, negative once it has passed; with a 300-second cooldown
		// and 120 seconds elapsed this returns 180.
		return ADController.GetFreeSkillPointCD() - ADController.freeSkillPointTime;
	}

	public static float GetFreeMoneyLeaveTime()
	{
		return ADController.GetFreeMoneyCD() - ADController.freeMoneyTime;
	}

	public static int GetFreeMoneyMaxTime()
	{
		return HLAnalyst.GetIntValue("DayFreeMoneyTime", 10);
	}

	public static int FreeMoneyLiftTime
	{
		get
		{
			// A stored count takes precedence; the daily maximum is only the default for a first
			// run.
			int liftTime = PlayerPrefs.GetInt("FreeMoneyLiftTime", ADController.GetFreeMoneyMaxTime());
			// A new day resets the allowance to the current remote maximum and saves it.
			if (ADController.CheckIsMoneyNewDay())
			{
				liftTime = ADController.GetFreeMoneyMaxTime();
				ADController.FreeMoneyLiftTime = liftTime;
			}
			return liftTime;
		}
		set
		{
			PlayerPrefs.SetInt("FreeMoneyLiftTime", value);
		}
	}

	/// <summary>
	/// This check writes today's day-of-year, so within the same day only its first call returns
	/// true. The int.MinValue default makes the very first call count as a new day; for example,
	/// stored 45 and today 46 stores 46 and returns true.
	/// </summary>
	public static bool CheckIsMoneyNewDay()
	{
		int dayOfYear = DateTime.Now.DayOfYear;
		int lastDay = PlayerPrefs.GetInt("FreeMoneyLastDay", int.MinValue);
		if (dayOfYear != lastDay)
		{
			PlayerPrefs.SetInt("FreeMoneyLastDay", dayOfYear);
			return true;
		}
		return false;
	}

	public static int GetFreeDiamondMaxTime()
	{
		return HLAnalyst.GetIntValue("DayFreeDiamondTime", 5);
	}

	public static int FreeDiamondLiftTime
	{
		get
		{
			// Same pattern as FreeMoneyLiftTime, with its own PlayerPrefs keys, so the two daily
			// resets are independent.
			int liftTime = PlayerPrefs.GetInt("FreeDiamondLiftTime", ADController.GetFreeDiamondMaxTime());
			if (ADController.CheckIsDiamondNewDay())
			{
				liftTime = ADController.GetFreeDiamondMaxTime();
				ADController.FreeDiamondLiftTime = liftTime;
			}
			return liftTime;
		}
		set
		{
			PlayerPrefs.SetInt("FreeDiamondLiftTime", value);
		}
	}

	public static bool CheckIsDiamondNewDay()
	{
		int dayOfYear = DateTime.Now.DayOfYear;
		int lastDay = PlayerPrefs.GetInt("FreeDiamondLastDay", int.MinValue);
		if (dayOfYear != lastDay)
		{
			PlayerPrefs.SetInt("FreeDiamondLastDay", dayOfYear);
			return true;
		}
		return false;
	}

	private void Update()
	{
		// RealTime.deltaTime is used instead of Time.deltaTime.
		ADController.BackApplicationCD += RealTime.deltaTime;
		ADController.freeSkillPointTime += RealTime.deltaTime;
		ADController.freeMoneyTime += RealTime.deltaTime;
		ADController.overTime -= RealTime.deltaTime;
	}

	private void OnEnable()
	{
		if (SingletonMonoBehaviour<AdManager>.Instance)
		{
			// Subscription only happens if AdManager already exists when this component is
			// enabled.
			SingletonMonoBehaviour<AdManager>.Instance.onInterstitialClosed += new Action(this.HandleonInterstitialClosed);
			SingletonMonoBehaviour<AdManager>.Instance.onInterstitialNotFinishClosed += new Action(this.HandleonInterstitialNotFinishClosed);
		}
	}

	private void OnDisable()
	{
		if (SingletonMonoBehaviour<AdManager>.Instance)
		{
			// Removing a new delegate works because delegates with the same target and method
			// compare equal.
			SingletonMonoBehaviour<AdManager>.Instance.onInterstitialClosed -= new Action(this.HandleonInterstitialClosed);
			SingletonMonoBehaviour<AdManager>.Instance.onInterstitialNotFinishClosed -= new Action(this.HandleonInterstitialNotFinishClosed);
		}
	}

	private void HandleonInterstitialClosed()
	{
		ADController.BackApplicationCD = 0f;
	}

	private void HandleonInterstitialNotFinishClosed()
	{
		ADController.BackApplicationCD = 0f;
	}
}
