/*
 * Spawns a burst of five ragdolls around a point. Create instantiates the prefab at that position,
 * and Start places clones at random offsets and rotations. Each clone is launched by its pelvis
 * rigidbody and destroyed after a random 5 to 8 seconds.
 */
using UnityEngine;

public class RagdollBomb : MonoBehaviour {

	public GameObject ragdollClone;

	public static void Create(Vector3 position)
	{
		GameObject bomb = Instantiate(Resources.Load("Prefabs/RagdollBomb")) as GameObject;
		bomb.transform.position = position;
	}

	// Use this for initialization
	void Start () {
		for(int i=0; i<5; i++)
		{
			GameObject clone = Instantiate(ragdollClone);
			clone.transform.position = transform.position + new Vector3(Random.Range(-1f,1f),0.8f,Random.Range(-1f,1f));
			clone.transform.eulerAngles = Random.insideUnitSphere * 360f;

			Rigidbody[] bodies = clone.GetComponentsInChildren<Rigidbody>();
			for(int a=0; a<bodies.Length; a++)
			{
				// Force goes only to a body with exactly this name; a rig without it is not
				// launched.
				if(bodies[a].name == "Bip001 Pelvis")
				{
					// The direction is the normalized offset (which includes the 0.8 height) plus
					// 2 up, times 2500; an offset of (1, 0.8, 0) gives roughly (1952, 6562, 0).
					bodies[a].AddForce(((clone.transform.position - transform.position).normalized
					                  + new Vector3(0,2,0)) * 2500);
				}
			}

			Destroy(clone,Random.Range(5f,8f));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
