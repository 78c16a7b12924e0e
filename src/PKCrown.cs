/*
 * A standalone crown pickup, spawned from a Resources prefab, that a live player or AI tank
 * collects by touching to raise its crown count.
 */
using UnityEngine;

public class PKCrown : ListedMonoBehaviour<PKCrown>
{
	private bool isOver;

	public static void Create(Vector3 position)
    {
		GameObject crown = Instantiate(Resources.Load("Prefabs/PKCrown")) as GameObject;
		crown.transform.position = position;
	}

	void Start () {
	
	}
	
	void Update () {
	
	}

	void GetPoint()
	{
		// The flag blocks a second collection before the deferred Destroy runs.
		isOver = true;
        Destroy(gameObject);
	}
    
	void OnTriggerEnter(Collider collider)
    {
		if (isOver)
		{
			return;
		}

        if (collider.gameObject.CompareTag("Player"))
        {
			TankController tc = collider.GetComponentInParent<TankController>();
            // A dead tank touching the crown leaves it in place.
            if (tc && tc.GetIsAlive())
			{
				SingletonMonoBehaviour<PlayerEXPane>.Instance.crownCount ++;
				GetPoint();
			}
		}
        if (collider.gameObject.CompareTag("Enemy"))
        {
            PKTankAI ai = collider.GetComponentInParent<PKTankAI>();
            if (ai && ai.isAlive)
			{
				ai.crownCount ++;
				GetPoint();
			}
		}
	}
}
