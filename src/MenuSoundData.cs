/*
 * ScriptableObject asset that holds the menu sound clips, assigned in the inspector and exposed
 * through read-only properties. MenuSoundManager loads it from Resources at "Sounds/MenuSoundData"
 * and reads a clip from it on every play call, so the asset has to sit at that path.
 */
using UnityEngine;

[System.Serializable]
public class MenuSoundData : ScriptableObject 
{
    [SerializeField]
    AudioClip _buttonClickAudioClip;

    [SerializeField]
    AudioClip _menuMoveTransitionAudioClip;

    [SerializeField]
    AudioClip _woosh0AudioClip;

    [SerializeField]
    AudioClip _woosh1AudioClip;

    [SerializeField]
    AudioClip _objective0AudioClip;

    [SerializeField]
    AudioClip _objective1AudioClip;

    [SerializeField]
    AudioClip _objective2AudioClip;

    [SerializeField]
    AudioClip _levelProgressAudioClip;

    [SerializeField]
    AudioClip _revealObjectivesAudioClip;

    [SerializeField]
    AudioClip _unlockLockAudioClip;

    /// <summary>
    /// These are getters only, so clips change by editing the asset, and an unassigned clip comes
    /// back as null.
    /// </summary>
    public AudioClip ButtonClickAudioClip { get { return _buttonClickAudioClip; } }
    public AudioClip MenuMoveTransitionAudioClip { get { return _menuMoveTransitionAudioClip; } }
    public AudioClip Woosh0AudioClip { get { return _woosh0AudioClip; } }
    public AudioClip Woosh1AudioClip { get { return _woosh1AudioClip; } }
    public AudioClip Objective0AudioClip { get { return _objective0AudioClip; } }
    public AudioClip Objective1AudioClip { get { return _objective1AudioClip; } }
    public AudioClip Objective2AudioClip { get { return _objective2AudioClip; } }
    public AudioClip LevelProgressAudioClip { get { return _levelProgressAudioClip; } }
    public AudioClip RevealObjectivesAudioClip { get { return _revealObjectivesAudioClip; } }
    public AudioClip UnlockLockAudioClip { get { return _unlockLockAudioClip; } }
}
