/*
 * Name entry box that starts with the saved player name. It moves to y 250 while selected and back
 * to y -137 otherwise. On submit it saves a non-empty label, or falls back to the stored name.
 */
using UnityEngine;

public class PKNameInput : MonoBehaviour {

    public UIInput input;

	// Use this for initialization
	void Start () {
        input.defaultText = GameManager.GetPlayerName();
	}
	
	// Update is called once per frame
	void Update () {
        if (input.isSelected)
        {
            transform.localPosition = new Vector3(transform.localPosition.x,250f,transform.localPosition.z);
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x,-137f,transform.localPosition.z);
        }
	}

    /// <summary>
    /// An empty label counts as no change: the visible label and the default text both go back to
    /// the name already saved.
    /// </summary>
    public void OnSubmit()
    {
        if(! string.IsNullOrEmpty(input.label.text))
        {
            GameManager.SavePlayerName(input.label.text);
        }
        else
        {
            input.label.text = GameManager.GetPlayerName();
            input.defaultText = GameManager.GetPlayerName();
        }
    }
}
