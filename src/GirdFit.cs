using UnityEngine;

public class GirdFit : MonoBehaviour
{

	UIGrid grid;

	public float sizeScale = 0.8f;

	// Use this for initialization
	void Start ()
	{
		grid = GetComponent<UIGrid> ();

		if (grid) {
			// Splits 80% of the panel width evenly across the children; with 4 children and a
			// width of 1000, each cell is 200 wide.
			grid.cellWidth = sizeScale * SingletonMonoBehaviour<NewUIManager>.Instance.panel.width / grid.GetChildList ().Count;
		}

		// Reposition applies the new cell width now rather than waiting for the next update.
		grid.repositionNow = true;
		grid.Reposition ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
