/*
 * Marks a spot an engineer works at and times that work. While its engineer is working and not yet
 * finished, Update adds frame time, fills a round progress bar, and at fixTotalTime tells the
 * engineer to finish. At that point it also lowers the gameplay engineer-point count and notifies
 * the building. FinishEvent hides the bar and explodes Destroy-type buildings.
 */
using System;
using UnityEngine;

public class EngineerTarPoint : MonoBehaviour {
    public Transform barTransform;
    public EngineerBuilding building;

    [HideInInspector]
    public EngineerController engineer;

    [HideInInspector]
    public bool haveCreate;

    public float fixTotalTime = 30;

    EngineerBar engineerBar;

    float fixTime;
	
	void Start () {
        engineerBar = EngineerBar.Create(EngineerBar.Type.Round);
        engineerBar.gameObject.SetActive(false);
        // Buildings of the Destroy type get a red progress bar.
        if (building && building.type == EngineerBuilding.Type.Destroy) {
            engineerBar.bar.color = Color.red;
        }
    }
    void Update() {
        if (engineer && engineer.isWorking && !engineer.isWorkingFinish) {
            fixTime += Time.deltaTime;
            // Clamped so the fill stops at exactly 1; with the default 30, the bar reads 0.5 after
            // 15 seconds of work. FinishWorking sets isWorkingFinish, so this block runs once.
            if (fixTime >= fixTotalTime) {
                fixTime = fixTotalTime;
                engineer.FinishWorking();
                GameCanvasManager.Instance.gamePlay.DecreaseEngineerPointCount();
                if (building) {
                    building.FinishShield(transform.position);
                }
            }
            engineerBar.gameObject.SetActive(true);
            engineerBar.bar.fillAmount = fixTime / fixTotalTime;

        }
        if (engineerBar && barTransform) {
            engineerBar.transform.position = HealthBar.WorldToUI(barTransform.position);
        }
    }

    public void FinishEvent() {
        engineerBar.gameObject.SetActive(false);
        if (building && building.type == EngineerBuilding.Type.Destroy) {
            building.Explode();
        }
    }
}
