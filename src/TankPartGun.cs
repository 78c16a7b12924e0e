using UnityEngine;

/// <summary>
/// Marker component that gives the gun part position, slot 2.
/// </summary>
public class TankPartGun : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
