/*
 * Reports whether this object's renderer became visible (true) or invisible (false), so listeners
 * can enable their work only while it is seen.
 */
using System;
using UnityEngine;

public class EnableOnVisible : MonoBehaviour
{
    public event Action<bool> VisibilityChangedEvent;

    private void OnBecameVisible()
    {
        if (VisibilityChangedEvent != null)
        {
            VisibilityChangedEvent(true);
        }
    }

    private void OnBecameInvisible()
    {
        if (VisibilityChangedEvent != null)
        {
            VisibilityChangedEvent(false);
        }
    }
}
