using UnityEngine;

public class HintMenuManager : MonoBehaviour 
{
	#region inspector members
	
	public Animator					_animator = null;
	
	public GameObject				_lateSolorSwitchHint;
	
	public GameObject				_speedUpPickupsHint;
	
	#endregion
	
	#region methods
	
	// Use this for initialization
	private void Awake () 
	{
	}
	
	// Use this for initialization
	private void Start () 
	{
		if (HintMenuSetup.Instance.Hint == HintsManager.HintsEnum.SpeedUpPickups)
		{
			_speedUpPickupsHint.SetActive(true);
		} 
		else if (HintMenuSetup.Instance.Hint == HintsManager.HintsEnum.LateColorSwitch)
		{
			_lateSolorSwitchHint.SetActive(true);
		}
		_animator.Update(0.01f);
	}
	
	// Update is called once per frame
	private void Update () 
	{
		//this is here because of the new gamepad support (escape button on the gamepad is not cancel button)
		//if in moment when a gamepad (any gamepad) is plugged in, we also want to check for the gamepad button on keyboard too
		//so we check if the device is hid class or we just look for number of the gamepads which are actually plugged in IOS device

		if (Input.GetButtonDown("Cancel") && Input.GetJoystickNames().Length == 0 || 
		    InControl.InputManager.ActiveDevice.Action2.WasPressed || Input.GetKeyDown(KeyCode.Escape))
		{
			OkButtonPressed();
		}
	}
	
	#endregion
	
	#region event handlers
	
	public void OkButtonPressed () 
	{
		if (GameScenesManager.IsInTransition)
		{
			return;
		}

		_animator.SetTrigger("FadeOut");
		GameScenesManager.LoadSceneAfterDelay(HintMenuSetup.Instance.NextSceneName, 0.4f);
	}
	
	#endregion
}
