// Stand-in for SA_Singleton of Stan's Android Native plug-in: instance and Instance give the live
// script T, else make a GameObject named after T with it, kept across scenes. It caches nothing:
// the live object is looked up each time.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	public static T instance { get { return Instance; } }

	public static T Instance {
		get {
			T live = FindObjectOfType<T>();
			if (live == null) {
				GameObject go = new GameObject(typeof(T).Name);
				live = go.AddComponent<T>();
				DontDestroyOnLoad(go);
			}
			return live;
		}
	}
}
