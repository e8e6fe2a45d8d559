/*
 * Moves its object up with the smoothed music loudness. Each frame it sets the local position to
 * the start position plus (FilteredRMS + offset) × strength, clamped between min and max.
 */
using UnityEngine;

public class RMSMove : MonoBehaviour 
{
    public float _strengthBase = 1f;
    public float _randomStrength;
    public float _offset;
    public float _min;
    public float _max = 1f;

    Transform _transform;
    Vector3 _startPos;

    MusicObserver _musicObserver;

    float _strength;

    void Start ()
    {
        _transform = transform;
        _startPos = _transform.localPosition;

        _musicObserver = Singleton<MusicObserver>.Instance;

        // Strength varies per object by up to half the random range either way, so base 1 with
        // range 0.4 gives 0.8 to 1.2.
        _strength = _strengthBase + Random.Range(-_randomStrength * 0.5f, _randomStrength * 0.5f);

        // Objects with a MeshRenderer start disabled and update only while visible, through the
        // visibility callbacks below.
        if (GetComponent<MeshRenderer>() != null)
        {
            enabled = false;
        }
    }

    void OnBecameVisible ()
    {
        enabled = true;
    }

    void OnBecameInvisible ()
    {
        enabled = false;
    }

    void Update ()
    {
        _transform.localPosition = _startPos + new Vector3(0f, Mathf.Clamp((_musicObserver.FilteredRMS + _offset) * _strength, _min, _max), 0f);
    }
}
