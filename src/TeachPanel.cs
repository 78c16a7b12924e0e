/*
 * Runs a tutorial overlay that moves a mask panel over one UI button at a time. Each Check method
 * first hides the panel. If the tutorial is not marked over, it finds its target, either by
 * GameObject.Find on a fixed name, through the NewUIManager singleton, or from a button passed in.
 * It then shows the panel centred on the target and sizes the mask to 110% of the target's widget.
 * Tutorial progress lives in static bool properties backed by 0/1 PlayerPrefs ints, and some Check
 * methods choose their target from those flags or set them.
 */
using UnityEngine;

public class TeachPanel : MonoBehaviour {
	public UIPanel maskPanel;
	public UIWidget allCover;
	public UISprite hand;
	/// <summary>
	/// Only CheckBluePrintShopButton sets this and only CheckBackButton clears it; while it is set,
	/// Update keeps the mask on the target every frame.
	/// </summary>
	private Transform target;

	private void Start() {
	}
	
	private void Update() {
		// Following the target each frame keeps the mask aligned if that button moves, for example
		// inside a scrolling view.
		if (target) {
			maskPanel.transform.position = target.position;
		}
	}

	/// <summary>
	/// GameObject.Find only returns active objects, so nothing is shown unless the named button is
	/// active. Once the level-up step is done and the purple box is not finished, the blueprint
	/// entry button is highlighted instead of the start button.
	/// </summary>
	public void CheckTankShowPanel() {
		this.gameObject.SetActive(false);
		if (!IsTeachOver) {
			GameObject checkTarget = GameObject.Find("ShowTankStartButton");
			if (IsLevelUpOver && !IsPurpleBoxFinish) {
				checkTarget = GameObject.Find("BluePrintEnterButton");
			}
			if (checkTarget) {
				this.gameObject.SetActive(true);
				maskPanel.transform.position = checkTarget.transform.position;
				UIWidget widget = checkTarget.GetComponent<UIWidget>();
				// The width and height are truncated to int after scaling. For example, a 200x80
				// widget gives a 220x88 mask.
				maskPanel.SetRect(0, 0, (int)(widget.width * 1.1f), (int)(widget.height * 1.1f));
			}
		}
	}

	public void CheckSelectLevelPanel() {
		this.gameObject.SetActive(false);
		if (!IsTeachOver) {
			// The target is the level button at index PlayerManager.LevelPassed in the level
			// panel's list.
			NewLevelButton checkTarget = SingletonMonoBehaviour<NewUIManager>.Instance.levelPanel.buttonList[PlayerManager.LevelPassed];
			if (checkTarget) {
				this.gameObject.SetActive(true);
				maskPanel.transform.position = checkTarget.transform.position;
				UIWidget widget = checkTarget.GetComponent<UIWidget>();
				maskPanel.SetRect(0, 0, (int)(widget.width * 1.1f), (int)(widget.height * 1.1f));
			}
		}
	}

	public void CheckOverPanel() {
		this.gameObject.SetActive(false);
		if (!IsTeachOver) {
			GameObject checkTarget = GameObject.Find("OverNextLevelButton");
			if (checkTarget) {
				this.gameObject.SetActive(true);
				maskPanel.transform.position = checkTarget.transform.position;
				UIWidget widget = checkTarget.GetComponent<UIWidget>();
				maskPanel.SetRect(0, 0, (int)(widget.width * 1.1f), (int)(widget.height * 1.1f));
			}
		}
	}

	public void CheckOverReturnMainPanel() {
		this.gameObject.SetActive(false);
		if (!IsTeachOver) {
			GameObject checkTarget = GameObject.Find("OverMenuButton");
			if (checkTarget) {
				this.gameObject.SetActive(true);
				maskPanel.transform.position = checkTarget.transform.position;
				UIWidget widget = checkTarget.GetComponent<UIWidget>();
				maskPanel.SetRect(0, 0, (int)(widget.width * 1.1f), (int)(widget.height * 1.1f));
			}
		}
	}

