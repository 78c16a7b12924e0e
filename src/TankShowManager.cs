/*
 * Showroom for tanks. ChangeTank replaces the shown tank with a prefab instance and disables its
 * control and shooting. It then records the world positions of its part markers in partPosition.
 * EnterUpGrade and ChangePart pass the selected part's angles and position to CameraPart.
 */
using UnityEngine;

//管理战车展示平台的战车
public class TankShowManager : SingletonMonoBehaviour<TankShowManager>
{
	public GameObject currentTank;
	
	/// <summary>
	/// Indexed by tank ID; ChangeTank reads tankList[tankID].
	/// </summary>
	public GameObject[] tankList = new GameObject[8];
	
	
	/// <summary>
	/// The order is 0 head, 1 armor, 2 gun and 3 track, as filled by FindPartPosition.
	/// </summary>
	public Vector3[] partPosition = new Vector3[4];
	public Vector3[] partRotate = new Vector3[4];

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public GameObject ChangeTank( int tankID )
	{
		if ( currentTank != null )
		{
			// Destroy is deferred, but currentTank is reassigned straight after, so only the new
			// tank is used.
			Destroy( currentTank );
		}
		Vector3 v3Pos = Vector3.zero;
		currentTank = Instantiate( tankList[tankID] , transform.position + v3Pos , transform.rotation ) as GameObject;
		currentTank.transform.parent = this.transform;
		// The scale is reset after parenting, so the model shows at its own scale under this
		// transform.
		currentTank.transform.localScale = Vector3.one;
		TankController control = currentTank.GetComponent<TankController>();
		if ( control )
		{
			control.enabled = false;
		}


		// Every AutoShooterAI and GatlingGun in the model is disabled so the displayed tank stays
		// idle.
		AutoShooterAI[] ais = currentTank.GetComponentsInChildren<AutoShooterAI>();
		for (int i = 0; i < ais.Length; i++)
		{
			ais[i].enabled = false;
		}
		GatlingGun[] guns = currentTank.GetComponentsInChildren<GatlingGun>();
		for (int i = 0; i < guns.Length; i++)
		{
			guns[i].enabled = false;
		}
		FindPartPosition( currentTank );
		return currentTank;
	}
	
	public void FindPartPosition( GameObject tank )
	{
		TankPartHead headCtr = tank.GetComponentInChildren<TankPartHead>();
		// A missing part leaves the previous tank's position in that slot.
		if ( headCtr )
		{
			partPosition[0] = headCtr.transform.position;
		}
		
		TankPartArmor armorCtr = tank.GetComponentInChildren<TankPartArmor>();
		if ( armorCtr )
		{
			partPosition[1] = armorCtr.transform.position;
		}
		
		TankPartGun gunCtr = tank.GetComponentInChildren<TankPartGun>();
		if ( gunCtr )
		{
			partPosition[2] = gunCtr.transform.position;
		}
		
		TankPartTrack trackCtr = tank.GetComponentInChildren<TankPartTrack>();
		if ( trackCtr )
		{
			partPosition[3] = trackCtr.transform.position;
		}
	}
	
	public void EnterUpGrade()
	{
		int partID = NewUIManager.Instance.tankUpGradePanel.selectPartID;
		// Only the x and y of partRotate are passed; z is not read.
		CameraPart.Instance.EnterPartController( partRotate[partID].x , partRotate[partID].y , partPosition[partID] );
	}
	
	public void ExitUpGrade()
	{
		CameraPart.Instance.OutPartController();
	}
	
	public void ChangePart( int partID )
	{
		CameraPart.Instance.ChangePart( partRotate[partID].x , partRotate[partID].y , partPosition[partID] );
	}
}
