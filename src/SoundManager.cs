/*
 * Keeps the game's AudioSources on one live instance, and static helpers play them. The sound pref
 * is read again on each call, so switching it takes effect at once.
 */
using UnityEngine;

/// <summary>
/// The game's sounds. Each plays only while the "sound_enabled" pref is 1 (a missing key counts
/// as 1).
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	public AudioSource Select, Click, Get, BuyTank, GetPart, UpPart, OpenBox, LevelUp, PlayerLevelUp, HumanSave, HelicopterFinish;

	public AudioSource HitTank, TankHitTank, HitHuman, CrushHuman;

	public static bool CanPlay ()
	{
		return PlayerPrefs.GetInt ("sound_enabled", 1) == 1;
	}

	public static void Play (AudioSource source)
	{
		if (CanPlay ()) {
			source.Play ();
		}
	}

	public static void PlayHitTankSound ()
	{
		// With no SoundManager alive the hit sound is skipped, so Instance is never dereferenced
		// while null.
		if (Instance) {
			Play (Instance.HitTank);
		}
	}

	public static void PlayTankHitTankSound ()
	{
		if (Instance) {
			Play (Instance.TankHitTank);
		}
	}

	public static void PlayHitHuman ()
	{
		if (Instance) {
			Play (Instance.HitHuman);
		}
	}

	public static void PlayCrushHuman ()
	{
		if (Instance) {
			Play (Instance.CrushHuman);
		}
	}
}
