/*
 * Plays one clip and fades its volume, either up to SoundVolume times _volume or down to zero, in
 * a FadeTo coroutine that steps once per frame. A fade that ends at zero also stops the source.
 */
using UnityEngine;
using System.Collections;

public class SingleLongSoundPlayer : MonoBehaviour
{
    [SerializeField] private AudioSource _audioSource;
    [SerializeField] private AudioClip _audioClip;
    [SerializeField] private float _volume;
    [SerializeField] private bool _autoStart;
    [SerializeField] private bool _loop;

    #region Init

    private void Awake()
    {
        // Starts silent so that the first fade rises from zero.
        _audioSource.volume = 0;
        _audioSource.loop = _loop;
    }

    private void Start()
    {
        if (_autoStart)
        {
            PlaySound();
        }
    }

    #endregion
    // -----------------------------------------------
    #region External
    public void PlaySound()
    {
        _audioSource.clip = _audioClip;
        _audioSource.Play();
        this.StartUniqueCoroutine(FadeTo, LocalSettings.SoundVolume * _volume);
    }

    public void StopSound()
    {
        this.StartUniqueCoroutine(FadeTo, 0f);
    }
    #endregion

    // -----------------------------------------------
    #region Internal
    IEnumerator FadeTo(float destinationVolume)
    {
        YieldInstruction yieldInstruction = new WaitForEndOfFrame();
        // Each frame closes a fraction of 8 × deltaTime of the remaining gap, about 13% at 60 fps.
        // Once the gap is within 0.01 the loop exits and the volume is snapped to the target.
        while (Mathf.Abs(_audioSource.volume - destinationVolume) > 0.01f)
        {
            _audioSource.volume = Mathf.Lerp(_audioSource.volume, destinationVolume, Time.deltaTime * 8f);
            yield return yieldInstruction;
        }
        _audioSource.volume = destinationVolume;
        // Only a fade to exactly zero stops playback; PlaySound assigns the clip and plays again.
        if (destinationVolume == 0f)
        {
            _audioSource.Stop();
        }
    }
    #endregion
}
