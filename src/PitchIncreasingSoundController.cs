/*
 * Plays a random clip on each call at a pitch that climbs while calls come in quick succession,
 * and drops back to 1 once a gap exceeds the continuity interval.
 */
using UnityEngine;

public class PitchIncreasingSoundController : MonoBehaviour 
{
    [SerializeField]
    AudioSource _audioSource;

    [SerializeField]
    AudioClip[] _audioClips;

    RandomObjectPicker<AudioClip> _audioClipPicker;

    [SerializeField]
    float _maxContinuityInterval = 0.5f;

    [SerializeField]
    float _pitchChange = 0.1f;

    [SerializeField]
    float _gain = 1f;

    float _pitch = 1f;
    float _prevPlayTime;

    public float Volume
    {
        get 
        {
            return _audioSource.volume;
        }
        set
        {
            _audioSource.volume = value;
        }
    }

    void Start ()
    {
        _audioClipPicker = new RandomObjectPicker<AudioClip>(_audioClips, 0.05f);
    }
	
    public void PlaySound ()
    {
        float time = Time.timeSinceLevelLoad;
        // With the default values, coins taken 0.3 s apart play at pitch 1.0, 1.1, 1.2 and so on,
        // and a gap of more than 0.5 s resets the pitch to 1.0.
        if (time - _prevPlayTime > _maxContinuityInterval)
        {
            _pitch = 1f;
        }

        _prevPlayTime = time;

        _audioSource.pitch = _pitch;

        AudioClip audioClip = _audioClipPicker.PickRandomObject();

        if (audioClip != null)
        {
            _audioSource.PlayOneShot(audioClip, _gain);
        }

        _pitch += _pitchChange;
    }
}
