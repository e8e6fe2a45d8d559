/*
 * Tutorial that hides the HUD top bar and shows a control prompt for each named region the player
 * enters. While the player is inside the tap-to-switch region, pressing the switch button restores
 * normal time, clears the hint text and returns the prompt to idle. The base class has already
 * applied each region's time scale and text before HandleRegionChange runs.
 */
using UnityEngine;

public class IntroTutorial : Tutorial
{
    const string kTapToJumpRegionID        = "TapToJump";
    const string kHoldToJumpRegionID       = "HoldToJump";
    const string kTapToSwitchRegionID      = "TapToSwitch";
    const string kJumpAndSwitchRegionID    = "JumpAndSwitch";

    /// <summary>
    /// Set only while the current region is TapToSwitch; read by the switch-button handler.
    /// </summary>
    private bool _insideTapToSwitchRegion;

    public override void Start()
    {
        base.Start();

        _HUDManager.ShowTopBar = false;
        
        // Acts only inside the switch region, ending that region's slowdown as soon as the player
        // switches.
        GameControlsManager.Instance.SwitchButtonWasPressedEvent += () =>
        {
            if (_insideTapToSwitchRegion)
            {
                _timeManager.TweenToTimeScale(TimeManager.kDefaultTimeScale);
                _tutorialHUDManager.PresentText(string.Empty);
                _tutorialHUDManager.ShowIdleTutorialControls();
            }
        };
    }

    protected override void HandleRegionChange(TutorialRegion region)
    {
        // Null means the player left every region; the base class has already reset time scale and
        // text.
        if (region == null)
        {
            _insideTapToSwitchRegion = false;
            _tutorialHUDManager.ShowIdleTutorialControls();
            return;
        }

        if (region._ID == kTapToJumpRegionID)
        {
            _tutorialHUDManager.ShowRightTapTutorialControls();
        }
        if (region._ID == kHoldToJumpRegionID)
        {
            _tutorialHUDManager.ShowRightHoldTutorialControls();
        }

        if (region._ID == kJumpAndSwitchRegionID)
        {
            _tutorialHUDManager.ShowJumpAndSwitchTutorialControls();
        }

        // Any region other than TapToSwitch clears the flag, so switch presses stop resetting time
        // once the player moves on.
        if (region._ID == kTapToSwitchRegionID)
        {
            _insideTapToSwitchRegion = true;
            _tutorialHUDManager.ShowLeftTapTutorialControls();
        }
        else
        {
            _insideTapToSwitchRegion = false;
        }
    }
}
