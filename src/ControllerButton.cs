/*
 * A press flips the shared joystick-mode flag and adds 10000 of each currency, while Update
 * rewrites the label from that flag every frame.
 */
using UnityEngine;

public class ControllerButton : MonoBehaviour {

    public UILabel label;
    /// <summary>
    /// Static, so all instances share one mode value.
    /// </summary>
    public static bool isMove = false; 
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (!isMove)
        {
            label.text = "固定遥杆";
        }
        else {
            label.text = "移动遥杆";
        }
	}

    public void ChangeButton() {
        isMove = !isMove;
        PlayerManager.Money += 10000;
        PlayerManager.Diamond += 10000;
    }
}