	public void CheckScoreWarningPanel() {
		this.gameObject.SetActive(false);
		if (!IsTeachOver) {
			GameObject checkTarget = GameObject.Find("ScoreWarningUpGradeButton");
			if (checkTarget) {
				this.gameObject.SetActive(true);
				maskPanel.transform.position = checkTarget.transform.position;
				UIWidget widget = checkTarget.GetComponent<UIWidget>();
				maskPanel.SetRect(0, 0, (int)(widget.width * 1.1f), (int)(widget.height * 1.1f));
			}
		}
	}

	public void CheckUpGradePanelBuy() {
		this.gameObject.SetActive(false);
		if (!IsTeachOver) {
			UIButton checkTarget = SingletonMonoBehaviour<NewUIManager>.Instance.tankUpGradePanel.buyButton;
			if (checkTarget) {
				this.gameObject.SetActive(true);
				maskPanel.transform.position = checkTarget.transform.position;
				UIWidget widget = checkTarget.GetComponent<UIWidget>();
				maskPanel.SetRect(0, 0, (int)(widget.width * 1.1f), (int)(widget.height * 1.1f));
			}
		}
	}

	public void CheckUpGradePanelWait() {
		this.gameObject.SetActive(false);
		if (!IsTeachOver) {
			UIButton checkTarget = SingletonMonoBehaviour<NewUIManager>.Instance.tankUpGradePanel.waitButton;
			if (checkTarget) {
				this.gameObject.SetActive(true);
				maskPanel.transform.position = checkTarget.transform.position;
				UIWidget widget = checkTarget.GetComponent<UIWidget>();
				maskPanel.SetRect(0, 0, (int)(widget.width * 1.1f), (int)(widget.height * 1.1f));
			}
		}
	}

	public void CheckUpGradePanelGet() {
		this.gameObject.SetActive(false);
		if (!IsTeachOver) {
			UIButton checkTarget = SingletonMonoBehaviour<NewUIManager>.Instance.tankUpGradePanel.getButton;
			if (checkTarget) {
				// Unlike the other Check methods, this also hides allCover and shows the mask and
				// hand children. The others never reset these children, so the changes last into
				// later steps.
				allCover.gameObject.SetActive(false);
				maskPanel.gameObject.SetActive(true);
				hand.gameObject.SetActive(true);
				this.gameObject.SetActive(true);
				maskPanel.transform.position = checkTarget.transform.position;
				UIWidget widget = checkTarget.GetComponent<UIWidget>();
				maskPanel.SetRect(0, 0, (int)(widget.width * 1.1f), (int)(widget.height * 1.1f));
			}
		}
	}

	public void CheckPlayerLevelUp(UIButton button) {
		this.gameObject.SetActive(false);
		if (!IsTeachOver) {
			if (button) {
				this.gameObject.SetActive(true);
				maskPanel.transform.position = button.transform.position;
				UIWidget widget = button.GetComponent<UIWidget>();
				maskPanel.SetRect(0, 0, (int)(widget.width * 1.1f), (int)(widget.height * 1.1f));
				// Setting this flag changes which button CheckTankShowPanel highlights next.
				IsLevelUpOver = true;
			}
		}
	}

	public void CheckBackButton() {
		// Clearing target first stops Update from dragging the mask back to a blueprint box
		// button.
		target = null;
		this.gameObject.SetActive(false);
		if (!IsTeachOver) {
			UIButton button = SingletonMonoBehaviour<NewUIManager>.Instance.topMenu.backButton;
			if (button) {
				this.gameObject.SetActive(true);
				maskPanel.transform.position = button.transform.position;
				UIWidget widget = button.GetComponent<UIWidget>();
				maskPanel.SetRect(0, 0, (int)(widget.width * 1.1f), (int)(widget.height * 1.1f));
			}
		}
	}

