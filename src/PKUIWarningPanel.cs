/*
 * Warning pop-up: Show activates the panel with the given message, and CloseButton deactivates it.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class PKUIWarningPanel : MonoBehaviour
{
	public Text showText;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Show(string text)
	{
		base.gameObject.SetActive(true);
		this.showText.text = text;
	}

	public void CloseButton()
	{
		base.gameObject.SetActive(false);
	}
}
