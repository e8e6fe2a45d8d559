/*
 * The level's controls. Touch: a touch beginning on the left half of the screen switches colour,
 * a touch held on the right half jumps (TouchControllsManager answers these); Flip controls swaps
 * the halves. Controller: Action1 jumps, DPadLeft switches. Each Update raises the switch event
 * on a switch press and the jump event when the jump starts being held; JumpButtonIsHeld says
 * whether it still is. Disabled (by the gameplay manager) whenever the game is not playing, which
 * also releases the jump.
 */
using System;
using UnityEngine;
using InControl;

public class GameControlsManager : Singleton<GameControlsManager>
{
    public event Action SwitchButtonWasPressedEvent;
    public event Action JumpButtonWasPressedEvent;

    [SerializeField]
    private TouchControllsManager _touchControllsManager;

    private bool _flipControls;
    private bool _jumpButtonIsHeld;

    public bool JumpButtonIsHeld
    {
        get
        {
            return _jumpButtonIsHeld;
        }
    }

    #region Init
    private void Awake()
    {
        _flipControls = LocalSettings.FlipControls;
    }

    private void OnDisable()
    {
        _jumpButtonIsHeld = false;
    }
    #endregion

    #region Internal
    private void Update()
    {
        InputDevice device = InputManager.ActiveDevice;

        bool switchTouchDidBegin = _flipControls ? TouchOnSide(true, true) : _touchControllsManager.LeftTouchDidBegin;

        if (switchTouchDidBegin || device.DPadLeft.WasPressed)
        {
            if (SwitchButtonWasPressedEvent != null)
            {
                SwitchButtonWasPressedEvent();
            }
        }

        bool jumpTouchIsActive = _flipControls ? TouchOnSide(false, false) : _touchControllsManager.RightTouchIsActive;
        bool jumpButtonWasHeld = _jumpButtonIsHeld;

        _jumpButtonIsHeld = jumpTouchIsActive || device.Action1.IsPressed;

        if (_jumpButtonIsHeld && !jumpButtonWasHeld)
        {
            if (JumpButtonWasPressedEvent != null)
            {
                JumpButtonWasPressedEvent();
            }
        }
    }

    // The flipped halves, which TouchControllsManager does not answer: a touch beginning on (began)
    // or held on that half, split at the middle as TouchControllsManager splits it.
    private static bool TouchOnSide(bool rightSide, bool began)
    {
        float middleX = Screen.width * 0.5f;

        foreach (Touch touch in Input.touches)
        {
            bool counts = began ? touch.phase == TouchPhase.Began : touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;

            if (counts && (rightSide ? touch.position.x > middleX : touch.position.x < middleX))
            {
                return true;
            }
        }

        return false;
    }
    #endregion
}
