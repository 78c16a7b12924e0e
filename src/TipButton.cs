/*
 * A ranking-mode tab: ToSelect shows its selected look, sets the buttons in hideButton to
 * unselected, and refreshes the ranking panel for this button's game mode.
 */
using UnityEngine;

public class TipButton : MonoBehaviour {

    public GameObject select;
    public GameObject unSelect;

    public GameManager.GameMode mode;

    public TipButton[] hideButton = new TipButton[2];

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    public void ToSelect() {
        select.gameObject.SetActive(true);
        unSelect.gameObject.SetActive(false);

        // Each slot in hideButton is called without a check, so every slot must be assigned.
        for (int i = 0; i < hideButton.Length; i ++ ) {
            hideButton[i].ToUnSelect();
        }

        SingletonMonoBehaviour<NewUIManager>.Instance.rankingPanel.ReflashUI(mode);
    }

    public void ToUnSelect() {
        select.gameObject.SetActive(false);
        unSelect.gameObject.SetActive(true);
    }
}
