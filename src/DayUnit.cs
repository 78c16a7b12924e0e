/*
 * One day slot of the seven-day gift. Start picks the reward from DayID 1 to 7, coins on odd days
 * and diamonds on even days, and labels it. ShowFinish only marks the slot, while GetGift marks
 * it, plays the scale tween and credits the reward.
 */
using UnityEngine;

public class DayUnit : MonoBehaviour
{
	public int DayID;
	public UILabel dayLabel;
	public UILabel moneyLable;
	public UISprite moneyMark;

	public UI2DSprite finishMark;
	public TweenScale finishTweenScale;

	int moneyGet;
	bool isDiamond;

	// Use this for initialization
	void Start ()
	{
		dayLabel.text = string.Empty + DayID;

		// A DayID outside 1 to 7 keeps moneyGet at 0 and isDiamond false.
		if (DayID == 1) {
			isDiamond = false;
			moneyGet = 100;
		} else if (DayID == 2) {
			isDiamond = true;
			moneyGet = 5;
		} else if (DayID == 3) {
			isDiamond = false;
			moneyGet = 200;
		} else if (DayID == 4) {
			isDiamond = true;
			moneyGet = 10;
		} else if (DayID == 5) {
			isDiamond = false;
			moneyGet = 300;
		} else if (DayID == 6) {
			isDiamond = true;
			moneyGet = 20;
		} else if (DayID == 7) {
			isDiamond = false;
			moneyGet = 500;
		}

		moneyLable.text = string.Empty + moneyGet;

		// Only diamond days change the icon; coin days keep the prefab's sprite.
		if (isDiamond) {
			moneyMark.spriteName = "钻石";
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void ShowFinish ()
	{
		finishMark.gameObject.SetActive (true);
	}

	public void GetGift ()
	{
		finishMark.gameObject.SetActive (true);
		finishTweenScale.enabled = true;

		if (isDiamond) {
			PlayerManager.Diamond += moneyGet;
		} else {
			PlayerManager.AddMoney (moneyGet);
		}

	}
}
