/*
 * Spawns a ground marker prefab facing up at a given point, spins its two child rings in opposite
 * directions at 60 degrees per second, and destroys the object after the given delay.
 */
using UnityEngine;

public class GrenadeGround : MonoBehaviour {

	public Transform round1;
	public Transform round2;

	public static void Create(Vector3 position, float destroyTime)
	{
		GameObject obj = Instantiate(Resources.Load("effects/GrenadeGround/GrenadeGround")) as GameObject;
		obj.transform.forward = Vector3.up;
		obj.transform.position = position;
		GrenadeGround ground = obj.GetComponent<GrenadeGround>();
        ground.Init(destroyTime);
	}

    public void Init(float destroyTime)
    {
        this.Invoke("ToDestroy", destroyTime);
    }
	
	// Update is called once per frame
	void Update () {
	    round1.Rotate(0, 0, Time.deltaTime * 60);
	    round2.Rotate(0, 0, -Time.deltaTime * 60);
	}

    void ToDestroy()
    {
        Destroy(gameObject);
    }
}
