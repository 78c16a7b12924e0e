/*
 * Runs the purple blueprint box button. It allows one free open every 12 hours (43200 seconds),
 * tracked by a PlayerPrefs timestamp, and otherwise charges 10 diamonds. Update recomputes isFree
 * and the labels each frame, and BuyButton acts on that value.
 */
using UnityEngine;

public class BluePrintPurpleButton : MonoBehaviour {

	public UILabel timeLabel;
	public UILabel needLabel;
	public UILabel freeLabel;
	bool isFree;
	int nextSecond = 60 * 60 * 12;
	int needDiamond = 10;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		ReflashUI();
	}

	public void ReflashUI()
	{
		freeLabel.gameObject.SetActive(isFree);
		// The labels follow isFree as it was before the recompute below, one refresh behind.
		needLabel.gameObject.SetActive(!isFree);

		// Free once the saved time is passed, or at any time while the tutorial is not over.
		if(EnergyManager.GetCurrentSec() > NextTime || !TeachPanel.IsTeachOver)
		{
			isFree = true;
			timeLabel.text = string.Format(Localization.Get("本次免费"));
		}
		else
		{
			isFree = false;
			string _sTime = NewShopPanel.TimeToString(NextTime - EnergyManager.GetCurrentSec());
			timeLabel.text = string.Format(Localization.Get("{0}后免费"),_sTime);
		}
	}

	public int NextTime
	{
		get
		{
			// With no saved value, int.MinValue makes the first open free.
			return PlayerPrefs.GetInt("PurpleBoxNextTime",int.MinValue);
		}
		set
		{
			PlayerPrefs.SetInt("PurpleBoxNextTime",value);
		}
	}

	public void BuyButton()
	{
		if(isFree)
		{
			// A free open pushes the next free time 12 hours past the current second.
			NextTime = EnergyManager.GetCurrentSec() + nextSecond;
			Umeng.Analytics.Event("OpenBox","PurpleFree");
		}
		else
		{
			// With too few diamonds, the shop opens and no box is created or charged.
			if(PlayerManager.Diamond < needDiamond)
			{
				NewUIManager.Instance.shopPanel.ShowPanel(NewShopPanel.ShopType.Diamond);
				return;
			}
			PlayerManager.Diamond -= needDiamond;
			Umeng.Analytics.Event("OpenBox","Purple");
		}
		BluePrintBoxPopUp.Create(BluePrintBoxPopUp.BoxType.Purple,0);
	}

	public bool CheckIsFree()
	{
		ReflashUI();
		return isFree;
	}

	
}
