/*
 * Marks one spot where an item can sit and spawns that item as its child when asked.
 */
using UnityEngine;

public class EXPoint : ListedMonoBehaviour<EXPoint>
{
	public GameObject exPrefab;
	public GameObject healthPrefab;
	public GameObject crownPrefab;

	public GameObject exTools;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void CreateTools(EXTools.EXType type = EXTools.EXType.Rom)
	{
		// Rom is resolved here: 0 to 17 out of 0 to 99 makes Health (18%), the rest make EX.
		if (type == EXTools.EXType.Rom)
		{
			if (Random.Range(0,100) < 18)
			{
				type = EXTools.EXType.Health;
			}
			else
			{
				type = EXTools.EXType.EX;
			}
		}

		// A point that already holds an item ignores further calls, which is how EXManager tells
		// empty points apart.
		if (exTools == null)
		{
			if (type == EXTools.EXType.EX)
			{
				exTools = Instantiate(exPrefab);
			}
			if (type == EXTools.EXType.Health)
			{
				exTools = Instantiate(healthPrefab);
			}
			if (type == EXTools.EXType.Crown)
			{
				exTools = Instantiate(crownPrefab);
			}
			exTools.transform.parent = transform;
			exTools.transform.localPosition = Vector3.zero;
		}
	}
}
