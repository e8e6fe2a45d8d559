/*
 * Persistent background-music player that changes tracks through silence. A requested clip is
 * queued; each Update fades the current track down, swaps in the queued clip once the level is
 * near zero, then fades back up to the requested track volume. The audible volume is that fade
 * level multiplied by the global music volume from LocalSettings. FadeToMusic only sets targets,
 * and Update does all the fading.
 */
using UnityEngine;

public class MusicManager : PersistentSingleton<MusicManager> 
{
    /// <summary>
    /// Rates are in track-volume units per second, so fading out from 1 takes about 0.125 s and
    /// fading in to 1 about 0.5 s.
    /// </summary>
    const float _fadeOutSpeed = 8f;
    const float _fadeInSpeed = 2f;

    AudioClip _nextMusicAudioClip;
    AudioSource _audioSource;
    float _maxMusicTrackVolume;
    float _musicTrackVolume;
    float _globalMusicVolume;

    bool _loopNextTrack;
    bool _randomStartPosition;

    public AudioClip CurrentMusicAudioClip { get { return _audioSource.clip; } }
    public AudioClip NextMusicAudioClip { get { return _nextMusicAudioClip; } }

    void Awake ()
    {
        _loopNextTrack = true;
        _randomStartPosition = true;

        _audioSource = gameObject.AddComponent<AudioSource>();
        _audioSource.bypassEffects = true;
        _audioSource.bypassListenerEffects = true;
        _audioSource.bypassReverbZones = true;
        _audioSource.loop = true;
        _audioSource.volume = 0f;

        _globalMusicVolume = LocalSettings.MusicVolume;

        LocalSettings.MusicVolumeHasChangedEvent += HandleMusicVolumeHasChangedEvent;
    }

    public override void OnDestroy ()
    {
        LocalSettings.MusicVolumeHasChangedEvent -= HandleMusicVolumeHasChangedEvent;
        base.OnDestroy();
    }

    void Update ()
    {
        if (_nextMusicAudioClip != null)
        {
            _musicTrackVolume = Mathf.Clamp01(_musicTrackVolume - (Time.deltaTime * _fadeOutSpeed));

            if (_musicTrackVolume < 0.01f)
            {
                _audioSource.clip = _nextMusicAudioClip;

                // With a random start, playback begins somewhere in the first half, so a 120 s
                // clip starts between 0 and 60 s.
                _audioSource.time = _randomStartPosition ? Random.Range(0f, _audioSource.clip.length * 0.5f) : 0f;

                // When the global music volume is effectively off, the clip is assigned but not
                // played; the volume handler starts it if the volume is later raised.
                if (_globalMusicVolume > 0.01f)
                {
                    _audioSource.Play();
                    _audioSource.loop = _loopNextTrack;
                }

                _nextMusicAudioClip = null;
            }
        }
        else if (_audioSource.clip != null && (_musicTrackVolume < _maxMusicTrackVolume))
        {
            _musicTrackVolume = Mathf.Clamp(_musicTrackVolume + (Time.deltaTime * _fadeInSpeed), 0f, _maxMusicTrackVolume);
        }
        else
        {
            // Reached when nothing is queued and either no clip is set or the fade-in is complete.
            // After FadeToNothing both clips are null, so this sets the level straight to 0.
            _musicTrackVolume = _maxMusicTrackVolume;
        }

        _audioSource.volume = _musicTrackVolume * _globalMusicVolume;
    }

    private void HandleMusicVolumeHasChangedEvent(float volume)
    {
        // Below 0.01 counts as muted and stops playback; raising the volume again restarts the
        // assigned clip.
        if (volume < 0.01f)
        {
            _audioSource.Stop();
        }
        else if (_audioSource.clip != null && _audioSource.isPlaying == false)
        {
           _audioSource.Play();
        }

        _globalMusicVolume = volume;
    }

    public void FadeToMusic (AudioClip musicAudioClip, float volume, bool loop, bool randomStartPosition)
    {
        // A null request clears both the current and the queued clip, so the comparison below
        // finds nothing to queue.
        if (musicAudioClip == null)
        {
            _audioSource.clip = null;
            _nextMusicAudioClip = null;
        }

        // Requesting the clip that is already current only updates the volume and loop flag,
        // without restarting the track.
        if (_audioSource.clip != musicAudioClip)
        {
            _nextMusicAudioClip = musicAudioClip;
            _randomStartPosition = randomStartPosition;
        }

        _maxMusicTrackVolume = volume;
        _loopNextTrack = loop;
    }

    public void FadeToNothing ()
    {
        FadeToMusic(null, 0f, false, false);
    }
}
