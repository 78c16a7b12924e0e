/*
 * Create loads the popup prefab from Resources, attaches it under the UI root and sets its message
 * text. CancleButton plays the select sound and destroys the popup.
 */
using UnityEngine;

public class WarningPopUp : MonoBehaviour {

		public UILabel textLabel;

		public static void Create(string text)
		{
				GameObject prefab = (GameObject)Resources.Load("Prefabs/UI/WarningPopUp");
				GameObject go = NGUITools.AddChild(SingletonMonoBehaviour<NewUIManager>.Instance.uiRoot.gameObject, prefab);
				WarningPopUp popUp = go.GetComponent<WarningPopUp>();
				// The text is set right after AddChild, before the popup's own Start runs.
				popUp.textLabel.text = text;

		}

		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
		
		}

		public void CancleButton()
		{
				SoundManager.Play (SingletonMonoBehaviour<SoundManager>.Instance.Select);
				Destroy (this.gameObject);
		}
}
