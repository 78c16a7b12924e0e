/*
 * Scatters pickup points over the navigation mesh and keeps them stocked with items. Start lays a
 * 40 by 40 grid of candidate points, keeps those on the mesh and seeds some with random items,
 * plus up to 30 crowns in crown mode. Update then adds items whenever fewer than a tenth of the
 * points hold one. Points and items register in shared ListedMonoBehaviour lists, which the static
 * finders scan for the nearest health pack or crown.
 */
using UnityEngine;

public class EXManager : SingletonMonoBehaviour<EXManager>
{

	public GameObject pointPrefab;
	public GameObject crownPrefab;

	void Start ()
    {
		// Grid spacing is one unit, running along +x and -z from this object's position.
		for (int i = 0;i < 40;i ++)
		{
			for (int j = 0;j < 40;j ++)
			{
				CreatePoint(transform.position+new Vector3(i*1,0,-j*1));
			}
		}

		if (GameManager.gameMode == GameManager.GameMode.CrownMode)
		{
			for (int i = 0;i < 30;i ++)
			{
				AddBeginCrownPoint();
			}
		}
	}

	float crownTime;
	void Update ()
    {
		CheckPointAdding();
	}

	void CreatePoint(Vector3 position)
	{
		NavMeshHit hit;
		// Only grid spots within 0.1 units of the mesh become points; the rest are dropped.
		if (NavMesh.SamplePosition(position, out hit, 0.1f, NavMesh.AllAreas))
        {
			GameObject point = Instantiate(pointPrefab);
        	point.transform.position = hit.position;
			point.transform.parent = transform;
			EXPoint ep = point.GetComponent<EXPoint>();

			// Range(0,100) gives 0 to 99, so 0 to 10 is an 11 in 100 chance.
			if (Random.Range(0,100) <= 10)
			{
				ep.CreateTools(EXTools.EXType.Rom);
			}
        }
	}

	void CheckPointAdding()
	{
		// With 1,000 points the threshold is 100 items; at most one item is added per frame.
		if (ListedMonoBehaviour<EXTools>.All.Count < ListedMonoBehaviour<EXPoint>.All.Count*0.1f)
		{
			AddNewPoint();
		}
	}

	void CheckCrownAdding()
	{

	}

	public void CreateCrown(Vector3 position, int count)
	{
		for (int i = 0; i < count; i ++)
		{
			GameObject crown = Instantiate(crownPrefab);
        	crown.transform.position = position+new Vector3(Random.Range(-1f,1f),0,Random.Range(-1f,1f));
		}
	}

	void AddNewPoint()
	{
		for (int i = 0;i < 30;i ++)
		{
			// Tries 30 random points; if all are taken, nothing is added this frame.
			int id = Random.Range(0,ListedMonoBehaviour<EXPoint>.All.Count);
			if (ListedMonoBehaviour<EXPoint>.All[id].exTools == null)
			{
				ListedMonoBehaviour<EXPoint>.All[id].CreateTools(EXTools.EXType.Rom);
				break;
			}
		}
	}
	void AddBeginCrownPoint()
	{
		for (int i = 0;i < 300;i ++)
		{
			int id = Random.Range(0,ListedMonoBehaviour<EXPoint>.All.Count);
			if (ListedMonoBehaviour<EXPoint>.All[id].exTools == null)
			{
				ListedMonoBehaviour<EXPoint>.All[id].CreateTools(EXTools.EXType.Crown);
				break;
			}
		}
	}


	public static Transform FindNearestHealthPos(Vector3 pos)
    {
        Transform nearestPos = null;
        float nearestDis = 10000f;
       	for (int i = 0;i < ListedMonoBehaviour<EXTools>.All.Count;i ++)
       	{
       		if (ListedMonoBehaviour<EXTools>.All[i].exType == EXTools.EXType.Health &&
       			Vector3.Distance(pos,ListedMonoBehaviour<EXTools>.All[i].transform.position) < nearestDis)
       		{
       			nearestPos = ListedMonoBehaviour<EXTools>.All[i].transform;
       			nearestDis = Vector3.Distance(pos,ListedMonoBehaviour<EXTools>.All[i].transform.position);
       		}
       	}
		return nearestPos;
    }

    public static Transform FindCrownPos(Vector3 pos)
    {
        Transform nearestPos = null;
        // Crowns farther than 35 units are ignored, so null means none nearby.
        float nearestDis = 35f;
       	for (int i = 0;i < ListedMonoBehaviour<EXTools>.All.Count;i ++)
       	{
       		if (ListedMonoBehaviour<EXTools>.All[i].exType == EXTools.EXType.Crown &&
       			Vector3.Distance(pos,ListedMonoBehaviour<EXTools>.All[i].transform.position) < nearestDis)
       		{
       			nearestPos = ListedMonoBehaviour<EXTools>.All[i].transform;
       			nearestDis = Vector3.Distance(pos,ListedMonoBehaviour<EXTools>.All[i].transform.position);
       		}
       	}
		return nearestPos;
    }
}
