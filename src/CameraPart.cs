using UnityEngine;

/// <summary>
/// The showroom camera. Entering a part turns it to the angles x, y and backs it off distance from
/// the part's world position; leaving takes it back where it started. It glides there in Update.
/// </summary>
public class CameraPart : SingletonMonoBehaviour<CameraPart>
{
	public float distance = 5f;

	public float speed = 5f;

	private Vector3 homePosition, targetPosition;

	private Quaternion homeRotation, targetRotation;

	protected override void Awake ()
	{
		base.Awake ();
		targetPosition = homePosition = transform.position;
		targetRotation = homeRotation = transform.rotation;
	}

	void Update ()
	{
		float t = Mathf.Clamp01 (speed * Time.deltaTime);
		transform.position = Vector3.Lerp (transform.position, targetPosition, t);
		transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, t);
	}

	public void EnterPartController (float x, float y, Vector3 position)
	{
		ChangePart (x, y, position);
	}

	public void OutPartController ()
	{
		targetPosition = homePosition;
		targetRotation = homeRotation;
	}

	public void ChangePart (float x, float y, Vector3 position)
	{
		targetRotation = Quaternion.Euler (x, y, 0f);
		targetPosition = position - targetRotation * Vector3.forward * distance;
	}
}
