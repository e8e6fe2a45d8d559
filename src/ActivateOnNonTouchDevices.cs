/*
 * Activates the assigned object once, in Awake, if the shared control scheme is Controller.
 */
using UnityEngine;

public class ActivateOnNonTouchDevices : MonoBehaviour {

	[SerializeField]
	private GameObject _gameObject;

    private void Awake()
    {
		if (InputModuleSelector.scheme == InputModuleSelector.ControlScheme.Controller)
		{
			_gameObject.SetActive(true);
		}
    }
}
