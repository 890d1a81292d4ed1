using UnityEngine;

/// <summary>
/// MonoBehaviour singleton: the first live instance to wake up registers itself. A destroyed
/// instance compares equal to null, so the next scene's copy takes its place.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance {
		get { return instance; }
	}

	protected virtual void Awake()
	{
		// Later copies leave the registered instance alone; they check Instance themselves.
		if (instance == null) {
			instance = this as T;
		}
	}
}
