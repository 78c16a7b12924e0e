/*
 * Create shows the web popup at most once per run, through the static haveShow. It never shows it
 * again once it has been closed, through the "haveWeb" PlayerPrefs key. It also skips it while the
 * ad interface reports a review status of 1.
 */
using UnityEngine;

public class WebPopUp : MonoBehaviour {
		/// <summary>
		/// Static, so it lasts until the app restarts and is shared by every instance.
		/// </summary>
		public static bool haveShow=false;

		public static void Create()
		{
				if (SingletonMonoBehaviour<AdManager>.Instance 
						&& SingletonMonoBehaviour<AdManager>.Instance.m_hlInterface!=null
						&& SingletonMonoBehaviour<AdManager>.Instance.m_hlInterface.market_reviwed_status==1) {

						return;
				}


				if(haveShow)
				{
						return;
				}
				if(PlayerPrefs.GetInt("haveWeb",0)==1)
				{
						return;
				}
				GameObject prefab = (GameObject)Resources.Load("Prefabs/UI/WebPopUp");
				NGUITools.AddChild(SingletonMonoBehaviour<NewUIManager>.Instance.uiRoot.gameObject, prefab);
				haveShow=true;
		}

		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
				
		}

		public void URLButton()
		{
				Application.OpenURL ("http://promo.example/tanks");
		}

		public void CloseButton()
		{
				// Saving at once keeps the dismissal even if the app quits right after.
				PlayerPrefs.SetInt ("haveWeb", 1);
				PlayerPrefs.Save ();
				Destroy (this.gameObject);
		}
}
