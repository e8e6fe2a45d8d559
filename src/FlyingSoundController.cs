/*
 * The looping sound of the player flying through the air: StartSound fades it in, StopSound fades it
 * out and then stops it, Pause and Play hold and resume it with the game.
 */
using UnityEngine;

public class FlyingSoundController : MonoBehaviour
{
    [SerializeField] private AudioSource _audioSource;
    [SerializeField] private float _maxGain = 0.5f;
    private bool _flying;
    private float _gain;

    #region External
    public float Volume { get; set; }

    public void Pause()
    {
        _audioSource.Pause();
        enabled = false;
    }

    public void Play()
    {
        if (_flying)
        {
            _audioSource.Play();
        }
        enabled = true;
    }

    public void StartSound()
    {
        _audioSource.Play();
        _flying = true;
    }

    public void StopSound()
    {
        _flying = false;
    }
    #endregion

    #region Init
    private void Start()
    {
        _audioSource.loop = true;
        _audioSource.volume = 0;
    }
    #endregion

    #region Internal
    private void Update()
    {
        if (!_flying)
        {
            _gain = Mathf.Lerp(_gain, 0.0f, Time.unscaledDeltaTime * 12.0f);
            if (_gain < 0.05f && _audioSource.isPlaying)
            {
                _audioSource.Stop();
            }
        }
        else
        {
            _gain = Mathf.Lerp(_gain, _maxGain, Time.unscaledDeltaTime * 12.0f);
        }
        _audioSource.volume = _gain * Volume;
    }
    #endregion
}
