/*
 * Moves a pooled debris piece with its own simple physics. FixedUpdate applies gravity and a
 * damped floor bounce, and LateUpdate draws the piece between its last two physics positions and
 * spins it by Torque. After the first floor contact the piece lives _lifeTimeAfterGroundHit
 * seconds, then the floor is lowered so it sinks, and after _dissapearTime more it is recycled. It
 * is also recycled once it has been off-screen longer than _maxInvisibleTime.
 */
using UnityEngine;

public class GroundHitDebris : MonoBehaviour
{
    [SerializeField]
    private VisibilityChecker _visibilityChecker;

    [SerializeField]
    private float _lifeTimeAfterGroundHit = 1f;
    [SerializeField]
    private float _maxInvisibleTime = 0.3f;
    [SerializeField]
    private float _dissapearTime = 0.5f;

    private Vector3 _pos;
    public Vector3 Velocity
    {
        get
        {
            return _velocity;
        }
        set
        {
            _velocity = value;
        }
    }
    private Vector3 _velocity;
    private Vector3 _prevPos;
    public Vector3 Torque
    {
        get
        {
            return _torque;
        }
        set
        {
            _torque = value;
        }
    }
    private Vector3 _torque;

    private TimeManager _timeManager;
    private float _floorOffset;
    private float _invisibleTime;
    private bool _disappearing;
    private bool _visible;
    private float _timeSinceGroundHit;

    public Vector3 Position
    {
        get
        {
            return _pos;
        }
        // Setting Position also sets _prevPos, so the next interpolated frame does not smear from
        // the old spot.
        set
        {
            _pos = value;
            _prevPos = value;
        }
    }

    private void Awake()
    {
        _timeManager = Singleton<TimeManager>.Instance;

        _visibilityChecker.OnBecameVisibleEvent += () =>
        {
            _visible = true;
        };
        _visibilityChecker.OnBecameInvisibleEvent += () =>
        {
            _visible = false;
        };
    }

    /// <summary>
    /// Runs on each spawn from the pool: the floor goes back to its raised offset and the fade
    /// flags and timers are cleared.
    /// </summary>
    private void OnEnable()
    {
        _pos = transform.localPosition;
        _prevPos = _pos;
        _floorOffset = 0.02f;
        _disappearing = false;
        _invisibleTime = 0f;
    }

    private void FixedUpdate()
    {
        _prevPos = _pos;
        // Position advances before gravity is added, so the first step uses the spawn velocity
        // unchanged.
        _pos += Velocity * Time.fixedDeltaTime;

        _velocity += new Vector3(0f, -10f * Time.fixedDeltaTime, 0f);

        if (_pos.y < _floorOffset)
        {
            _pos.y = _floorOffset;
            if (_velocity.y < 0f)
            {
                // The bounce reflects downward speed and keeps 30% of it. For example -2 becomes
                // 0.6, and the 0.9 damping below leaves 0.54.
                _velocity.y = -_velocity.y * 0.3f;
            }
            _velocity.y *= 0.9f;
            _velocity.x *= 0.93f;
            _velocity.z *= 0.93f;
            _torque *= 0.93f;

            if (!_disappearing)
            {
                _disappearing = true;
                _timeSinceGroundHit = 0f;
            }
        }
    }

    private void LateUpdate()
    {
        transform.localPosition = Vector3.LerpUnclamped(_prevPos, _pos, _timeManager.InterpolationParam);
        transform.Rotate(_torque * Time.deltaTime);

        if (_disappearing)
        {
            _timeSinceGroundHit += Time.deltaTime;
            if (_timeSinceGroundHit > _dissapearTime + _lifeTimeAfterGroundHit)
            {
                this.gameObject.Recycle();
            }
            else if (_timeSinceGroundHit > _lifeTimeAfterGroundHit)
            {
                // A floor below zero lets the piece fall through and sink out of view before it is
                // recycled.
                _floorOffset = -0.1f;
            }
        }

        if (!_visible)
        {
            _invisibleTime += Time.deltaTime;
        }

        if (_invisibleTime > _maxInvisibleTime)
        {
            this.gameObject.Recycle();
        }
    }
}
