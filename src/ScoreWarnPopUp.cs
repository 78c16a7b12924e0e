/*
 * Shows a popup with the firepower score a chosen level needs, plus play, upgrade and cancel
 * buttons, each of which closes it.
 */
using UnityEngine;

public class ScoreWarnPopUp : MonoBehaviour {

    public static int selectLevel = 1;

    public UILabel needLabel;

    public static int needScore;

    /// <summary>
    /// Level and score go into statics after the child is added; this works because Start reads
    /// needScore later, but a second popup would overwrite the values of the first.
    /// </summary>
    public static void Create(int _selectLevel, int score) {
        GameObject prefab = Resources.Load("Prefabs/UI/ScoreWarnPopUp") as GameObject;
        NGUITools.AddChild(SingletonMonoBehaviour<NewUIManager>.Instance.uiRoot.gameObject, prefab);
        selectLevel = _selectLevel;
        needScore = score;
    }

    // Use this for initialization
    void Start() {
        needLabel.text = Localization.Get("需要火力:") + needScore;

        SingletonMonoBehaviour<NewUIManager>.Instance.teachPanel.CheckScoreWarningPanel();
    }

    // Update is called once per frame
    void Update() {

    }

    public void CancleButton() {
        SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.Select);
        Destroy(gameObject);
    }

    public void PlayButton() {
        LevelManager.StartLevel(selectLevel);
        // Every action ends through CancleButton, so each one plays the select sound and destroys
        // the popup.
        CancleButton();
    }

    public void UpGradeButton() {
        SingletonMonoBehaviour<NewUIManager>.Instance.tankShowPanel.TankUpGradeButton();
        CancleButton();
    }
}
