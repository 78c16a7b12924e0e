/*
 * Debug button that grants 10000 money, marks MyApplication.levelCount levels as completed,
 * requests an interstitial and uses one unit of energy.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class TestButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void TouchButton()
	{
		PlayerManager.AddMoney(10000);
		PlayerPrefs.SetInt("completed", MyApplication.levelCount);
		if (SingletonMonoBehaviour<AdManager>.Instance)
		{
			SingletonMonoBehaviour<AdManager>.Instance.InterstitialSafe = false;
			SingletonMonoBehaviour<AdManager>.Instance.showInterstitial = true;
		}
		EnergyManager.UseEnergy();
	}
}
