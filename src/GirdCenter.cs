using UnityEngine;

public class GirdCenter : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		// Offsets the grid by one full panel width along x.
		transform.localPosition = new Vector3(SingletonMonoBehaviour<NewUIManager>.Instance.panel.width, 
		                                      transform.localPosition.y, 
		                                      transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
