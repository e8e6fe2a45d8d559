/*
 * Runs the settings menu. Start plays a transition sound and sets InControl to invert the Y axis.
 * Back input closes the reset dialog if it is open, otherwise returns to the main menu; the dialog
 * is shown through the animator's ShowResetDialogue bool, and confirming it wipes saved progress
 * and achievements. Update keeps a controller selection on resetDialogButton and clears the
 * selection for other schemes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SettingsMenuManager : MonoBehaviour
{
	[SerializeField] private Animator _animator;
	private bool _shouldStartFaceCamRecording;

	public Selectable resetDialogButton;
	public Selectable resetCancelButton;

	void Start()
	{
		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();

		InControl.InputManager.InvertYAxis = true;
	}

	void Update()
	{
		// && binds tighter than ||, so Cancel counts only when no joystick names are reported,
		// while Action2 or Escape act in any case.
		if(Input.GetButtonDown("Cancel") && Input.GetJoystickNames().Length == 0 ||
			InControl.InputManager.ActiveDevice.Action2.WasPressed || Input.GetKeyDown(KeyCode.Escape))
		{
			BackButtonPressed();
		}

		if(EventSystem.current != null)
		{
			if(InputModuleSelector.scheme == InputModuleSelector.ControlScheme.Controller && EventSystem.current.currentSelectedGameObject == null)
				EventSystem.current.SetSelectedGameObject(resetDialogButton.gameObject);
			else if(InputModuleSelector.scheme != InputModuleSelector.ControlScheme.Controller && EventSystem.current.currentSelectedGameObject != null)
				EventSystem.current.SetSelectedGameObject(null);
		}
	}

	public void BackButtonPressed()
	{
		// Back is ignored during a scene transition, so repeated presses cannot start a second
		// one.
		if(GameScenesManager.IsInTransition)
		{
			return;
		}

		// The animator bool also serves as the dialog's open state, so back cancels the dialog
		// without resetting.
		if (_animator.GetBool ("ShowResetDialogue"))
		{
			ResetDialogueButtonPressed(false);
		}
		else
		{
		
			_animator.SetTrigger("MoveDown");
			
			PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
			
			GameScenesManager.TransitionToScene("MainMenu", 0.4f);
		}
	}
	
	public void ResetProgressButtonPressed()
	{
		this._animator.SetBool("ShowResetDialogue", true);

		// Moves focus onto the dialog's cancel button; OnSelect(null) switches it to its selected
		// visual state at once.
		if(resetCancelButton != null)
		{
			EventSystem.current.SetSelectedGameObject(resetCancelButton.gameObject);
			resetCancelButton.OnSelect(null);
		}
	}
	
	public void ResetDialogueButtonPressed(bool reset)
	{
		if(reset)
		{
			PersistentSingleton<GameDataManager>.Instance.ResetProgress();
			
			AchievementsManager.ResetAchievements();
		}

		// Focus returns to the reset button whether or not progress was reset.
		if(resetDialogButton != null)
		{
			EventSystem.current.SetSelectedGameObject(resetDialogButton.gameObject);
			resetDialogButton.OnSelect(null);
		}

		this._animator.SetBool("ShowResetDialogue", false);
	}
	
	public void CreditsButtonPressed()
	{
		_animator.SetTrigger("MoveDown");
		
		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
		
		GameScenesManager.TransitionToScene("Credits", 0.4f);
	}
	
	public void MoreGamesButtonPressed()
	{
		NoodleNewsClient.ShowMoreGames();
	}
	
	public void HelpButtonPressed()
	{
		_animator.SetTrigger("MoveDown");

		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
		
		GameScenesManager.TransitionToScene(GameScenesManager.kHelpSceneName, 0.4f);
	}
}
