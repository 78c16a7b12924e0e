using UnityEngine;

/// <summary>
/// A component of which one lives at a time: Instance is the live one, set in Awake, and null
/// once it is destroyed.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
	public static T Instance;

	protected virtual void Awake ()
	{
		Instance = (T)this;
	}

	protected virtual void OnDestroy ()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
