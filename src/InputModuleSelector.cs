/*
 * Chooses which UI input module runs. Each frame, controller activity sets the shared static
 * scheme to Controller; otherwise any touch sets it to Touch, and with no input it stays as it
 * was. Exactly one of the two modules is then enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using InControl;

public class InputModuleSelector : MonoBehaviour {
	public enum ControlScheme
	{
		Touch,
		Controller
	}

	/// <summary>
	/// Static, so it survives scene loads, and Awake reapplies it. Defaults to Touch.
	/// </summary>
	public static ControlScheme scheme;

	[SerializeField]
	private StandaloneInputModule _standaloneInputModule;

	[SerializeField]
	private AppleTVInputModule _appleTVInputModule;

	private void Awake()
	{
		SetControlScheme();		
	}

	private void Update()
	{
		if (InputManager.ActiveDevice.AnyButtonIsPressed || InputManager.ActiveDevice.DPad.IsPressed || InputManager.ActiveDevice.LeftStick.HasChanged || InputManager.ActiveDevice.RightStick.HasChanged)
		{
			scheme = ControlScheme.Controller;
		}
		else if (Input.touches.Length > 0)
		{
			scheme = ControlScheme.Touch;
		}

		SetControlScheme();
	}

	private void SetControlScheme()
	{
		if (scheme == ControlScheme.Controller)
		{
			_appleTVInputModule.enabled = true;
			_standaloneInputModule.enabled = false;
		}
		else
		{
		 	_standaloneInputModule.enabled = true;
			_appleTVInputModule.enabled = false;
		}
	}
}
