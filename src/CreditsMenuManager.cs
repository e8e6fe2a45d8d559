using UnityEngine;

public class CreditsMenuManager : MonoBehaviour 
{
	
	#region inspector members

	[SerializeField]
	private Animator					_animator = null;
	
	#endregion
	
	#region methods
	
	// Use this for initialization
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () 
	{
		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
	}
	
	// Update is called once per frame
	void Update () 
	{
		//this is here because of the new gamepad support (escape button on the gamepad is not cancel button)
		//if in moment when a gamepad (any gamepad) is plugged in, we also want to check for the gamepad button on keyboard too
		//so we check if the device is hid class or we just look for number of the gamepads which are actually plugged in IOS device
		
		if (Input.GetButtonDown("Cancel") && Input.GetJoystickNames().Length == 0 || 
		    InControl.InputManager.ActiveDevice.Action2.WasPressed || Input.GetKeyDown(KeyCode.Escape))
		{
			BackButtonPressed();
		}
	}
	
	#endregion
	
	#region event handlers

	public void BackButtonPressed () 
	{
		if (GameScenesManager.IsInTransition)
		{
			return;
		}

		_animator.SetTrigger("MoveDown");
		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
		GameScenesManager.TransitionToScene(GameScenesManager.kSettingsSceneName, 0.4f);
	}

	#endregion
	
}
