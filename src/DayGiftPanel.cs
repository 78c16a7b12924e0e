/*
 * Seven-day login gift panel whose progress lives in PlayerPrefs: finishDay counts claimed days
 * and lastDay holds the day-of-year of the last claim. CheckDay runs on Start: it shows either the
 * claim button or the already-claimed button, and marks each claimed day. GetButton records today,
 * gives the next day's gift, advances finishDay and runs CheckDay again.
 */
using UnityEngine;

public class DayGiftPanel : MonoBehaviour
{

	public GameObject getButton;
	public GameObject readyButton;

	public DayUnit[] dayUnitList = new DayUnit[7];

	public static void Create ()
	{
		GameObject obj = Instantiate (Resources.Load ("Prefabs/UI/DayGiftPanel")) as GameObject;
		obj.transform.parent = SingletonMonoBehaviour<NewUIManager>.Instance.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
	}

	static public int finishDay {
		get {
			return PlayerPrefs.GetInt ("DayGiftFinishDay", 0);
		}
		set {
			PlayerPrefs.SetInt ("DayGiftFinishDay", value);
		}
	}
	
	static public int lastDay {
		get {
			// The default of -1 never equals a day-of-year, so a fresh install counts as a new
			// day.
			return PlayerPrefs.GetInt ("DayGiftLastDay", -1);
		}
		set {
			PlayerPrefs.SetInt ("DayGiftLastDay", value);
		}
	}

	// Use this for initialization
	void Start ()
	{
		CheckDay ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	bool IsNewDay ()
	{
		// Only the day-of-year is compared, so the year plays no part.
		if (lastDay == System.DateTime.Now.DayOfYear) {
			return false;
		}
		
		return true;
	}

	void CheckDay ()
	{
		getButton.gameObject.SetActive (false);
		readyButton.gameObject.SetActive (false);

		if (IsNewDay ()) {
			getButton.gameObject.SetActive (true);
			// A full seven-day cycle resets to day one only when a new day is detected.
			if (finishDay >= 7) {
				finishDay = 0;
			}
		} else {
			readyButton.gameObject.SetActive (true);
		}
		
		// The clamp keeps the marking loop inside dayUnitList's seven entries.
		if (finishDay > 7) {
			finishDay = 7;
		}
		
		for (int i = 0; i < finishDay; i++) {
			dayUnitList [i].ShowFinish ();
		}
		
	}

	public void GetButton ()
	{
		// Today is stored before CheckDay runs, so the refresh shows the already-claimed button.
		lastDay = System.DateTime.Now.DayOfYear;

		// For example, with finishDay 2 the third unit, dayUnitList[2], gives its gift and
		// finishDay becomes 3.
		if (finishDay < 7) {
			dayUnitList [finishDay].GetGift ();
			finishDay++;
		}
		
		CheckDay ();
	}

	public void CloseButton ()
	{
		Destroy (gameObject);
	}
}
