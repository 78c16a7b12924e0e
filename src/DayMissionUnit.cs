/*
 * One daily mission row for slot dayMissionID. On Start it reads the slot's type and target from
 * DayMissionManager, formats the description, and shows exactly one of three states: not finished,
 * claimable, or claimed. Claiming gives 200 money, sets the slot's claim flag and redraws the row.
 */
using UnityEngine;

public class DayMissionUnit : MonoBehaviour
{
	public int dayMissionID;

	public UILabel missionLabel;

	public GameObject unFinishButton;
	public GameObject getButton;
	public GameObject finishMark;

	public TweenScale finishTween;

	private DayMissionManager.MissionType missionType;
	private int needCount;

	// Use this for initialization
	void Start ()
	{
		ReflashUI ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void ReflashUI ()
	{
		needCount = DayMissionManager.GetTodayMissionNeedCount (dayMissionID);
		missionType = DayMissionManager.GetTodayMissionType (dayMissionID);
		
		missionLabel.text = string.Format (DayMissionManager.GetMissionDescribe (missionType), needCount);

		unFinishButton.SetActive (false);
		getButton.SetActive (false);
		finishMark.SetActive (false);

		bool isFinish = DayMissionManager.CheckTodayMissionIsFinish (dayMissionID);
		bool isGet = DayMissionManager.GetTodayMissionIsGet (dayMissionID);

		// Claimed shows the finished mark, finished but unclaimed shows the claim button, and
		// everything else shows the not-finished button.
		if (isFinish && isGet) {
			finishMark.SetActive (true);
		} else if (isFinish && !isGet) {
			getButton.SetActive (true);
		} else {
			unFinishButton.SetActive (true);
		}
	}

	public void SetMission (DayMissionManager.MissionType type, int count)
	{
		missionType = type;
		needCount = count;
	}

	public void GetButton ()
	{
		// The reward is fixed at 200 for every mission type. The refresh afterwards switches the
		// row to the finished mark.
		PlayerManager.AddMoney (200);
		DayMissionManager.SetTodayMissionIsGet (dayMissionID, 1);
		
		ReflashUI ();
		finishTween.enabled = true;
	}
}
