/*
 * Relays the engine's visibility callbacks of this object's renderer as events.
 */
using System;
using UnityEngine;

public class VisibilityChecker : MonoBehaviour
{
    public event Action OnBecameVisibleEvent;
    public event Action OnBecameInvisibleEvent;

    private void OnBecameVisible()
    {
        if (OnBecameVisibleEvent != null)
        {
            OnBecameVisibleEvent();
        }
    }

    private void OnBecameInvisible()
    {
        if (OnBecameInvisibleEvent != null)
        {
            OnBecameInvisibleEvent();
        }
    }
}
