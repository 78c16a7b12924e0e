/*
 * Advances every child particle system by real elapsed time each frame, so its playback speed does
 * not depend on Time.timeScale.
 */
using UnityEngine;

public class ParticleTimeScale : MonoBehaviour {

	double lastTime;
	ParticleSystem[] particleList;


	void Awake()
	{
		particleList = GetComponentsInChildren<ParticleSystem>();
	}

	// Use this for initialization
	void Start () {
		lastTime = Time.realtimeSinceStartup;
	}

	
	// Update is called once per frame
	void Update () {
		// Elapsed is unscaled real time since the previous frame (or since Start on the first
		// frame).
		float elapsed = Time.realtimeSinceStartup - (float)lastTime;
		for(int i=0; i<particleList.Length; i++)
		{
			// withChildren true and restart false, so each call continues the simulation from its
			// current state.
			particleList[i].Simulate(elapsed,true,false);
		}
		lastTime = Time.realtimeSinceStartup;
	}
}
