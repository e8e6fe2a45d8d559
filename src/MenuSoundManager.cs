/*
 * Plays menu and transition sounds on an AudioSource it creates on its own GameObject. Its clips
 * come from a MenuSoundData asset loaded from Resources in Awake. Each play method is a one-shot
 * with a fixed gain. The source volume follows the stored sound volume and tracks later changes
 * until OnDestroy unsubscribes.
 */
using UnityEngine;

public class MenuSoundManager : PersistentSingleton<MenuSoundManager> 
{
    const string kMenuSoundDataFileName = "Sounds/MenuSoundData";

    AudioSource _audioSource;
    MenuSoundData _menuSoundData;

    void Awake ()
    {
        // Created at runtime, so no source has to be set up on the object; effects, listener
        // effects and reverb zones are bypassed.
        _audioSource = gameObject.AddComponent<AudioSource>();
        _audioSource.bypassEffects = true;
        _audioSource.bypassListenerEffects = true;
        _audioSource.bypassReverbZones = true;
        _audioSource.loop = true;

        // The as cast yields null when the asset at that path is missing or of another type, and
        // every play method then dereferences _menuSoundData.
        _menuSoundData = Resources.Load(kMenuSoundDataFileName) as MenuSoundData;

        _audioSource.volume = LocalSettings.SoundVolume;
        LocalSettings.SoundVolumeHasChangedEvent += HandleSoundVolumeHasChangedEvent;
    }

    /// <summary>
    /// Unsubscribes before the base cleanup, so the settings event stops reaching this instance
    /// once it is destroyed.
    /// </summary>
    public override void OnDestroy ()
    {
        LocalSettings.SoundVolumeHasChangedEvent -= HandleSoundVolumeHasChangedEvent;
        base.OnDestroy();
    }

	private void HandleSoundVolumeHasChangedEvent(float volume)
	{
        _audioSource.volume = volume;
	}

    public void PlayButtonClick ()
    {
        _audioSource.PlayOneShot(_menuSoundData.ButtonClickAudioClip);
    }

    public void PlayMenuMoveTransition ()
    {
        _audioSource.PlayOneShot(_menuSoundData.MenuMoveTransitionAudioClip, 0.1f);
    }

    public void PlayWoosh0Sound ()
    {
        _audioSource.PlayOneShot(_menuSoundData.Woosh0AudioClip, 0.9f);
    }

    public void PlayWoosh1Sound ()
    {
        _audioSource.PlayOneShot(_menuSoundData.Woosh1AudioClip, 0.9f);
    }

    public void PlayObjective0Sound ()
    {
        _audioSource.PlayOneShot(_menuSoundData.Objective0AudioClip, 1.2f);
    }

    public void PlayObjective1Sound ()
    {
        _audioSource.PlayOneShot(_menuSoundData.Objective1AudioClip, 1.2f);
    }

    public void PlayObjective2Sound ()
    {
        _audioSource.PlayOneShot(_menuSoundData.Objective2AudioClip, 1.2f);
    }

    /// <summary>
    /// Maps 0, 1 and 2 to the three objective sounds; any other index plays nothing.
    /// </summary>
    public void PlayObjectiveSound (int i)
    {
        switch ( i)
        {
            case 0:
                PlayObjective0Sound();
                break;

            case 1:
                PlayObjective1Sound();
                break;

            case 2:
                PlayObjective2Sound();
                break;
        }
    }

    public void PlayLevelProgress ()
    {
        _audioSource.PlayOneShot(_menuSoundData.LevelProgressAudioClip, 0.5f);
    }

    public void PlayRevealObjectives ()
    {
        _audioSource.PlayOneShot(_menuSoundData.RevealObjectivesAudioClip, 0.7f);
    }

    public void PlayUnlockLock ()
    {
        _audioSource.PlayOneShot(_menuSoundData.UnlockLockAudioClip, 1.1f);
    }
}
