/*
 * Drives UI focus for controller play. Each frame it first sends update-selected to the focused
 * object. If navigation events are on, it then sends a move from a touch swipe, the D-pad or the
 * left stick, and then a submit or cancel from Action1 or Action2. Each stage ends the frame once
 * its event is used. The EventSystem runs this module only while InputModuleSelector's static
 * scheme is Controller, and state kept between frames turns stick and swipe input into discrete
 * single steps.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using InControl;

public class AppleTVInputModule : BaseInputModule {
	private const string kDPadUpButton = "joystick button 4";
	private const string kDPadDownButton = "joystick button 6";
	private const string kDPadLeftButton = "joystick button 7";
	private const string kDPadRightButton = "joystick button 5";

	[SerializeField]
	private string _horizontalAxis = "Horizontal";

	[SerializeField]
	private string _verticalAxis = "Vertical";

	[SerializeField]
	private string _submitButton = "Submit";

	[SerializeField]
	private string _cancelButton = "Cancel";

	/// <summary>
	/// Edge state for the stick: it allows one step per push past 0.9 and re-arms only after the
	/// axis returns inside ±0.9.
	/// </summary>
	private bool _horizontalAxisWasZero = true;
	private bool _verticalAxisWasZero = true;

	/// <summary>
	/// Swipe distances, in pixels, per focus step. The first step needs only 30% of the distance:
	/// 210 horizontally and 75 vertically.
	/// </summary>
	private const float kTouchMovementHorizontalThreshold = 700f;
	private const float kTouchMovementVerticalThreshold = 250f;
	private Vector2 _touchPosDelta;
	private int _horizontalSteps;
	private int _verticalSteps;

	public override bool IsModuleSupported()
	{
		if (InputModuleSelector.scheme == InputModuleSelector.ControlScheme.Controller)
		{
			return true;
		}

		return false;
	}

	public override void ActivateModule()
	{
		base.ActivateModule();
		// The stick mapping below reads up as negative, as the menus set InControl to report it.
		InputManager.InvertYAxis = true;

		GameObject toSelect = EventSystem.current.currentSelectedGameObject;
		if (toSelect == null)
		{
			toSelect = EventSystem.current.firstSelectedGameObject;
		}
		// Clearing the selection first makes the re-selection send select events, even when the
		// same object was already selected.
		EventSystem.current.SetSelectedGameObject(null, GetBaseEventData());
		EventSystem.current.SetSelectedGameObject(toSelect, GetBaseEventData());
	}

	public override void DeactivateModule()
	{
		base.DeactivateModule();
		// Drops focus while this module is inactive.
		EventSystem.current.SetSelectedGameObject(null, GetBaseEventData());
	}

	public override void Process()
	{
		if (SendUpdateEvent())
		{
			return;
		}

		if (EventSystem.current.sendNavigationEvents)
		{
			if (SendMoveEvent())
			{
				return;
			}

			if (SendSubmitOrCancelEvent())
			{
				return;
			}
		}
	}

	private bool SendUpdateEvent()
	{
		if (EventSystem.current.currentSelectedGameObject == null)
		{
			return false;
		}

		BaseEventData baseEventData = GetBaseEventData();
		ExecuteEvents.Execute<IUpdateSelectedHandler>(EventSystem.current.currentSelectedGameObject, baseEventData, ExecuteEvents.updateSelectedHandler);

		return baseEventData.used;
	}

	private bool SendSubmitOrCancelEvent()
	{
		if (EventSystem.current.currentSelectedGameObject == null)
		{
			return false;
		}

		BaseEventData baseEventData = GetBaseEventData();
		bool pressedSubmit = false;
		bool pressedCancel = false;

		// Submit wins when both buttons are pressed in the same frame.
		pressedSubmit = InputManager.ActiveDevice.Action1.WasPressed;
		pressedCancel = InputManager.ActiveDevice.Action2.WasPressed;

		if (pressedSubmit)
		{
			ExecuteEvents.Execute<ISubmitHandler>(EventSystem.current.currentSelectedGameObject, baseEventData, ExecuteEvents.submitHandler);
		}
		else if (pressedCancel)
		{
			ExecuteEvents.Execute<ICancelHandler>(EventSystem.current.currentSelectedGameObject, baseEventData, ExecuteEvents.cancelHandler);
		}

		return baseEventData.used;
	}

	private bool SendMoveEvent()
	{
		Vector2 moveVector = Vector2.zero;

		// Any touch switches movement to swipe input, and the pads are ignored that frame.
		if (Input.touchCount > 0)
		{
			moveVector = GetTouchMovement();
		}
		else
		{
			moveVector = GetDPadMovement();
			if (moveVector.x == 0f && moveVector.y == 0f)
			{
				moveVector = GetLeftStickMovement();
			}
		}

		// 0.6 is the dead zone used to choose the move direction; the components here are only
		// ever 0 or ±1.
		AxisEventData axisEvent = GetAxisEventData(moveVector.x, moveVector.y, 0.6f);
		if (!Mathf.Approximately(axisEvent.moveVector.x, 0f) || !Mathf.Approximately(axisEvent.moveVector.y, 0f))
		{
			ExecuteEvents.Execute<IMoveHandler>(EventSystem.current.currentSelectedGameObject, axisEvent, ExecuteEvents.moveHandler);
		}

		return axisEvent.used;
	}

	private Vector2 GetDPadMovement()
	{
		Vector2 movement = Vector2.zero;

		// Left wins over right, and down overrides up because it is checked last.
		if (InputManager.ActiveDevice.DPadLeft.WasPressed)
		{
			movement.x = -1f;
		}
		else if (InputManager.ActiveDevice.DPadRight.WasPressed)
		{
			movement.x = 1f;
		}
		if (InputManager.ActiveDevice.DPadUp.WasPressed)
		{
			movement.y = 1f;
		}
		if (InputManager.ActiveDevice.DPadDown.WasPressed)
		{
			movement.y = -1f;
		}

		return movement;
	}

	private Vector2 GetLeftStickMovement()
	{
		Vector2 movement = Vector2.zero;

		float horizontalValue = InputManager.ActiveDevice.LeftStickX.Value;
		if (horizontalValue > 0.9f)
		{
			if (_horizontalAxisWasZero)
			{
				_horizontalAxisWasZero = false;
				movement.x = 1f;
			}
		}
		else if (horizontalValue < -0.9f)
		{
			if (_horizontalAxisWasZero)
			{
				_horizontalAxisWasZero = false;
				movement.x = -1f;
			}
		}
		else
		{
			_horizontalAxisWasZero = true;
		}

		float verticalValue = InputManager.ActiveDevice.LeftStickY.Value;
		if (verticalValue > 0.9f)
		{
			if (_verticalAxisWasZero)
			{
				// Here a positive stick value gives y = -1 and a negative one gives +1: with
				// InvertYAxis on, a stick pushed up reads negative.
				_verticalAxisWasZero = false;
				movement.y = -1f;
			}
		}
		else if (verticalValue < -0.9f)
		{
			if (_verticalAxisWasZero)
			{
				_verticalAxisWasZero = false;
				movement.y = 1f;
			}
		}
		else
		{
			_verticalAxisWasZero = true;
		}

		return movement;
	}

	private Vector2 GetTouchMovement()
	{
		if (Input.touchCount == 0)
		{
			return Vector2.zero;
		}

		Touch touch = Input.GetTouch(0);
		// A new touch resets the accumulated swipe and the step counts, and emits no move.
		if (touch.phase == TouchPhase.Began)
		{
			_touchPosDelta = Vector2.zero;
			_horizontalSteps = 0;
			_verticalSteps = 0;
			return Vector2.zero;
		}

		Vector2 result = Vector2.zero;
		_touchPosDelta += touch.deltaPosition;

		// Thresholds follow the steps already taken. Horizontally, the first right step fires past
		// 210 px, the second past 1400 and the third past 2100. From one step, drifting back below
		// 0 steps left again.
		if (_touchPosDelta.x > kTouchMovementHorizontalThreshold * (_horizontalSteps + (_horizontalSteps == 0 ? 0.3f : 1f)))
		{
			_horizontalSteps++;
			result.x = 1f;
		}
		else if (_touchPosDelta.x < kTouchMovementHorizontalThreshold * (_horizontalSteps - (_horizontalSteps == 0 ? 0.3f : 1f)))
		{
			_horizontalSteps--;
			result.x = -1f;
		}

		if (_touchPosDelta.y > kTouchMovementVerticalThreshold * (_verticalSteps + (_verticalSteps == 0 ? 0.3f : 1f)))
		{
			_verticalSteps++;
			result.y = 1f;
		}
		else if (_touchPosDelta.y < kTouchMovementVerticalThreshold * (_verticalSteps - (_verticalSteps == 0 ? 0.3f : 1f)))
		{
			_verticalSteps--;
			result.y = -1f;
		}

		return result;
	}
}
