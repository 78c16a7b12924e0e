using UnityEngine;

/// <summary>
/// Marker component. FindPartPosition finds it to locate the armor part, slot 1.
/// </summary>
public class TankPartArmor : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
