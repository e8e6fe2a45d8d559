/*
 * Raises the object above its start position by one music sample times _strength, every frame.
 * Update runs only while the object is visible, so objects with a MeshRenderer start disabled
 * until OnBecameVisible.
 */
using UnityEngine;

public class SpectrumMover : MonoBehaviour
{
    public int _sampleNumber = 32;
    public bool _randomSampleNumber;
    public float _strength = 1;

    private Transform _transform;
    private Vector3 _startPos;
    private MusicObserver _musicObserver;

    private void Start()
    {
        _transform = transform;
        _startPos = _transform.localPosition;
        _musicObserver = MusicObserver.Instance;

        if (GetComponent<MeshRenderer>() != null)
        {
            enabled = false; 
        }
        
        if (_randomSampleNumber)
        {
            // The integer Random.Range excludes its upper bound, so the index stays within
            // 0..kNumberOfSamples-1.
            _sampleNumber = Random.Range(0, MusicObserver.kNumberOfSamples);
        }
    }

    private void OnBecameVisible()
    {
        enabled = true;
    }

    private void OnBecameInvisible()
    {
        enabled = false;
    }

    private void Update()
    {
        float sample = _musicObserver.Samples[_sampleNumber];
        _transform.localPosition = _startPos + new Vector3(0, sample*_strength, 0);
    }
}
