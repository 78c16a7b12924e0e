using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A component whose live instances are kept in All, from Awake until destroyed: a hidden
/// (inactive) one keeps its place.
/// </summary>
public class ListedMonoBehaviour<T> : MonoBehaviour where T : ListedMonoBehaviour<T>
{
	public static List<T> All = new List<T> ();

	protected virtual void Awake ()
	{
		All.Add ((T)this);
	}

	protected virtual void OnDestroy ()
	{
		All.Remove ((T)this);
	}
}
