using UnityEngine;

/// <summary>
/// The uGUI tank shop's popups.
/// </summary>
public class UIManager : SingletonMonoBehaviour<UIManager>
{
	public BuyTankPopUp buyTankPopUp;
}
