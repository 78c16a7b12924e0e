/*
 * A part button on the tank upgrade screen. Each frame it highlights itself when its part is the
 * panel's selected one and sets a hint mark from GetUpMarkType. Touching it switches the shown
 * part and redraws the panel, and other code can show or hide its best label.
 */
using UnityEngine;

public class NewTankPartButton : MonoBehaviour {

	public int partID;

	public UILabel bestLabel;

	public UISprite upMark;

	public enum MarkType
	{
		Hide,
		WaitGet,
		CanUp,
	}
	private UISprite buttonSprite;
	// Use this for initialization
	void Start () {
		buttonSprite = GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if (SingletonMonoBehaviour<NewUIManager>.Instance.tankUpGradePanel.selectPartID == partID) {
			buttonSprite.spriteName = "TankSelect";
				}
				else
				{
			buttonSprite.spriteName = "TankUnSelect";
				}

		MarkType type = GetUpMarkType ();
		if (type == MarkType.Hide) {
						upMark.gameObject.SetActive (false);
				} else if (type == MarkType.WaitGet) {
						upMark.gameObject.SetActive (true);
						upMark.spriteName = "提示按钮";
				} else if (type == MarkType.CanUp) {
						upMark.gameObject.SetActive (true);
						upMark.spriteName = "提示升级";
				}


	}
	
	public void TouchButton()
	{
		SingletonMonoBehaviour<TankShowManager>.Instance.ChangePart (partID);
		SingletonMonoBehaviour<NewUIManager>.Instance.tankUpGradePanel.ReShowUI (partID);
	}
	
	public void ShowBestLabel()
	{
		bestLabel.gameObject.SetActive (true);
	}
	
	public void HideBestLabel()
	{
		bestLabel.gameObject.SetActive (false);
	}

	public MarkType GetUpMarkType()
	{
		int partLevel = PlayerManager.GetTankPartLevel (PlayerManager.TankID, partID);
		// A pending wait whose remaining value at the current time is 0 or less takes precedence,
		// so even a part at max level shows the collect mark. Otherwise the mark is hidden at max
		// level or while any part of the tank is waiting. It shows the upgrade mark only when the
		// player's money covers the cost of level partLevel + 1.
		if (PlayerManager.IsTankPartWait(PlayerManager.TankID,(TankUpGradeBarUnit.PartType)partID,partLevel) && PlayerManager.GetTankPartLevelWait(PlayerManager.TankID,(TankUpGradeBarUnit.PartType)partID,partLevel,EnergyManager.GetCurrentSec()) <=0) {
			return MarkType.WaitGet;
		}

		if (partLevel >= TankUpGradeBarUnit.maxLevel) {
			return MarkType.Hide;
		}

		if (SingletonMonoBehaviour<NewUIManager>.Instance.tankUpGradePanel.IsAnyPartWait ())
		{
			return MarkType.Hide;
		}

		int money = (int)SingletonMonoBehaviour<DataReader>.Instance.GetUpGradeValue (PlayerManager.TankID, partID, partLevel + 1, TankUpGradeBarUnit.ValueType.Money);

		if (PlayerManager.Money >= money) {
			return MarkType.CanUp;
				}

		return MarkType.Hide;
	}
}
