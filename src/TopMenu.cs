/*
 * Drives the top bar of the menu. Every frame, Update refreshes the energy labels and the
 * free-shop marker, and shows the energy button and level bar only in LevelMode. The level label
 * and bar are set only in Start, so SetLevelBar must be called again after the player gains
 * experience. The buttons open the shop panels or the energy popup and play the select sound when
 * sound is allowed.
 */
using UnityEngine;

public class TopMenu : MonoBehaviour
{
		public UILabel playerLevelLabel;
		public UIProgressBar levelBar;
		public UILabel maxEnergyLabel;
		public UILabel energyLabel;
		public UISprite shopFreeMark;
		public UIButton backButton;
		public UIButton energyButton;
		private void Start ()
		{
				SetLevelBar ();
		}

		private void Update ()
		{
				energyLabel.text = string.Empty + EnergyManager.Energy;
				maxEnergyLabel.text = "/" + EnergyManager.energyMax;
				shopFreeMark.gameObject.SetActive (SingletonMonoBehaviour<NewUIManager>.Instance.shopPanel.CheckHaveFree ());

				if (GameManager.gameMode == GameManager.GameMode.LevelMode) {
						energyButton.gameObject.SetActive (true);
						levelBar.gameObject.SetActive (true);
				} else {
						energyButton.gameObject.SetActive (false);
						levelBar.gameObject.SetActive (false);
				}
		}

		public void SetLevelBar ()
		{
				int level = PlayerManager.GetPlayerLevel ();
				int maxEX = PlayerManager.GetCurrentLevelNeedMax ();
				int ex = PlayerManager.GetCurrentLevelEX ();
				// Float division gives the bar's fill, for example 30 / 120 = 0.25. If maxEX is 0,
				// the result is Infinity or NaN rather than an exception.
				float value = (float)ex / maxEX;
				// The level number is appended after the localized prefix.
				playerLevelLabel.text = Localization.Get ("等级:") + level;
				levelBar.value = value;
		}
		public void ShopButton ()
		{
				SingletonMonoBehaviour<NewUIManager>.Instance.shopPanel.ShowPanel (NewShopPanel.ShopType.Money);
				if (SoundManager.CanPlay()) {
						SoundManager.Play (SingletonMonoBehaviour<SoundManager>.Instance.Select);
				}
		}

		public void DiamondButton ()
		{
				SingletonMonoBehaviour<NewUIManager>.Instance.shopPanel.ShowPanel (NewShopPanel.ShopType.Diamond);
				if (SoundManager.CanPlay()) {
						SoundManager.Play (SingletonMonoBehaviour<SoundManager>.Instance.Select);
				}
		}

		public void EnergyButton ()
		{
				EnergyPopUp.Create ();
				if (SoundManager.CanPlay()) {
						SoundManager.Play (SingletonMonoBehaviour<SoundManager>.Instance.Select);
				}
		}
}
