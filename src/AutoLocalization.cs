/*
 * Localizes a UI Text by using the text the label starts with as its lookup key. Every instance is
 * tracked in a shared list, so ReflashAll can update all of them together, for example after a
 * language change.
 */
using System;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class AutoLocalization : ListedMonoBehaviour<AutoLocalization>
{
	[HideInInspector]
	private Text text;

	[HideInInspector]
	public string key;

	private void Start()
	{
		this.text = base.GetComponent<Text>();
		if (this.text == null)
		{
			UnityEngine.Object.Destroy(this);
			return;
		}
		// The authored label text becomes the key, so Start must run before anything changes the
		// text.
		this.key = this.text.text;
		this.Reflash();
		// Invoke looks the method up by name, so renaming Reflash would silently stop this second
		// refresh.
		base.Invoke("Reflash", 0.01f);
	}

	private void Update()
	{
	}

	public void Reflash()
	{
		// ResetKey or ReflashAll can call this before Start has cached the Text component.
		if (this.text == null)
		{
			this.text = base.GetComponent<Text>();
		}
		this.text.text = Localization.Get(this.key);
	}

	public static void ReflashAll()
	{
		for (int i = 0; i < ListedMonoBehaviour<AutoLocalization>.All.Count; i++)
		{
			AutoLocalization autoLocalization = ListedMonoBehaviour<AutoLocalization>.All[i];
			autoLocalization.Reflash();
		}
	}

	/// <summary>
	/// Does nothing when the given Text has no AutoLocalization.
	/// </summary>
	public static void ResetKey(Text text, string newKey)
	{
		AutoLocalization autoLocalization = text.GetComponent<AutoLocalization>();
		if (autoLocalization == null)
		{
			return;
		}
		if (autoLocalization.text == null)
		{
			autoLocalization.text = text;
		}
		autoLocalization.key = newKey;
		autoLocalization.Reflash();
	}
}
