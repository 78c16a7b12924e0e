/*
 * Shows a rating prompt only when AdManager's interface allows comments and the player has not
 * rated yet, taking its texts from that interface. OKButton opens the configured link, stores the
 * rated flag and closes the prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class PKRatePanel : MonoBehaviour {
	public Text connectText;
	public Text cancleText;
	public Text okText;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show()
	{
		if (AdManager.Instance == null) {
			return;
		}

		if (AdManager.Instance.m_hlInterface == null) {
			return;
		}

		if (AdManager.Instance.m_hlInterface.market_reviwed_status == 0 || AdManager.Instance.m_hlInterface.comment_ctrl_switch == 0) {
			return;
		}
		// GetInt returns 0 for a missing key, so a player who never pressed OK still sees the
		// prompt.
		if (PlayerPrefs.GetInt ("PKHaveRate") == 1) {
			return;
		}

		gameObject.SetActive (true);
		connectText.text = AdManager.Instance.m_hlInterface.comment_content;
		cancleText.text = AdManager.Instance.m_hlInterface.comment_btncancel;
		okText.text = AdManager.Instance.m_hlInterface.comment_btnok;
	}

	public void OKButton()
	{
		Application.OpenURL (AdManager.Instance.m_hlInterface.comment_download_link);
		PlayerPrefs.SetInt ("PKHaveRate", 1);
		CloseButton ();
	}

	public void CloseButton()
	{
		gameObject.SetActive (false);
	}
}
