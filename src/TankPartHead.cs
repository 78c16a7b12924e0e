using UnityEngine;

/// <summary>
/// Marker component that gives the head part position, slot 0.
/// </summary>
public class TankPartHead : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
