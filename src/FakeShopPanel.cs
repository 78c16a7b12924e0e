/*
 * Two timed free claims. Each button grants its reward and then blocks for 300 seconds. Update
 * counts both timers down by frame time and shows mm:ss or the claim label. The timers start at 0,
 * so both claims are open at first, and they live only in this component.
 */
using UnityEngine;

public class FakeShopPanel : MonoBehaviour
{
	public UILabel moneyGetLabel;
	public UILabel diamondGetLabel;

	float moneyTime;
	float diamondTime;
	
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		moneyTime -= Time.deltaTime;
		diamondTime -= Time.deltaTime;

		if (moneyTime > 0) {
			// For example, 125.4 seconds left shows as "02m05s".
			moneyGetLabel.text = string.Format ("{0:00}m{1:00}s", (int)moneyTime / 60, (int)moneyTime % 60);
		} else {
			moneyGetLabel.text = Localization.Get("领取");
		}

		if (diamondTime > 0) {
			diamondGetLabel.text = string.Format ("{0:00}m{1:00}s", (int)diamondTime / 60, (int)diamondTime % 60);
		} else {
			diamondGetLabel.text = Localization.Get("领取");
		}
	}

	public void MoneyButton ()
	{
		if (moneyTime > 0) {
			return;
		}

		// The timer restarts at 300 seconds before the reward is given.
		moneyTime = 5 * 60f;

		PlayerManager.AddMoney (10);
		WarningPopUp.Create (Localization.Get("领取成功"));
	}

	public void DiamondButton ()
	{
		if (diamondTime > 0) {
			return;
		}

		diamondTime = 5 * 60f;

		PlayerManager.Diamond += 1;
		WarningPopUp.Create (Localization.Get("领取成功"));
	}

	public static void Open ()
	{
		// All other panels are hidden before this one is shown.
		SingletonMonoBehaviour<NewUIManager>.Instance.HideAllPanel ();
		SingletonMonoBehaviour<NewUIManager>.Instance.fakeShopPanel.gameObject.SetActive (true);
	}
}
