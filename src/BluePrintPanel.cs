/*
 * Shows one blueprint type's stage, value, description, cost and owned count, and spends owned
 * blueprints to raise that type's level. Start hooks OnCenter to the centering scroller and
 * centers on the first grid child; OnCenter touches the centered BluePrintButton and runs a
 * tutorial check. ReShowUI stores currentType and bluePrintNeedCount, and BuyButton and Update
 * read them, so ReShowUI must run before a purchase can work. After a purchase, ReShowUI runs
 * again to load the next level's cost.
 */
using UnityEngine;

public class BluePrintPanel : MonoBehaviour
{

	public UILabel levelLabel;
	public UILabel titleLabel;

	public UISprite blueSprite;
	public UISprite markSprite;
	public UILabel currentCountLabel;

	public UILabel infoNameLabel;
	public UILabel infoValueLabel;
	public UILabel infoNextValueLabel;
	public UISprite desMarkLabel;
	public UILabel describeLabel;

	public UILabel buttonLabel;
	public UISprite buttonMark;

	public UILabel needCountLabel;
	public UISprite goodsLabel;

	public UIButton buyButton;
	public UIButton moreButton;

	public UICenterOnChild centerOnChild;
	public UIGrid grid;

	private BluePointManager.BlueType currentType;
	private int bluePrintNeedCount;

	/// <summary>
	/// Indexed by (int)type, like markName and goodName, so type values must stay within 0 to 5.
	/// </summary>
	private string[] spriteName = 
	{
		"白色-印钞机-大",
		"白色-幸运装置-大",
		"蓝色-量子盾-大",
		"蓝色-爆破弹-大",
		"橙色-修理箱-大",
		"橙色-吸血装置-大",
	};
	
	private string[] markName = 
	{
		"BluePrint0",
		"BluePrint1",
		"BluePrint2",
		"BluePrint3",
		"BluePrint4",
		"BluePrint5",
	};

	/// <summary>
	/// Entries go in pairs, so types 0-1, 2-3 and 4-5 share one goods sprite.
	/// </summary>
	private string[] goodName = 
	{
		"普通配件",
		"普通配件",
		"稀有配件",
		"稀有配件",
		"罕见配件",
		"罕见配件",
	};

	/// <summary>
	/// CheckAllButtonUp walks every slot, so each of the six entries must be assigned.
	/// </summary>
	public BluePrintButton[] buttonList = new BluePrintButton[6];
	/// <summary>
	/// Starts at 0, so the first ReShowUI for type 0 plays no click, while any other type does.
	/// </summary>
	private int lastSoundID;

	// Use this for initialization
	void Start ()
	{
		centerOnChild.onCenter += OnCenter;
		// The handler is attached before the first CenterOn call, and the grid's child order
		// decides which blueprint is shown first.
		centerOnChild.CenterOn(grid.GetChildList () [0]);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The count is read every frame, so blueprints added elsewhere, such as in the shop, show
		// up without another ReShowUI call.
		currentCountLabel.text = "x" + BluePointManager.GetBluePrintCount (currentType);
	}

	void OnCenter (GameObject obj)
	{
		BluePrintButton button = obj.GetComponent<BluePrintButton> ();
		// A centered child without a BluePrintButton is not touched, but the tutorial check below
		// still runs.
		if (button) {
			button.TouchButton ();
		}

		// Once the purple-box tutorial step is done, the tutorial points at the buy button; before
		// that it points at the get-more button.
		if (TeachPanel.IsPurpleBoxFinish) {
			SingletonMonoBehaviour<NewUIManager>.Instance.teachPanel.CheckNeedMoreBluePrintPanel (buyButton);
		} else {
			SingletonMonoBehaviour<NewUIManager>.Instance.teachPanel.CheckNeedMoreBluePrintPanel (moreButton);
		}
	}

