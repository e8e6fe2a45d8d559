/*
 * On enable, focuses this object in the EventSystem when any joystick is connected.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectOnEnable : MonoBehaviour {

    private void OnEnable()
    {
		if (Input.GetJoystickNames().Length > 0)
		{
			EventSystem.current.SetSelectedGameObject(this.gameObject);
		}
    }
}
