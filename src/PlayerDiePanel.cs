/*
 * Death screen with a revive countdown. Show restarts a 5-second timer and plays the show
 * animation. When the timer runs out while the panel is fully opaque, Gameplay.PlayerRelive is
 * called.
 */
using System;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class PlayerDiePanel : MonoBehaviour
{
	public Text timeText;

	public Text killText;

	public Button relifeButton;

	public CanvasGroup panel;

	[HideInInspector]
	public string killName;

	private CanvasGroup canvas;

	/// <summary>
	/// Starts at 5, so the countdown also runs from creation, before Show is called.
	/// </summary>
	private float reTime = 5f;

	private void Start()
	{
		this.canvas = base.GetComponent<CanvasGroup>();
	}

	private void Update()
	{
		if (this.reTime > 0f)
		{
			this.reTime -= Time.deltaTime;
			// Rounds up for display: 4.3 seconds left shows 5, and 0.2 seconds left shows 1.
			this.timeText.text = string.Empty + (int)(this.reTime + 1f);
			this.timeText.gameObject.SetActive(true);
			this.relifeButton.gameObject.SetActive(false);
		}
		else if (this.canvas.alpha == 1f)
		{
			UnityEngine.Object.FindObjectOfType<Gameplay>().PlayerRelive();
		}
		// Rebuilt every frame, so a later change to killName appears without another call.
		this.killText.text = string.Format(Localization.Get("你被 <color=#ff0000>{0}</color> 消灭了！"), this.killName);
	}

	public void Show()
	{
		this.reTime = 5f;
		base.GetComponent<Animation>().Play("show_panel");
		this.panel.blocksRaycasts = true;
	}

	public void Hide()
	{
		base.GetComponent<Animation>().Play("hide_panel");
		this.panel.blocksRaycasts = false;
	}
}
