/*
 * Smooths the skating sound. StartSound and StopSound only toggle a flag, while Update eases a
 * gain toward _maxGain or toward zero and sets the volume to gain times Volume. The source stops
 * once the gain falls below 0.05 while not skating. Pause disables Update, and Play resumes audio
 * only when skating.
 */
using UnityEngine;

public class SkatingSoundController : MonoBehaviour
{
    [SerializeField] private AudioSource _audioSource;
    [SerializeField] private float _maxGain = 0.8f;
    private bool _skating;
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
        if (_skating)
        {
            _audioSource.Play();
        }
        enabled = true;
    }

    public void StartSound()
    {
        _audioSource.Play();
        _skating = true;
    }

    public void StopSound()
    {
        _skating = false;
    }
    #endregion

    #region Init
    private void Awake()
    {
    }

    private void Start()
    {
        _audioSource.volume = 0;
    }
    #endregion

    #region Internal
    private void Update()
    {
        if (!_skating)
        {
            // Unscaled time keeps the fade going even when the time scale is zero.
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