	public void ReShowUI (BluePointManager.BlueType type)
	{
		currentType = type;
		// The stage text uses GetUIShowLevel, not the raw level from GetBluePrintLevel, and the
		// need count below does the same.
		levelLabel.text = Localization.Get("阶段") + BluePointManager.GetUIShowLevel (type);
		titleLabel.text = BluePointManager.GetName (type);

		describeLabel.text = BluePointManager.GetUIShowDestribe (type);
		
		blueSprite.spriteName = spriteName [(int)type];
		buttonMark.spriteName = markName [(int)type];
		markSprite.spriteName = markName [(int)type];
		goodsLabel.spriteName = goodName [(int)type];

		int level = BluePointManager.GetBluePrintLevel (type);

		// At level 0 the value shown is the level-1 value, under the unlock label. For example, a
		// locked type shows GetBluePrintValue(type, 1, UpValue) and no next value.
		if (level == 0) {
			buttonLabel.text = Localization.Get("解锁");
			infoValueLabel.text = string.Empty + BluePointManager.GetBluePrintValue (type, level + 1, BluePointManager.ValueType.UpValue) + BluePointManager.GetValueBack (type);
			infoNextValueLabel.gameObject.SetActive (false);
			buyButton.gameObject.SetActive (true);
		} else if (level >= 5) {
			infoValueLabel.text = string.Empty + BluePointManager.GetBluePrintValue (type, level, BluePointManager.ValueType.UpValue) + BluePointManager.GetValueBack (type);
			infoNextValueLabel.gameObject.SetActive (false);
			buyButton.gameObject.SetActive (false);
		} else {
			// Between levels 1 and 4, both the current-level and next-level values are shown, plus
			// the develop-next-stage label.
			infoValueLabel.text = string.Empty + BluePointManager.GetBluePrintValue (type, level, BluePointManager.ValueType.UpValue) + BluePointManager.GetValueBack (type);

			infoNextValueLabel.text = string.Empty + BluePointManager.GetBluePrintValue (type, level + 1, BluePointManager.ValueType.UpValue) + BluePointManager.GetValueBack (type);
			infoNextValueLabel.gameObject.SetActive (true);
			buttonLabel.text = Localization.Get("研发下一阶段");
			buyButton.gameObject.SetActive (true);
		}

		// This value is cached for BuyButton, which compares the owned count against it and
		// subtracts it.
		bluePrintNeedCount = BluePointManager.GetBluePrintValue (type, BluePointManager.GetUIShowLevel (type), BluePointManager.ValueType.NeedCount);
		needCountLabel.text = string.Empty + bluePrintNeedCount;

		CheckAllButtonUp ();

		// The click plays only when the shown type changes, not when the same type is refreshed
		// after a purchase.
		if ((int)type != lastSoundID) {
			SoundManager.Play(SoundManager.Instance.Click);
			lastSoundID = (int)type;
		}
	}

	/// <summary>
	/// Calls CheckCanUp on every button without stopping early, so each button refreshes, and
	/// returns true if any of them can upgrade. ReShowUI ignores the return value.
	/// </summary>
	public bool CheckAllButtonUp ()
	{
		bool haveCanUp = false;

		for (int i = 0; i < buttonList.Length; i++) {
			BluePrintButton button = buttonList [i];
			if (button.CheckCanUp ()) {
				haveCanUp = true;
			}
		}

		return haveCanUp;
	}



	public void BuyButton ()
	{
		int currentCount = BluePointManager.GetBluePrintCount (currentType);

		// With too few blueprints, the blueprint shop opens and nothing else changes.
		if (currentCount < bluePrintNeedCount) {
			SingletonMonoBehaviour<NewUIManager>.Instance.shopPanel.ShowPanel (NewShopPanel.ShopType.BluePrint);
			return;
		}

		// For example, with 7 owned and a need of 5, the level goes up by one and the count drops
		// to 2. ReShowUI then loads the next level's need.
		int currentLevel = BluePointManager.GetBluePrintLevel (currentType);
		currentLevel++;

		BluePointManager.SetBluePrintLevel (currentType, currentLevel);
		BluePointManager.AddBluePrintCount (currentType, -bluePrintNeedCount);

		ReShowUI (currentType);

		SoundManager.Play (SingletonMonoBehaviour<SoundManager>.Instance.UpPart);

		SingletonMonoBehaviour<NewUIManager>.Instance.teachPanel.CheckBackButton ();
	}

	/// <summary>
	/// Opens the blueprint shop, the same way BuyButton does when the player is short.
	/// </summary>
	public void GetButton ()
	{
		SingletonMonoBehaviour<NewUIManager>.Instance.shopPanel.ShowPanel (NewShopPanel.ShopType.BluePrint);
		SoundManager.Play ((SoundManager.Instance.Select));
	}
}
