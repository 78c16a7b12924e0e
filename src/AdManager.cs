using System;
using UnityEngine;

/// <summary>
/// Stands in for the ad network, which is not here: callers raise the request flags, and a
/// requested ad is shown at once on the next Update and closes as watched.
/// </summary>
public class AdManager : SingletonMonoBehaviour<AdManager>
{
	public HLInterface m_hlInterface = new HLInterface ();

	public bool showBanner;

	public bool showInterstitial;

	public bool InterstitialSafe;

	public bool showEncouragedInterstitial;

	/// <summary>
	/// A rewarded video is always ready.
	/// </summary>
	public bool isEncouragedInterstitial = true;

	public event Action onInterstitialClosed;

	public event Action onInterstitialNotFinishClosed;

	/// <summary>
	/// Back in the app: ADController decides whether an interstitial shows.
	/// </summary>
	void OnApplicationPause (bool paused)
	{
		if (!paused) {
			ADController.BackApplicationFullScreen ();
		}
	}

	void Update ()
	{
		if (showInterstitial || showEncouragedInterstitial) {
			showInterstitial = showEncouragedInterstitial = false;
			if (onInterstitialClosed != null) {
				onInterstitialClosed ();
			}
		}
	}
}
