/*
 * Tutorial screen pairing two show/hide animation controllers; both objects start inactive and are
 * activated on the first show.
 */
using UnityEngine;

public class TutorialScreen : MonoBehaviour
{
    public string _ID;
    public ShowHideAnimationController _tutorialAnimation;
    public ShowHideAnimationController _tutorialUIAnimation;
    private bool _show;

    public bool Show
    {
        get { return _show; }
        set
        {
            // Setting the same value again is ignored, so the animations are not retriggered.
            if (_show == value)
            {
                return;
            }

            if (value)
            {
                // Activated before Show is set on them; hiding leaves them active.
                _tutorialAnimation.gameObject.SetActive(true);
                _tutorialUIAnimation.gameObject.SetActive(true);
            }

            _tutorialAnimation.Show = value;
            _tutorialUIAnimation.Show = value;
            _show = value;
        }
    }

    void Awake()
    {
        _tutorialAnimation.gameObject.SetActive(false);
        _tutorialUIAnimation.gameObject.SetActive(false);

    }
}
