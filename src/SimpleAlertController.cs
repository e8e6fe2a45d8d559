/*
 * Shows and hides a one-button alert through the animator's "Show" bool. _inTransition blocks
 * further show or hide calls until an animation reports back through ShowAlerAnimationFinished or
 * HideAlertAnimationFinished. Under controller input, showing selects the alert button and hiding
 * restores the earlier selection.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SimpleAlertController : MonoBehaviour
{
	[SerializeField] private Animator _animator;
	[SerializeField] private Button _button;
	private bool _inTransition;

	private GameObject _prevSelectedGameObject;

	void Start()
	{
		// Every click hides the alert, alongside any callbacks added through AddButtonAction.
		_button.onClick.AddListener(() => HideAlert());
	}

	public void ShowAlert()
	{
		if(_inTransition)
		{
			return;
		}
		_inTransition = true;

		gameObject.SetActive(true);
		this._animator.SetBool("Show", true);

		if(InputModuleSelector.scheme == InputModuleSelector.ControlScheme.Controller)
		{
			_prevSelectedGameObject = EventSystem.current.currentSelectedGameObject;
			EventSystem.current.SetSelectedGameObject(_button.gameObject);
		}
	}

	public void AddButtonAction(UnityAction callback)
	{
		_button.onClick.AddListener(callback);
	}

	public void HideAlert()
	{
		if(_inTransition)
		{
			return;
		}
		_inTransition = true;

		this._animator.SetBool("Show", false);

		if(InputModuleSelector.scheme == InputModuleSelector.ControlScheme.Controller)
			EventSystem.current.SetSelectedGameObject(_prevSelectedGameObject);
	}

	public void ShowAlerAnimationFinished()
	{
		_inTransition = false;
	}

	public void HideAlertAnimationFinished()
	{
		_inTransition = false;
		// The object is deactivated only once the hide animation ends; ShowAlert activates it
		// again.
		gameObject.SetActive(false);
	}
}
