using UnityEngine;

/// <summary>
/// Marker component. It has no slot in partPosition.
/// </summary>
public class TankPartEngine : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
