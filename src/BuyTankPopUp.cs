using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks before a tank is bought: OKButton buys the tank of the button that opened it.
/// </summary>
public class BuyTankPopUp : MonoBehaviour
{
	public Text payText;

	private BuyTankButton button;

	public void Show (BuyTankButton button)
	{
		this.button = button;
		payText.text = button.payText.text;
		gameObject.SetActive (true);
	}

	public void OKButton ()
	{
		button.BuyTank ();
		BuyTankButton.ReFlashAll ();
		CloseButton ();
	}

	public void CloseButton ()
	{
		gameObject.SetActive (false);
	}
}
