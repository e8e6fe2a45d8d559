/*
 * Drives one objective circle by firing animator triggers, and shows or hides its progress text
 * through a HUD fade text. The chameleon drop also hides that text, and null or empty progress
 * text is ignored.
 */
using UnityEngine;

public class LevelCompleteCircle : MonoBehaviour
{
    [SerializeField] private Animator _animator;
    [SerializeField] private HUDFadeText _progressText;

    private void Awake()
    {
    }

    public void ShowChameleonInstantly() { _animator.SetTrigger("ShowChameleonInstantly"); }
    public void ShowChameleonDrop() { _animator.SetTrigger("ShowChameleonDrop"); _progressText.HideText(); }
    public void ShowProgressText(string text) { if (text == null || text.Length <= 0) { return; } _progressText.PresentText(text); }
    public void ShowLock() { _animator.SetTrigger("ShowLock"); }
    public void Unlock() { _animator.SetTrigger("Unlock"); }
}
