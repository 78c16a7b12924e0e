using UnityEngine;

public class WebButton : MonoBehaviour {

		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
				// Once the market review status is 1, the button hides itself for good, since
				// Update stops running on an inactive object.
				if (SingletonMonoBehaviour<AdManager>.Instance 
						&& SingletonMonoBehaviour<AdManager>.Instance.m_hlInterface!=null
						&& SingletonMonoBehaviour<AdManager>.Instance.m_hlInterface.market_reviwed_status==1) {
			
						gameObject.SetActive(false);
				}
		}
	
		public void URLButton()
		{
				Application.OpenURL ("http://promo.example/tanks");
		}
}
