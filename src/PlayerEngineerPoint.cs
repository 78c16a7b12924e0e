/*
 * Runs an engineer escort objective. While the player stays in the trigger for needTime seconds,
 * engineers are spawned one per frame for the unfilled targets, and the listed caves are started.
 * When every target holds a live engineer reporting allFinish, a helicopter arrives, the engineers
 * fly out in turn and the win check runs. Then the helicopter leaves and this object is destroyed.
 * Each timed step is chained with Invoke, and the static helpers scan All across every point.
 */
using UnityEngine;

public class PlayerEngineerPoint : ListedMonoBehaviour<PlayerEngineerPoint> {

	public EnemyCaveController[] caveList = new EnemyCaveController[1];
	public EngineerTarPoint[] targetList = new EngineerTarPoint[1];
	public GameObject engineerClone;
	float needTime = 5f;
	float keepTime;
	bool finishEngineer;
	public float engineerLifes = 100f;
	public TweenPosition helicopterTween;
	public TweenRotation helicopterRotateTween;
	public GameTargetCamera targetCamera;
	public GameObject wind;
	HostageBar hostageBar;
	EnemyPoint showPoint;
	bool playerIn;
	bool allFinish;
	[HideInInspector]
	public bool saveEngineerFinish;


	/// <summary>
	/// Counts the non-null target slots over all points.
	/// </summary>
	public static int GetGoalPointCount()
	{
		int count = 0;
		for(int i=0; i<All.Count; i++)
		{
			PlayerEngineerPoint _point = All[i];
			for(int a=0; a<_point.targetList.Length; a++)
			{
				if(_point.targetList[a])
				{
					count++;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// True only when every point has saveEngineerFinish set; also true when All is empty.
	/// </summary>
	public static bool IsLevelEngineerFinish()
	{
		for(int i=0; i<All.Count; i++)
		{
			PlayerEngineerPoint _point = All[i];
			if(!_point.saveEngineerFinish)
			{
				return false;
			}
		}
		return true;
	}
	

	void Start()
	{
		helicopterTween.gameObject.SetActive(false);
		showPoint = EnemyPoint.Create(transform, EnemyPoint.TargetType.EngineerPoint);
		hostageBar = HostageBar.Create();
		hostageBar.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(playerIn)
		{
			keepTime += Time.deltaTime;
			// The threshold stays met while the player remains inside, so CreateEngineer runs each
			// frame, adding at most one engineer per call until every slot has haveCreate set.
			if(keepTime >= needTime)
			{
				CreateEngineer();
				finishEngineer = true;

				for(int i=0; i<caveList.Length; i++)
				{
					if(caveList[i])
					{
						caveList[i].isBegining = true;
					}
				}
			}
		}
		else
		{
			// Leaving the trigger drops all progress; partial time is not kept.
			keepTime = 0;
		}

		if(hostageBar)
		{
			hostageBar.transform.position = HealthBar.WorldToUI(transform.position + new Vector3(0,0f,0f));
			if(playerIn)
			{
				// Fill is elapsed over needed time, e.g. 2.5 s of 5 gives 0.5.
				float progress = keepTime / needTime;
				if(progress >= 1f) progress = 1f;
				hostageBar.bar.fillAmount = progress;

				if(!finishEngineer)
				{
					hostageBar.gameObject.SetActive(true);
				}
				else
				{
					hostageBar.gameObject.SetActive(false);
				}
			}
			else
			{
				hostageBar.gameObject.SetActive(false);
			}
		}

		if(!allFinish)
		{
			// An empty slot, a dead engineer or an unfinished one keeps this false; allFinish
			// makes HelicopterCome fire once.
			bool allEngineersDone = true;
			for(int i=0; i<targetList.Length; i++)
			{
				if(targetList[i].engineer)
				{
					if(!targetList[i].engineer.allFinish || !targetList[i].engineer.isLive)
					{
						allEngineersDone = false;
					}
				}
				else
				{
					allEngineersDone = false;
				}
			}

			if(allEngineersDone)
			{
				allFinish = true;
				HelicopterCome();
			}
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		if(collider.CompareTag("Player"))
		{
			playerIn = true;
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if(collider.CompareTag("Player"))
		{
			playerIn = false;
		}
	}

	void CreateEngineer()
	{
		for(int i=0; i<targetList.Length; i++)
		{
			// haveCreate stays true after a slot is filled, so the slot is not filled again.
			if(targetList[i].engineer == null && !targetList[i].haveCreate)
			{
				GameObject clone = Instantiate(engineerClone);
				// Spawns at the first tank's position, turned toward the target on the horizontal
				// plane.
				clone.transform.position = TankController.All[0].transform.position;
				Vector3 lookPos = new Vector3(targetList[i].transform.position.x,clone.transform.position.y,targetList[i].transform.position.z);
				clone.transform.LookAt(lookPos);

				EngineerController _engineer = clone.GetComponent<EngineerController>();
				targetList[i].engineer = _engineer;
				_engineer.tarPoint = targetList[i];
				_engineer.maxLifes = engineerLifes;

				_engineer.nav.enabled = true;
				_engineer.StartRun();
				targetList[i].haveCreate = true;
				break;
			}
		}
	}

	void HelicopterCome()
	{
		helicopterTween.gameObject.SetActive(true);
		helicopterTween.enabled = true;
		wind.SetActive(true);
		Invoke("FlyHuman", 5f);
	}

	void FlyHuman()
	{
		for(int i=0; i<targetList.Length; i++)
		{
			if(targetList[i].engineer.isLive)
			{
				// Flights are staggered by 0.5 s per slot, and the win check runs at count*0.5+0.5
				// s, e.g. 3 slots give flights at 0, 0.5 and 1 s and the check at 2 s.
				targetList[i].engineer.HumanFlyDelay(0.5f * i);
			}
		}
		showPoint.gameObject.SetActive(false);
		Invoke("CheckGameWin", targetList.Length * 0.5f + 0.5f);
	}

	void CheckGameWin()
	{
		// Set before IsLevelEngineerFinish so this point counts itself as finished.
		saveEngineerFinish = true;
		if(IsLevelEngineerFinish() && targetCamera)
		{
			GameTargetCamera.winCamera = targetCamera;
		}

		bool isGameOver = GameCanvasManager.Instance.gamePlay.CheckGameOver();
		
		float _backTime = 0f;
		if(isGameOver)
		{
			// When the game is over, the helicopter waits 3.5 s before leaving; otherwise it
			// leaves at once.
			_backTime = 3.5f;
		}
		
		Invoke("HelicopterBack",_backTime);
	}

	void HelicopterBack()
	{
		// The start point moves 30 units along z, so the reverse play ends beyond where the
		// helicopter came from.
		helicopterTween.from = new Vector3(helicopterTween.from.x,helicopterTween.from.y,
		                                    helicopterTween.from.z + 30f);
		helicopterTween.PlayReverse();

		helicopterRotateTween.enabled = true;

		if(SoundManager.CanPlay())
		{
			SoundManager.Play(SoundManager.Instance.HelicopterFinish);
		}
		// Wind and markers are cleared 2 s into the departure, and the object is removed at 5.5 s.
		Invoke("HideWind", 2f);
		Invoke("FinishHelicopter", 5.5f);
	}

	void FinishHelicopter()
	{
		helicopterTween.gameObject.SetActive(false);

		for(int i=0; i<caveList.Length; i++)
		{
			if(caveList[i])
			{
				// The caves started in Update are stopped before this object is destroyed.
				caveList[i].isBegining = false;
			}
		}
		Destroy(gameObject);
	}

	void HideWind()
	{
		wind.SetActive(false);
		if(showPoint)
		{
			Destroy(showPoint);
		}

		for(int i=0; i<targetList.Length; i++)
		{
			targetList[i].FinishEvent();
		}

		if(hostageBar)
		{
			Destroy(hostageBar.gameObject);
		}
	}
}
