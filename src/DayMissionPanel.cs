/*
 * Container for the three daily mission rows, which configure themselves. Create loads the prefab
 * under NewUIManager's transform at zero local position and unit scale, and CloseButton destroys
 * the panel.
 */
using UnityEngine;

public class DayMissionPanel : MonoBehaviour
{

	public DayMissionUnit[] dayMissionList = new DayMissionUnit[3];

	public static void Create ()
	{
		GameObject obj = Instantiate (Resources.Load ("Prefabs/UI/DayMissionPanel")) as GameObject;
		obj.transform.parent = SingletonMonoBehaviour<NewUIManager>.Instance.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
	}

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void CloseButton ()
	{
		Destroy (gameObject);
	}
}
