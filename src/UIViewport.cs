/*
 * Each late update, fits this camera's viewport to the screen rectangle between two world points
 * seen by a source camera (main camera by default) and scales its orthographic size with that
 * height.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof (Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	private Camera mCam;
	
	void Start ()
	{
		mCam = GetComponent<Camera>();
		
		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 p = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bR = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			var vp = new Rect(
				p.x/Screen.width, 
				bR.y/Screen.height,
				(bR.x - p.x)/Screen.width, 
				(p.y - bR.y)/Screen.height);
			
			// For example, fullSize 1 and a viewport half the screen tall give size 0.5.
			float s = fullSize * vp.height;
		
			if (vp != mCam.rect) mCam.rect = vp;
	        if (mCam.orthographicSize != s) mCam.orthographicSize = s;
		}
	}
}
