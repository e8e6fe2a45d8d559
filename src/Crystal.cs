/*
 * A crystal pickup: registers with CrystalManager in Start; the first trigger entry by any collider
 * raises its pickup event and removes it.
 */
using System;
using UnityEngine;

public class Crystal : MonoBehaviour
{
    public event Action CrystalWasPickedUpEvent;

    private bool _pickedUp;

    private void Start()
    {
        Singleton<CrystalManager>.Instance.RegisterCrystal(this);
    }

    private void OnTriggerEnter2D()
    {
        // Destroy takes effect at the end of the frame, so a second entry before then must not count.
        if (!_pickedUp)
        {
            _pickedUp = true;

            if (CrystalWasPickedUpEvent != null)
            {
                CrystalWasPickedUpEvent();
            }

            Destroy(gameObject);
        }
    }
}
