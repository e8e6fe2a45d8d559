/*
 * Activates the assigned object once, in Awake, if the shared control scheme is not Controller.
 */
using UnityEngine;

public class ActivateOnTouchDevices : MonoBehaviour {

	[SerializeField]
	private GameObject _gameObject;

    private void Awake()
    {
		if (InputModuleSelector.scheme != InputModuleSelector.ControlScheme.Controller)
		{
			_gameObject.SetActive(true);
		}
    }
}
