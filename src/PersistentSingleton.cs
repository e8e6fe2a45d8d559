/*
 * Base of the managers that live for the whole run: Instance is the one instance, made on first use
 * on a new GameObject that is kept across scene loads.
 */
using UnityEngine;

public class PersistentSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static bool IsSingletonAvailable
    {
        get { return _instance != null; }
    }

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // Made inactive so that Awake, which may ask for Instance, runs once it is set.
                GameObject go = new GameObject(typeof(T).Name);
                go.SetActive(false);
                _instance = go.AddComponent<T>();
                DontDestroyOnLoad(go);
                go.SetActive(true);
            }
            return _instance;
        }
    }

    public static void TouchInstance()
    {
        T instance = Instance;
    }

    public virtual void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }
}
