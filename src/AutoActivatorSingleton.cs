using UnityEngine;

/// <summary>
/// Gives the live component of type T, finding it in the scene or creating a GameObject that
/// holds one when there is none.
/// </summary>
public static class AutoActivatorSingleton<T> where T : MonoBehaviour
{
	private static T instance;

	public static T Instance {
		get {
			// A destroyed cached instance compares equal to null, so it is looked up again.
			if (instance == null) {
				instance = Object.FindObjectOfType<T>();
			}
			if (instance == null) {
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
