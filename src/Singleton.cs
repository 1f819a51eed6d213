/*
 * Gives a component type one shared instance. Instance returns the cached one, otherwise finds one
 * in the scene, otherwise creates a new GameObject with it; Awake in play mode overwrites the
 * cache with the waking object.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Component {
    protected static T _instance;
    public static T Instance{
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<T> ();
                if (_instance == null) {
                    GameObject g = new GameObject ();
                    _instance = g.AddComponent<T> ();
                }
            }
            return _instance;
        }
    }

    protected virtual void Awake() {
        if (!Application.isPlaying)
        {
            return;
        }
        _instance = this as T;
    }
}
