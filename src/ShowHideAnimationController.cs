/*
 * Shows or hides an animated object through its animator's Show bool.
 */
using UnityEngine;

public class ShowHideAnimationController : MonoBehaviour
{
    private const string kShowParamName = "Show";

    [SerializeField]
    private Animator _animator;

    public bool Show
    {
        set
        {
            _animator.SetBool(kShowParamName, value);
        }
    }
}
