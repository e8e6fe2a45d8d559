/*
 * Same forwarding pattern as the level-complete controller, plus lock and objective sounds. Each
 * public method calls one MenuSoundManager play method, and the manager reference is fetched in
 * Start, so these methods need Start to have run.
 */
using UnityEngine;

public class LevelPanelAnimationSoundController : MonoBehaviour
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

    public void UnlockLockSound ()
    {
        _menuSoundManager.PlayUnlockLock();
    }

    /// <summary>
    /// MenuSoundManager.PlayObjectiveSound(int) reaches these same three sounds by index.
    /// </summary>
    public void Objective0Sound ()
    {
        _menuSoundManager.PlayObjective0Sound();
    }

    public void Objective1Sound ()
    {
        _menuSoundManager.PlayObjective1Sound();
    }

    public void Objective2Sound ()
    {
        _menuSoundManager.PlayObjective2Sound();
    }
}