	public void CheckNeedMoreBluePrintPanel(UIButton button) {
		this.gameObject.SetActive(false);
		if (!IsTeachOver) {
			if (button) {
				// Highlighting the blueprint panel's buy button first tops the Money blueprint
				// count up to 5. For example, a count of 2 adds 3, and a count of 5 or more is
				// left unchanged.
				if (button == SingletonMonoBehaviour<NewUIManager>.Instance.bluePrintPanel.buyButton) {
					int curBluePrint = BluePointManager.GetBluePrintCount(BluePointManager.BlueType.Money);
					if (curBluePrint < 5) {
						BluePointManager.AddBluePrintCount(BluePointManager.BlueType.Money, 5 - curBluePrint);
					}
				}
				this.gameObject.SetActive(true);
				maskPanel.transform.position = button.transform.position;
				UIWidget widget = button.GetComponent<UIWidget>();
				maskPanel.SetRect(0, 0, (int)(widget.width * 1.1f), (int)(widget.height * 1.1f));
			}
		}
	}

	public void CheckBluePrintShopButton() {
		this.gameObject.SetActive(false);
		if (!IsTeachOver) {
			GameObject checkTarget = GameObject.Find("BoxBlueButton");
			// The purple box button replaces the blue one once the blue box step is recorded as
			// finished.
			if (IsBlueBoxFinish) {
				checkTarget = GameObject.Find("BoxPurpleButton");
			}
			if (checkTarget) {
				target = checkTarget.transform;
				this.gameObject.SetActive(true);
				maskPanel.transform.position = checkTarget.transform.position;
				UIWidget widget = checkTarget.GetComponent<UIWidget>();
				maskPanel.SetRect(0, 0, (int)(widget.width * 1.1f), (int)(widget.height * 1.1f));
			}
		}
	}
	
	public void HidePanel() {
		this.gameObject.SetActive(false);
	}

	public void TeachOver() {
		IsTeachOver = true;
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// The getter returns true without reading the stored key, so each Check method only
	/// deactivates the panel; the setter still writes 1 or 0 under CheckTeachOver.
	/// </summary>
	static public bool IsTeachOver {
		get {
			return true;
		}
		set {
			if (value == true) {
				PlayerPrefs.SetInt("CheckTeachOver", 1);
			} else {
				PlayerPrefs.SetInt("CheckTeachOver", 0);
			}
		}
	}

	static public bool IsUpGradeOver {
		get {
			// A missing key reads as 0, so the flag is false until set, and any nonzero stored
			// value reads as true. The flag properties below follow the same pattern, each with
			// its own key.
			return PlayerPrefs.GetInt("CheckTIsUpGradeOver", 0) == 0 ? false : true;
		}
		set {
			if (value == true) {
				PlayerPrefs.SetInt("CheckTIsUpGradeOver", 1);
			} else {
				PlayerPrefs.SetInt("CheckTIsUpGradeOver", 0);
			}
		}
	}

	static public bool IsLevelUpOver {
		get {
			return PlayerPrefs.GetInt("CheckIsPlayerLevelUp", 0) == 0 ? false : true;
		}
		set {
			if (value == true) {
				PlayerPrefs.SetInt("CheckIsPlayerLevelUp", 1);
			} else {
				PlayerPrefs.SetInt("CheckIsPlayerLevelUp", 0);
			}
		}
	}

	static public bool IsBlueBoxFinish {
		get {
			return PlayerPrefs.GetInt("IsBlueBoxFinish", 0) == 0 ? false : true;
		}
		set {
			if (value == true) {
				PlayerPrefs.SetInt("IsBlueBoxFinish", 1);
			} else {
				PlayerPrefs.SetInt("IsBlueBoxFinish", 0);
			}
		}
	}

	static public bool IsPurpleBoxFinish {
		get {
			return PlayerPrefs.GetInt("IsPurpleBoxFinish", 0) == 0 ? false : true;
		}
		set {
			if (value == true) {
				PlayerPrefs.SetInt("IsPurpleBoxFinish", 1);
			} else {
				PlayerPrefs.SetInt("IsPurpleBoxFinish", 0);
			}
		}
	}
}
