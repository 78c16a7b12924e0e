using UnityEngine;

/// <summary>
/// Confirmation dialog for quitting the app.
/// </summary>
public class PKQuitPanel : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void QuitButton()
	{
		// Does nothing in the editor or on platforms that ignore Quit.
		Application.Quit ();
	}

	public void CancleButton()
	{
		gameObject.SetActive (false);
	}
}
