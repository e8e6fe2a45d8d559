/*
 * Base of the scene managers: Instance is the object of type T in the loaded scenes, found on first
 * use and again once the scene that held it is gone; null when no scene holds one.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }
}
