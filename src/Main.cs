/*
 * Spawns the persistent Main prefab, which survives scene loads. isHave becomes true only in the
 * instance's Start.
 */
using UnityEngine;

public class Main : MonoBehaviour {
	
	public static void Create()
	{
		if ( ! isHave )
		{
			Instantiate( Resources.Load("Prefabs/Main" ) );
		}
	}
	static public bool isHave = false;

	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start () {
		isHave = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
