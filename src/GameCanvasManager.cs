using UnityEngine;

/// <summary>
/// The battle's canvas: holds the Gameplay and the two joysticks (left moves, right shoots).
/// Hide and Show switch the canvas around the movies.
/// </summary>
public class GameCanvasManager : SingletonMonoBehaviour<GameCanvasManager>
{
    public Gameplay gamePlay;
    public GameObject canvas;
    public Joystick moveJoystick;
    public Joystick attackJoystick;

    public void Hide()
    {
        canvas.SetActive(false);
    }

    public void Show()
    {
        canvas.SetActive(true);
    }

    public static TankController GetPlayer()
    {
        return TankController.All.Count > 0 ? TankController.All[0] : null;
    }
}
