/*
 * Shows the device's unique identifier in a UI Text and rewrites it every frame.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class AppInfo : MonoBehaviour
{
	public Text text;

	private void Start()
	{
	}

	private void Update()
	{
		this.text.text = SystemInfo.deviceUniqueIdentifier;
	}
}
