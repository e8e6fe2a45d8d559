/*
 * Exposes parameterless methods that forward to the persistent MenuSoundManager, so animation
 * events can call them. The manager is cached in Start, so none of these may fire before Start has
 * run.
 */
using UnityEngine;

public class LevelCompleteAnimationSoundController : MonoBehaviour 
{
    MenuSoundManager _menuSoundManager;

    public void Start ()
    {
        _menuSoundManager = PersistentSingleton<MenuSoundManager>.Instance;
    }

    public void MoveTransitionSound ()
    {
        _menuSoundManager.PlayMenuMoveTransition();
    }

    public void Woosh0Sound ()
    {
        _menuSoundManager.PlayWoosh0Sound();
    }

    public void Woosh1Sound ()
    {
        _menuSoundManager.PlayWoosh1Sound();
    }

    public void RevealObjectivesSound ()
    {
        _menuSoundManager.PlayRevealObjectives();
    }
}
