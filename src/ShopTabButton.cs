/*
 * Controls one shop tab. Selecting it shows its selected sprite and its content panel, and each
 * frame it shows its free markers while something on its tab is free. TouchButton first has the
 * shop panel unselect all tabs, so only this one stays selected.
 */
using UnityEngine;

public class ShopTabButton : MonoBehaviour {

    public enum TabType {
        Money,
        Diamond,
        BluePrint
    }

    public UISprite SelectSprite;
    public UISprite UnSelectSprit;

    public GameObject showPanel;

    public GameObject freeMark1;
    public GameObject freeMark2;
    public GameObject freeMark3;

    public TabType tabType;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        // Checked every frame, so the markers follow the free state without any event; freeMark3
        // is optional and set only when assigned, while the first two must be assigned.
        bool isHaveFree = CheckHaveFree();

        freeMark1.SetActive(isHaveFree);
        freeMark2.SetActive(isHaveFree);

        if (freeMark3) {
            freeMark3.SetActive(isHaveFree);
        }
    }

    public void Select() {
        SelectSprite.gameObject.SetActive(true);
        UnSelectSprit.gameObject.SetActive(false);
        showPanel.gameObject.SetActive(true);
    }

    public void UnSelect() {
        SelectSprite.gameObject.SetActive(false);
        UnSelectSprit.gameObject.SetActive(true);
        showPanel.gameObject.SetActive(false);
    }

    public void TouchButton() {
        SingletonMonoBehaviour<NewUIManager>.Instance.shopPanel.UnSelectAllTab();
        Select();

        SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.Click);
    }

    /// <summary>
    /// Each tab checks its own source. Money and diamond ask ADController whether the free-money or
    /// free-skill-point cooldown check passes. The blueprint tab counts as free if either the blue
    /// or the purple blueprint button reports free.
    /// </summary>
    public bool CheckHaveFree() {
        bool isHaveFree = false;

        if (tabType == TabType.Money) {
            if (ADController.GetFreeMoneyCDOK()) {
                isHaveFree = true;
            }
        }

        if (tabType == TabType.Diamond) {
            if (ADController.GetFreeSkillPointCDOK()) {
                isHaveFree = true;
            }
        }

        if (tabType == TabType.BluePrint) {
            if (SingletonMonoBehaviour<NewUIManager>.Instance.shopPanel.bluePrintBlueButton.CheckIsFree()) {
                isHaveFree = true;
            }

            if (SingletonMonoBehaviour<NewUIManager>.Instance.shopPanel.bluePrintPurpleButton.CheckIsFree()) {
                isHaveFree = true;
            }
        }

        return isHaveFree;
    }
}
