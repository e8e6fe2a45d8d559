/*
 * Analyses the music on its own AudioSource to drive visuals. The spectrum, raw output samples and
 * their RMS are computed lazily, at most once per frame. Update smooths the RMS into FilteredRMS.
 * LateUpdate marks all three caches stale, so every read within one frame sees the same data.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicObserver : Singleton<MusicObserver> 
{
    /// <summary>
    /// Length of both buffers; GetSpectrumData requires a power of two between 64 and 8192.
    /// </summary>
    public const int kNumberOfSamples = 1024;

    AudioSource _audioSource;

    bool _needsRefreshSpectrum;
    float[] _spectrum;

    bool _needsRefreshSamples;
    float[] _samples;

    bool _needsRefreshRMS;
    float _RMS;

    float _filteredRMS;

    public float[] Spectrum 
    {
        get 
        {
            if (_needsRefreshSpectrum)
            {
                _audioSource.GetSpectrumData(_spectrum, 0, FFTWindow.Triangle);
                _needsRefreshSpectrum = false;
            }

            return _spectrum;
        }
    }

    public float[] Samples 
    {
        get 
        {
            if (_needsRefreshSamples)
            {
                _audioSource.GetOutputData(_samples, 0);
                _needsRefreshSamples = false;
            }

            return _samples;
        }
    }

    public float RMS
    {
        get 
        {
            if (_needsRefreshRMS)
            {
                _RMS = 0f;

                float[] samples = Samples;
                // The RMS squares every sample, averages the squares over 1024, then takes the
                // square root, so a constant 0.5 signal yields 0.5.
                for (int i = 0; i < kNumberOfSamples; i++)
                {
                    _RMS += samples[i] * samples[i];
                }

                _RMS = Mathf.Sqrt(_RMS / kNumberOfSamples);
                _needsRefreshRMS = false;
            }

            return _RMS;
        }
    }

    public float FilteredRMS
    {
        get 
        {
            return _filteredRMS;
        }
    }

    void Awake ()
    {
        _audioSource = GetComponent<AudioSource>();
        _spectrum = new float[kNumberOfSamples];
        _samples = new float[kNumberOfSamples];
    }

    void Update ()
    {
        // Rises at rate 10 and falls at rate 4 (times deltaTime), so loudness peaks register
        // quickly and decay more slowly.
        if (RMS > _filteredRMS)
        {
            _filteredRMS = Mathf.Lerp(_filteredRMS, RMS, Time.deltaTime * 10f);
        }
        else
        {
            _filteredRMS = Mathf.Lerp(_filteredRMS, RMS, Time.deltaTime * 4f);
        }

        // Pitch follows the time scale, so slowing time also slows the music.
        _audioSource.pitch = Time.timeScale;
    }

    void LateUpdate ()
    {
        _needsRefreshSpectrum = true;
        _needsRefreshSamples = true;
        _needsRefreshRMS = true;
    }
}
