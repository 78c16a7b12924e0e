/*
 * Shows LeanTween on a UI button. At start it launches several one-second tweens together, then
 * four more spaced by one-second delays. The value tweens run callbacks that move the button, log
 * a falling value, raise this object by one unit and fade the button's Image from red to green.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIExampleCS : MonoBehaviour
{

	public RectTransform button;

	// Use this for initialization
	void Start ()
	{
		Debug.Log ("For better examples unzip the 4.6_Examples folder!");
		if (button == null) {
			Debug.LogError ("Button not assigned! Create a new button via Hierarchy->Create->UI->Button. Then assign it to the button variable");
			return;
		}

		// Value tweens only report values, so each callback writes the result itself.
		LeanTween.value (button.gameObject, button.anchoredPosition, new Vector2 (200, 100), 1f).setOnUpdate ((Vector2 val) => {
			button.anchoredPosition = val;
		});

		LeanTween.value (this.gameObject, 1f, 0.5f, 1f).setOnUpdate ((float volume) => {
			Debug.Log ("volume:" + volume);
		});

		LeanTween.value (this.gameObject, this.gameObject.transform.position, this.gameObject.transform.position + new Vector3 (0, 1, 0), 1f).setOnUpdate ((Vector3 val) => {
			this.gameObject.transform.position = val;
		});

		LeanTween.value (this.gameObject, Color.red, Color.green, 1f).setOnUpdate ((Color val) => {
			Image relativeButton = (Image)button.gameObject.GetComponent (typeof(Image));
			relativeButton.color = val;
		});

		// Delays of 1, 2, 3 and 4 seconds run these one after another, each lasting one second.
		LeanTween.move (button, new Vector3 (200, -100, 0), 1.0f).setDelay (1.0f);
		LeanTween.rotateAround (button, Vector3.forward, 90.0f, 1.0f).setDelay (2.0f);
		LeanTween.scale (button, button.localScale * 2.0f, 1.0f).setDelay (3.0f);
		LeanTween.rotateAround (button, Vector3.forward, -90.0f, 1.0f).setDelay (4.0f).setEase (LeanTweenType.easeOutBounce);
	}
}
