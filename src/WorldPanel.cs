/*
 * Manages the lock on one world tile. Lock spawns a lock object from a prefab as a child of the
 * image and stores it. Unlock then hands off to that stored lock, and only once.
 */
using UnityEngine;
using System;

public class WorldPanel : MonoBehaviour {

    [SerializeField]
    GameObject _worldLockPrefab;

    [SerializeField]
    Transform _imageTransform;

    WorldLock _worldLock;

    bool _isLocked;

    public bool IsLocked {
        get { return _isLocked; }
    }

    void Awake() {
    }

    /// <summary>
    /// Must run before Unlock, because it sets both _worldLock and _isLocked.
    /// </summary>
    public void Lock() { 
        GameObject worldLockGo = GameObject.Instantiate(_worldLockPrefab, _imageTransform.position, Quaternion.identity);
        worldLockGo.transform.SetParent(_imageTransform);
        // The position and scale are reset after parenting, so the lock sits at the image's local
        // origin at unit scale.
        worldLockGo.transform.localPosition = Vector3.zero;
        worldLockGo.transform.localScale = Vector3.one;
        worldLockGo.SetActive(true);

        _worldLock = worldLockGo.GetComponent<WorldLock>();
        _isLocked = true;
    }

    public void Unlock(System.Action completion) {
        if (!_isLocked) {
            if (completion != null) completion();
            return;
        }
        _isLocked = false;
        // The lambda checks completion for null, so callers may pass null.
        _worldLock.Unlock(() => { if (completion != null) completion(); });
    }
}
