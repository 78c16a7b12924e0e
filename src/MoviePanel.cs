/*
 * Screen overlay for match start and end. StartShow plays the alpha tween, hides the up sprite and
 * shows it again after 0.5 seconds, and shows the fail container only on a loss. HideMovie resets
 * the tween so the next play starts from the beginning, then deactivates the panel.
 */
using UnityEngine;

public class MoviePanel : MonoBehaviour {
	public UISprite up;
	public TweenAlpha tweenAlpha;
	public GameObject failContainer;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void StartShow(bool isWin = false){
		up.gameObject.SetActive(false);
		tweenAlpha.enabled = true;
		tweenAlpha.Play();
		
		// Invoke finds ShowMovie by its name string, so renaming that method breaks this call
		// without a compile error.
		Invoke("ShowMovie",0.5f);

		if (isWin) {
			failContainer.gameObject.SetActive(false);
		}else{
			failContainer.gameObject.SetActive(true);
		}
	}
	
	void ShowMovie(){
		up.gameObject.SetActive(true);
	}

	public void ShowBeginMovie(){
		gameObject.SetActive(true);
		up.gameObject.SetActive(true);
		failContainer.gameObject.SetActive(false);
	}

	public void ShowBlack ()
	{
		tweenAlpha.enabled = true;
		tweenAlpha.Play ();
	}
	
	public void HideMovie(){
		// The reset comes before disabling, so the next Play starts from the tween's first frame.
		tweenAlpha.ResetToBeginning();
		tweenAlpha.enabled = false;
		
		gameObject.SetActive(false);
	}
}
