/*
 * Plays the opening camera move. Start hides the game UI and MainRoot, shows the begin-movie panel
 * and enables the position tween. For the Engineer type it then spawns one movie-mode engineer per
 * goal point in front of the first tank. FinishMovie shows a black panel, and half a second later
 * Over restores the UI, pauses time and destroys this camera object.
 */
using System;
using UnityEngine;

public class GameBeginCamera : SingletonMonoBehaviour<GameBeginCamera> {
    public enum BeginType {
        Engineer,
    }

    public BeginType beginType;

    public GameObject engineerClone;

    TweenPosition tweenPosition;

    void Start() {
        tweenPosition = GetComponent<TweenPosition>();

        StartMovie();
        StartTypeEvent();
    }
    void Update() {

    }

    public void StartTypeEvent() {
        if (beginType == BeginType.Engineer) {
            int goalCount = PlayerEngineerPoint.GetGoalPointCount();

            for (int i = 0; i < goalCount; i++) {
                GameObject obj = Instantiate(engineerClone);
                // Each engineer appears in the tank's local space, 3 to 5 units ahead and up to 1
                // unit to either side. It faces the tank at its own height, and isMovie makes it
                // run to the tank and disappear.
                obj.transform.position = TankController.All[0].transform.TransformPoint(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(3f, 5f));
                obj.transform.LookAt(new Vector3(TankController.All[0].transform.position.x, obj.transform.position.y, TankController.All[0].transform.position.z));
                EngineerController engineer = obj.GetComponent<EngineerController>();
                engineer.isMovie = true;
            }
        }
    }

    public void StartMovie() {
        // Time must run here because Invoke and the tween use scaled time, and Over later sets
        // timeScale to 0.
        Time.timeScale = 1;
        GameCanvasManager.Instance.Hide();
        NewUIManager.Instance.moviePanel.ShowBeginMovie();
        MainRoot.Hide();
        tweenPosition.enabled = true;
    }

    public void FinishMovie() {
        NewUIManager.Instance.moviePanel.ShowBlack();
        Invoke("Over", 0.5f);
    }

    public void Over() {
        // The game is left paused when the intro ends.
        Time.timeScale = 0;
        GameCanvasManager.Instance.Show();
        MainRoot.Show();
        NewUIManager.Instance.moviePanel.HideMovie();

        Destroy(gameObject);
    }
}
