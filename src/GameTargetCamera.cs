/*
 * A cut-scene camera that starts disabled. StartMovie waits 1 second and hides the UI. Half a
 * second later it enables the camera, its position tween and an optional event object, aims at
 * lookTarget every frame, and after overTime re-shows the UI and turns the camera off.
 * CheckOverMovie chooses which camera plays and tells the caller how long to wait.
 */
using UnityEngine;

public class GameTargetCamera : MonoBehaviour {
    public float overTime = 3;

    public Transform lookTarget;

    public GameObject eventObj;

    TweenPosition tweenPosition;
    Camera camera;

    bool isBegin;

    public static GameTargetCamera winCamera = null;

    void Start() {
        camera = GetComponent<Camera>();
        camera.enabled = false;
        tweenPosition = GetComponent<TweenPosition>();
    }

    void Update() {
        if (!isBegin) {
            return;
        }
        if (lookTarget) {
            transform.LookAt(lookTarget);
        }
    }

    public void StartMovie() {
        Invoke("StartWait", 1.0f);
    }

    public void StartWait() {
        Invoke("StartBegin", 0.5f);
        HideUI();
    }

    public void StartBegin() {
        isBegin = true;
        camera.enabled = true;
        HideUI();
        if (tweenPosition) {
            tweenPosition.enabled = true;
        }
        if (eventObj) {
            eventObj.SetActive(true);
        }
        Invoke("StopMovie", overTime);
    }

    public void StopMovie() {
        ShowUI();
        camera.enabled = false;
    }



    void ShowUI() {
        GameCanvasManager.Instance.Show();
        MainRoot.Show();
        NewUIManager.Instance.HideMoviePanel();
    }

    void HideUI() {
        GameCanvasManager.Instance.Hide();
        MainRoot.Hide();
        // The movie panel variant depends on whether a win camera has been set.
        if (winCamera) {
            NewUIManager.Instance.ShowMoviePanel(true);
        }
        else {
            NewUIManager.Instance.ShowMoviePanel(false);
        }
    }

    /// <summary>
    /// Priority is the static winCamera, then the first camera under an enemy, then one under a
    /// dead engineer. The returned wait is overTime plus the 1.5 seconds of Invoke delays, so
    /// overTime 3 gives 4.5; it returns 0 when no camera is found.
    /// </summary>
    public static float CheckOverMovie() {
        if (winCamera) {
            winCamera.StartMovie();
            return winCamera.overTime + 1.5f;
        }
        for (int i = 0; i < EnemyAI.All.Count; i++) {
            EnemyAI enemy = EnemyAI.All[i];
            GameTargetCamera lostcamera = enemy.GetComponentInChildren<GameTargetCamera>();
            if (lostcamera) {
                lostcamera.StartMovie();
                return lostcamera.overTime + 1.5f;
            }
        }
        for (int i = 0; i < EngineerController.All.Count; i++) {
            EngineerController engineer = EngineerController.All[i];
            if (!engineer.isLive) {
                GameTargetCamera engineercamera = engineer.GetComponentInChildren<GameTargetCamera>();
                if (engineercamera) {
                    engineercamera.StartMovie();
                    return engineercamera.overTime + 1.5f;
                }
            }
        }
        return 0;
    }
}
