/*
 * Creates a GameObject with a T on first read of Instance, then reuses it.
 */
using UnityEngine;

public class MonoBehaviourSingleton <T> : MonoBehaviour where T : MonoBehaviour {

	private static T mInstance;

	public static T Instance {
		get {
			if (mInstance == null)
				mInstance = new GameObject (typeof (T).Name).AddComponent<T> ();
			return mInstance;
		}
	}
}
