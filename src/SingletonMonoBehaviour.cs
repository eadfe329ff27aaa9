using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(T)) as T;
			}
			return instance;
		}
	}
}
