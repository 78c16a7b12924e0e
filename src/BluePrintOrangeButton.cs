using UnityEngine;

/// <summary>
/// The orange box has no free opens: it always costs 15 diamonds, and a shortfall opens the diamond
/// shop.
/// </summary>
public class BluePrintOrangeButton : MonoBehaviour {

	int needDiamond = 15;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void BuyButton()
	{
		if(PlayerManager.Diamond < needDiamond)
		{
			NewUIManager.Instance.shopPanel.ShowPanel(NewShopPanel.ShopType.Diamond);
			return;
		}
		PlayerManager.Diamond -= needDiamond;

		BluePrintBoxPopUp.Create(BluePrintBoxPopUp.BoxType.Orange,0);

		Umeng.Analytics.Event("OpenBox","Orange");
	}
}
