/*
 * Fills and shows the in-level pause menu and forwards its Home, Restart and Continue buttons as
 * events. ShowMenu reads the level's objective state from GameDataManager, writes it into three
 * PauseObjective widgets, sets the animator's ShowMenu bool and moves the EventSystem selection,
 * saving the previous selection for HideMenu to restore. Button presses count only after half a
 * second of real time has passed since ShowMenu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class PauseMenuManager : MonoBehaviour
{
	[SerializeField] private Animator _animator;
	[SerializeField] private PauseObjective _objective0;
	[SerializeField] private PauseObjective _objective1;
	[SerializeField] private PauseObjective _objective2;
	[SerializeField] private GameObject _nonTouchContinueButton;
	
	private bool _showMenu;
	private GameObject _prevSelectedGameObject;
	private float _showMenuTime;

	public event Action HomeButtonPressedEvent;
	public event Action RestartButtonPressedEvent;
	public event Action ContinueButtonPressedEvent;

	/// <summary>
	/// realtimeSinceStartup keeps advancing when Time.timeScale is 0, so the delay still ends then.
	/// </summary>
	private bool CanInteractWithMenu { get { return _showMenu && Time.realtimeSinceStartup - _showMenuTime > 0.5f; } }

	void Awake()
	{
	}
	
	public void ShowMenu(int worldNum, int levelNum, int pickedCoinsCount, int totalCoins, int pickedCrystalsCount, int totalCrystals)
	{
		// Repeated calls while shown do nothing, keeping the first saved selection and the first
		// _showMenuTime.
		if(_showMenu)
		{
			return;
		}
		
		_showMenu = true;
		_showMenuTime = Time.realtimeSinceStartup;
		
		LevelDynamicData levelData = PersistentSingleton<GameDataManager>.Instance.LevelDynamicDataForCurrentPlayer(worldNum, levelNum);
		LevelStaticData levelStaticData = PersistentSingleton<GameDataManager>.Instance.LevelStaticData(worldNum, levelNum);
		
		bool confettiCompleted = levelData.Objective(LevelDynamicData.ObjectiveEnum.Coins);
		bool crystalsCompleted = levelData.Objective(LevelDynamicData.ObjectiveEnum.Crystals);
		
		this._objective0.Completed = confettiCompleted;
		// A completed objective keeps its old text; an open one gets a count such as 3 of 10,
		// formatted as "3<size=30> / 10</size>".
		if(!confettiCompleted)
		{
			_objective0.ObjectiveText = string.Format("{0}<size=30> / {1}</size>", pickedCoinsCount, totalCoins);
		}
		
		this._objective1.Completed = crystalsCompleted;
		if(!crystalsCompleted)
		{
			this._objective1.ObjectiveText = string.Format("{0}<size=30> / {1}</size>", pickedCrystalsCount, totalCrystals);
		}
		
		// The third objective shows its lock when the level data says the no-color-switch
		// objective cannot be completed.
		this._objective2.Locked = !levelData.CanCompleteNoColorSwitchObjective;
		this._objective2.Completed = levelData.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch);
		
		this._animator.SetBool("ShowMenu", true);
		
		if(levelStaticData.IsTutorial)
		{
			this._animator.SetTrigger("Tutorial");
		}
		
		_prevSelectedGameObject = EventSystem.current.currentSelectedGameObject;

		// The coroutine runs to its first yield at once, clearing the selection; on the next frame
		// it selects the EventSystem's firstSelectedGameObject, replacing the continue button
		// selected below.
		StartCoroutine(this.highlightBtn());

		// Advances the animator by 0.01 seconds now, so the ShowMenu transition starts this frame
		// instead of at the next animator update.
		_animator.Update(0.01f);

		EventSystem.current.SetSelectedGameObject(_nonTouchContinueButton);
	}
	
	public void HideMenu()
	{
		if(!_showMenu)
		{
			return;
		}

		EventSystem.current.SetSelectedGameObject(_prevSelectedGameObject);
		
		_showMenu = false;
		
		this._animator.SetBool("ShowMenu", false);
	}
	
	public void HomeButtonPressed()
	{
		// Raised only when the menu is shown, past the 0.5-second delay, and with at least one
		// subscriber.
		if(CanInteractWithMenu && this.HomeButtonPressedEvent != null)
		{
			this.HomeButtonPressedEvent();
		}
	}
	
	public void RestartButtonPressed()
	{
		if(CanInteractWithMenu && this.RestartButtonPressedEvent != null)
		{
			this.RestartButtonPressedEvent();
		}
	}
	
	public void ContinueButtonPressed()
	{
		if(CanInteractWithMenu && this.ContinueButtonPressedEvent != null)
		{
			this.ContinueButtonPressedEvent();
		}

	}

	private IEnumerator highlightBtn()
	{
		EventSystem.current.SetSelectedGameObject(null);
		
		yield return null;
		
		EventSystem.current.SetSelectedGameObject(EventSystem.current.firstSelectedGameObject);
	}
}
