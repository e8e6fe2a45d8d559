/*
 * Runs the main menu. On wake it asks for Google Play authentication and starts a polling
 * coroutine; on start it opens a NoodleNews session and, when not on Android TV, tries to show a
 * creative after two seconds. Navigation buttons fire the "Outro" trigger, play a transition sound
 * and change scene after 0.4 seconds. Update quits on back or cancel input and keeps the
 * EventSystem selection matched to the control scheme: controller input always has a selected
 * object, other schemes none.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Prime31;

public class MainMenuManager : MonoBehaviour
{
	private const string kOutroTriggerID = "Outro";
	
	[SerializeField] private Animator _animator;
	
	[SerializeField] private Button _gameCenterButton;
	[SerializeField] private Button _everyplayButton;
	/// <summary>
	/// Guards the session setup in Start; as an instance field it starts false for each new menu
	/// object.
	/// </summary>
	private bool androidInitialized = false;

	void Awake()
	{
		PersistentSingleton<GooglePlayManager>.Instance.EnsureAuthentication();
		this._gameCenterButton.interactable = true;
		
		// Started by name, so it can only be stopped by that same string name.
		StartCoroutine("CheckGPGSLogin");
	}

	void Start()
	{	
		if(!androidInitialized)
		{
			this._gameCenterButton.interactable = true;

			NoodleNewsClient.StartSession("google");

			if (!IsAndroidTV.isTV())
			{
				StartCoroutine(this.ShowNoodleNewsCreative());
			}

			androidInitialized = true;
		}


		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
		
		// Without a controller, clearing the first selected object keeps the EventSystem from
		// highlighting a button by itself.
		if(InputModuleSelector.scheme != InputModuleSelector.ControlScheme.Controller)
			EventSystem.current.firstSelectedGameObject = null;

	}

	/// <summary>
	/// Reads the Android API level through JNI and passes a dialog theme id to the Prime31 plugin:
	/// API 21 or higher gets 16974545, anything lower keeps 4.
	/// </summary>
	public void SetPrimeStyle()
	{
		int sdk = 0;
		// The using block disposes the Java class reference as soon as SDK_INT has been read.
		using (AndroidJavaClass buildVersionClass = new AndroidJavaClass ("android.os.Build$VERSION"))
		{
			sdk = buildVersionClass.GetStatic<int> ("SDK_INT");
		}
		
		int prime31AndroidTheme = 4;
		
		if(sdk >= 21) 
		{
			prime31AndroidTheme = 16974545;
		}
		Prime31.EtceteraAndroid.setAlertDialogTheme (prime31AndroidTheme);
	}
	
	IEnumerator ShowNoodleNewsCreative()
	{
		
		yield return new WaitForSeconds(2.0f);
		
		// A push campaign takes priority; the general creative is tried only when no push campaign
		// was shown.
		bool didShowPush = NoodleNewsClient.ShowPushCampaign();
		if (!didShowPush)
		{
			Debug.Log("[NoodleNews] trying to show creative... (has=" + NoodleNewsClient.HasPendingCreative() + ")");
			NoodleNewsClient.ShowCreative();
		}
	}

	void OnDestroy()
	{
		// Unsubscribes only when the singleton is available; removing a handler that was never
		// added is harmless for a C# event.
		if (PersistentSingleton<NorbeDor.GameCenterManager>.IsSingletonAvailable) {
			PersistentSingleton<NorbeDor.GameCenterManager>.Instance.LocalPlayerDidAuthenticateEvent -= HandleLocalPlayerDidAuthenticate;
			PersistentSingleton<NorbeDor.GameCenterManager>.Instance.LocalPlayerDidUnauthenticateEvent -= HandleLocalPlayerDidUnauthenticate;
		}
	}
	
	private void HandleLocalPlayerDidAuthenticate()
	{
		this._gameCenterButton.interactable = true;
	}
	
	private void HandleLocalPlayerDidUnauthenticate()
	{
		this._gameCenterButton.interactable = false;
	}
	
	// Button presses

	private void GoToWorldSelectionMenu()
	{
		_animator.SetTrigger(kOutroTriggerID);
		
		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
		
		GameScenesManager.TransitionToScene("WorldSelection", 0.4f);
	}
	
	private void GoToLevelSelectionMenu()
	{
		_animator.SetTrigger(kOutroTriggerID);
		
		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
		
		// Sets up the level selection scene before the transition starts, with the MoveUp intro
		// and both numeric arguments 0.
		LevelSelectionSetup.Setup(LevelSelectionSetup.IntroAnimationType.MoveUp, 0, 0, false);
		
		GameScenesManager.TransitionToScene("LevelSelection", 0.4f);
	}
	
	public void StartButtonPressed()
	{
		GoToWorldSelectionMenu();
	}
	
	public void SettingsButtonPressed()
	{
		_animator.SetTrigger(kOutroTriggerID);

		PersistentSingleton<MenuSoundManager>.Instance.PlayMenuMoveTransition();
		
		GameScenesManager.TransitionToScene(GameScenesManager.kSettingsSceneName, 0.4f);
	}
	
	public void GameCenterButtonPressed()
	{
		// Not signed in: stores USE_GOOGLE_PLAY as 1 in PlayerPrefs and starts authentication;
		// signed in: opens the achievements screen.
		if(!Prime31.PlayGameServices.isSignedIn())
		{
			PlayerPrefs.SetInt("USE_GOOGLE_PLAY",1);
			Prime31.PlayGameServices.authenticate();
		}
		else
		{
			Prime31.PlayGameServices.showAchievements();
		}
	}
	
	public void EveryplayButtonPressed()
	{
	}

	void Update()
	{
		// && binds tighter than ||, so Cancel counts only when no joystick names are reported,
		// while the InControl Action2 button or Escape quit in any case.
		if(Input.GetButtonDown("Cancel") && Input.GetJoystickNames().Length == 0 ||
		   InControl.InputManager.ActiveDevice.Action2.WasPressed || Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}

		if(EventSystem.current != null)
		{
			// A controller with nothing selected selects the game center button; any other scheme
			// with a selection clears it.
			if(InputModuleSelector.scheme == InputModuleSelector.ControlScheme.Controller && EventSystem.current.currentSelectedGameObject == null)
				EventSystem.current.SetSelectedGameObject(_gameCenterButton.gameObject);
			else if(InputModuleSelector.scheme != InputModuleSelector.ControlScheme.Controller && EventSystem.current.currentSelectedGameObject != null)
				EventSystem.current.SetSelectedGameObject(null);
		}
	}
	
	public void ActivateGamecenterButton()
	{

		_gameCenterButton.interactable = true;
	}

	/// <summary>
	/// Loops once per second until the menu object is destroyed or deactivated, each pass reading
	/// the first level of the first world for the current player.
	/// </summary>
	private IEnumerator CheckGPGSLogin()
	{
		while(true)
		{
			yield return new WaitForSeconds(1.0f);
			PlayerDynamicData playerData = PersistentSingleton<GameDataManager>.Instance.GameDynamicData.CurrentPlayerData;
			if(playerData.WorldData(0).LevelData(0).IsFinished)
			{
			}
		}
	}
}
