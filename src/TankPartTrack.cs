using UnityEngine;

/// <summary>
/// Marker component that gives the track part position, slot 3.
/// </summary>
public class TankPartTrack : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
