/*
 * Central player for in-game sound effects. One shared AudioSource plays one-shot clips at a fixed
 * gain for each call, while separate controllers run the flying and skating loops and the
 * rising-pitch coin sound. Awake builds random pickers over the clip arrays and applies the stored
 * sound volume to the source and to every controller. The volume-changed event keeps them in step
 * until OnDestroy unsubscribes. Gameplay handlers drive everything through the public Play, Start,
 * Stop, Pause and Resume methods.
 */
using UnityEngine;

public class GameSoundManager : Singleton<GameSoundManager> 
{
    [SerializeField]
    AudioSource _audioSource;

    [SerializeField]
    FlyingSoundController _flyingSoundController;

    [SerializeField]
    PitchIncreasingSoundController _coinSoundController;

    [SerializeField]
    SkatingSoundController _skatingSoundController;

    [SerializeField]
    AudioClip _jumpStartAudioClip;

    [SerializeField]
    AudioClip _doubleJumpAudioClip;

    [SerializeField]
    AudioClip _jumpFromNowhereAudioClip;

    [SerializeField]
    AudioClip[] _stepAudioClips;

    [SerializeField]
    AudioClip[] _landingAudioClips;

    [SerializeField]
    AudioClip[] _colorSwitchAudioClips;

    [SerializeField]
    AudioClip[] _crystalPickupAudioClips;

    [SerializeField]
    AudioClip[] _lateColorSwitchAudioClips;

    [SerializeField]
    AudioClip _deathAudioClip;

    [SerializeField]
    AudioClip _finishAudioClip;

    [SerializeField]
    AudioClip _skatePickupAudioClip;

    [SerializeField]
    AudioClip _boltPickupAudioClip;

    [SerializeField]
    AudioClip _bodyHitAudioClip;

    /// <summary>
    /// Pickers stay null until Awake builds them, so the randomized Play methods depend on Awake
    /// having run.
    /// </summary>
    RandomObjectPicker<AudioClip> _stepAudioClipPicker;
    RandomObjectPicker<AudioClip> _crystalAudioClipPicker;
    RandomObjectPicker<AudioClip> _landingAudioClipPicker;
    RandomObjectPicker<AudioClip> _lateColorSwitchAudioClipPicker;

    void Awake ()
    {
        _stepAudioClipPicker = new RandomObjectPicker<AudioClip>(_stepAudioClips, 0.02f);
        _crystalAudioClipPicker = new RandomObjectPicker<AudioClip>(_crystalPickupAudioClips, 0.05f);
        _landingAudioClipPicker = new RandomObjectPicker<AudioClip>(_landingAudioClips, 0.05f);
        _lateColorSwitchAudioClipPicker = new RandomObjectPicker<AudioClip>(_lateColorSwitchAudioClips, 0.05f);

        // The same four targets are set again in HandleSoundVolumeHasChangedEvent, so a new volume
        // target must be added in both places.
        _audioSource.volume = LocalSettings.SoundVolume;
        _skatingSoundController.Volume = LocalSettings.SoundVolume;
        _flyingSoundController.Volume = LocalSettings.SoundVolume;
        _coinSoundController.Volume = LocalSettings.SoundVolume;

        // Unsubscribed in OnDestroy, so the settings event does not keep calling into a destroyed
        // manager.
        LocalSettings.SoundVolumeHasChangedEvent += HandleSoundVolumeHasChangedEvent;
    }

    void OnDestroy ()
    {
        LocalSettings.SoundVolumeHasChangedEvent -= HandleSoundVolumeHasChangedEvent;
    }

    private void HandleSoundVolumeHasChangedEvent(float volume)
    {
        _audioSource.volume = volume;
        _skatingSoundController.Volume = volume;
        _flyingSoundController.Volume = volume;
        _coinSoundController.Volume = volume;
    }

    /// <summary>
    /// Shared helper for the randomized sounds; when the picker returns null the sound is skipped
    /// rather than passed to PlayOneShot.
    /// </summary>
    void PlaySoundFromPicker(RandomObjectPicker<AudioClip> picker, float volume)
    {
        AudioClip audioClip = picker.PickRandomObject();

        if (audioClip != null)
        {
            // The volume argument scales on top of the source volume, which carries the user's
            // sound setting.
            _audioSource.PlayOneShot(audioClip, volume);
        }
    }

    public void PauseAllSounds ()
    {
        // Pause and Resume act on the same three players, so a new looping controller has to be
        // added to both methods.
        _audioSource.Pause();
        _flyingSoundController.Pause();
        _skatingSoundController.Pause();
    }

    public void ResumeAllSounds ()
    {
        _audioSource.Play();
        _flyingSoundController.Play();
        _skatingSoundController.Play();
    }

    public void PlayJumpStart ()
    {
        _audioSource.PlayOneShot(_jumpStartAudioClip, 0.4f);
    }

    public void PlayeDoubleJump ()
    {
        _audioSource.PlayOneShot(_doubleJumpAudioClip, 0.2f);
    }

    public void PlayJumpFromNowhere ()
    {
        _audioSource.PlayOneShot(_jumpFromNowhereAudioClip, 0.4f);
    }

    public void PlayStepSound ()
    {
        // Each step gets a fresh random volume between 0.1 and 0.3 as well as a random clip.
        PlaySoundFromPicker(_stepAudioClipPicker, Random.Range(0.1f, 0.3f));
    }

    public void PlayLanding (float gain)
    {
        // The caller's gain is scaled by 0.7; PlayerSounds passes the squared landing strength, so
        // a strength of 0.5 gives 0.25 × 0.7 = 0.175.
        PlaySoundFromPicker(_landingAudioClipPicker, gain * 0.7f);
    }

    public void StartFlyingSound ()
    {
        _flyingSoundController.StartSound();
    }

    public void StopFlyingSound ()
    {
        _flyingSoundController.StopSound();
    }

    public void StartSkatingSound ()
    {
        _skatingSoundController.StartSound();
    }

    public void StopSkatingSound ()
    {
        _skatingSoundController.StopSound();
    }

    public void PlayColorSwitchSound0 ()
    {
        // Indexes 0 and 1 are read directly, so the array needs at least two clips.
        _audioSource.PlayOneShot(_colorSwitchAudioClips[0], 0.15f);
    }

    public void PlayColorSwitchSound1 ()
    {
        _audioSource.PlayOneShot(_colorSwitchAudioClips[1], 0.15f);
    }

    public void PlayCoinPickupSound ()
    {
        _coinSoundController.PlaySound();
    }

    public void PlayCrystalPickupSound ()
    {
        PlaySoundFromPicker(_crystalAudioClipPicker, 0.1f);
    }

    public void PlayLateColorSwitchSound ()
    {
        PlaySoundFromPicker(_lateColorSwitchAudioClipPicker, 0.4f);
    }

    public void PlayDeathSound ()
    {
        _audioSource.PlayOneShot(_deathAudioClip, 0.4f);
    }

	public void PlaySkatePickupSound ()
	{
	    _audioSource.PlayOneShot(_skatePickupAudioClip, 0.4f);
	}

	public void PlayBoltPickupSound ()
	{
		_audioSource.PlayOneShot(_boltPickupAudioClip, 0.8f);
	}

    public void PlayBodyHit (float gain)
    {
        // Halved and then clamped to 0..1, so a gain of 1 plays at 0.5 and any gain of 2 or more
        // plays at 1.
        _audioSource.PlayOneShot(_bodyHitAudioClip, Mathf.Clamp01(gain * 0.5f));
    }

    public void PlayFinishSound ()
    {
        _audioSource.PlayOneShot(_finishAudioClip, 0.3f);
    }
}
