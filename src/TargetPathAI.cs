/*
 * Moves an enemy along a fixed list of waypoints with its NavMeshAgent. It advances to the next
 * waypoint when within 0.1 units on the XZ plane. After the last waypoint it calls
 * SetGameOver(false, 0.1f) once and stops checking. Start does not set a destination;
 * FindNextPoint is public and is only called here after a waypoint is reached.
 */
using UnityEngine;

public class TargetPathAI : MonoBehaviour {

	public Transform[] pathList = new Transform[3];
	EnemyAI enemyAI;
	NavMeshAgent nav;
	Vector3[] posList;
	Rigidbody rigidBody;
	int currentPosID = 0;
	bool isOver;
	
	// Use this for initialization
	void Start () {
		rigidBody = GetComponent<Rigidbody>();
		enemyAI = GetComponent<EnemyAI>();
		nav = enemyAI.nav;

		// Waypoint positions are copied once at Start, so moving the transforms later has no
		// effect.
		if(pathList.Length > 0)
		{
			posList = new Vector3[pathList.Length];
			for(int i=0; i<pathList.Length; i++)
			{
				posList[i] = pathList[i].position;
			}
		}

		SphereCollider[] colliders = gameObject.GetComponentsInChildren<SphereCollider>();
		for(int i=0; i<colliders.Length; i++)
		{
			// Destroys the whole GameObject of each child SphereCollider, not just the component.
			Destroy(colliders[i].gameObject);
		}
	}

	// Update is called once per frame
	void Update () {
		if(isOver)
		{
			return;
		}

		// Heights are zeroed, so only horizontal distance decides arrival.
		if(Vector3.Distance(new Vector3(transform.position.x,0,transform.position.z),
		                    new Vector3(posList[currentPosID].x,0,posList[currentPosID].z)) < 0.1f)
		{
			currentPosID++;

			if(currentPosID >= posList.Length)
			{
				currentPosID = 0;
				// isOver stops Update, so the game-over call is made only once.
				isOver = true;
				GameCanvasManager.Instance.gamePlay.SetGameOver(false,0.1f);
				return ;
			}

			FindNextPoint();
		}
	}

	public void FindNextPoint()
	{
		nav.enabled = true;
		nav.SetDestination(posList[currentPosID]);
	}
}
