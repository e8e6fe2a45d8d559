/*
 * Singleton front for the tutorial HUD. It shows and hides the panel through one animator,
 * forwards hint text to a fading text element, and fires named triggers on whichever
 * control-prompt animator suits the input device. The prompt animator is chosen once in Start, so
 * the Show...TutorialControls methods need Start to have run with _showControls set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialHUDManager : Singleton<TutorialHUDManager>
{

    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private Animator _touchControlsAnimator;
	[SerializeField]
	private Animator _appleTVControlsAnimator;
    [SerializeField]
    private Animator _gamepadControlsAnimator;
    [SerializeField]
    private HUDFadeText _tutorialFadeText;
    [SerializeField]
    private bool _showControls;

    private Animator _tutorialControlsAnimator;

    void Start()
    {
        if (_showControls)
        {
			// Touch on a non-TV device uses the touch prompts; touch on Android TV, and any other
			// scheme, uses the gamepad prompts. The unused set is deactivated.
			if (InputModuleSelector.scheme == InputModuleSelector.ControlScheme.Touch) {
				if (!IsAndroidTV.isTV()) {
					_tutorialControlsAnimator = _touchControlsAnimator;
					_touchControlsAnimator.gameObject.SetActive(true);
					_gamepadControlsAnimator.gameObject.SetActive(false);
				} else {
					_tutorialControlsAnimator = _gamepadControlsAnimator;
					_gamepadControlsAnimator.gameObject.SetActive(true);
					_touchControlsAnimator.gameObject.SetActive(false);
				}
			} else {
				_tutorialControlsAnimator = _gamepadControlsAnimator;
				_gamepadControlsAnimator.gameObject.SetActive(true);
				_touchControlsAnimator.gameObject.SetActive(false);
			}
        }
    }

    public void PresentText(string text)
    {
        _tutorialFadeText.PresentText(text);
    }

    public void ShowIdleTutorialControls()
    {
        // Trigger names must match parameters on the chosen prompt animator.
        _tutorialControlsAnimator.SetTrigger("Idle");
    }

    public void Hide()
    {
        // Hide and Show drive the same "Show" bool on the panel animator.
        _animator.SetBool("Show", false);
    }

    public void Show()
    {
        _animator.SetBool("Show", true);
    }

    public void ShowRightTapTutorialControls()
    {
        _tutorialControlsAnimator.SetTrigger("RightTap");
    }

    public void ShowLeftTapTutorialControls()
    {
        _tutorialControlsAnimator.SetTrigger("LeftTap");
    }

    public void ShowRightHoldTutorialControls()
    {
        _tutorialControlsAnimator.SetTrigger("RightHold");
    }

    public void ShowJumpAndSwitchTutorialControls()
    {
        _tutorialControlsAnimator.SetTrigger("JumpAndSwitch");
    }
}
