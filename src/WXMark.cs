/*
 * Shows the sprite when IsUseWX is true and puts tranObject back at its starting local position.
 * Otherwise it hides the sprite and moves tranObject to x = 0, keeping y and z. Both are checked
 * again every frame.
 */
using UnityEngine;

public class WXMark : MonoBehaviour {

		UISprite sprite;
		public Transform tranObject;
		private Vector3 oldPosition;

		// Use this for initialization
		void Start () {
				sprite = GetComponent<UISprite> ();
				if (tranObject) {
						// Captured once, so every frame restores the same starting position.
						oldPosition = tranObject.transform.localPosition;
				}
		}
	
		// Update is called once per frame
		void Update () {
				if(AppStorePayManager.IsUseWX())
				{
						sprite.alpha = 1;
						if (tranObject) {
								tranObject.localPosition = oldPosition;
						}
				}
				else
				{			
						sprite.alpha = 0;
						if(tranObject)
						{
								tranObject.localPosition = new Vector3(0,oldPosition.y,oldPosition.z);
						}
				}
		}
}
