/*
 * Sizes a UIGrid's cells so its children split the screen width evenly, and resizes each child
 * widget to match. It then asks the grid to reposition and enables the anchor. ViewSize supplies
 * the screen size in UIRoot units, so the cells follow the UI's virtual resolution rather than raw
 * pixels.
 */
using UnityEngine;

public class AutoGrid : MonoBehaviour {
	public float cellHeight;
	public float screenWidthScale = 1.0f;
	public float screenHeightScale = 0.2f;
	
	public float unitScaleWidth = 1.0f;

	[ContextMenu("Execute")]
	void Start ()
	{
		UIGrid uiGrid = GetComponent<UIGrid>();
		UIAnchor uiAnchor = GetComponent<UIAnchor>();
		UIPanel uiPanel = uiAnchor.container.GetComponent<UIPanel>();
		Vector2 size = ViewSize(gameObject);
		var children = uiGrid.GetChildList();
		if (children != null && children.Count > 0)
		{
			// Worked example: a view width of 1280, screenWidthScale 1.0 and 4 children give a
			// cellWidth of floor(320) = 320.
			uiGrid.cellWidth = Mathf.Floor(size.x * screenWidthScale / children.Count);
			// A cellHeight of zero or less means the height is a fraction of the view height
			// instead. For example, 720 * 0.2 gives 144.
			uiGrid.cellHeight = cellHeight <= 0 ? size.y * screenHeightScale : cellHeight;
			int width = Mathf.CeilToInt(uiGrid.cellWidth);
			int height = Mathf.CeilToInt(uiGrid.cellHeight);
			for (int i = 0; i < children.Count; i++)
			{
				UIWidget widgt = children[i].GetComponent<UIWidget>();
				widgt.width = (int)(width * unitScaleWidth);
				widgt.height = height;
			}
		}
		uiGrid.repositionNow = true;
		uiAnchor.enabled = true;
	}

	
	public static Vector2 ViewSize(GameObject uiGo)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(uiGo);
		// Converts pixels to UIRoot units. An activeHeight of 640 on a 1280-pixel-high screen
		// gives a scale of 0.5. Without a UIRoot in the parents, raw pixels are used.
		float scale = root != null ? (float)root.activeHeight / Screen.height : 1.0f;
		return new Vector2(Mathf.CeilToInt(Screen.width * scale), Mathf.CeilToInt(Screen.height * scale));
	}
}
