/*
 * Deactivates its own game object in Awake, on every device.
 */
using UnityEngine;

public class DeactivateOnTouchDevices : MonoBehaviour {

    private void Awake()
    {
		this.gameObject.SetActive(false);
    }
}
