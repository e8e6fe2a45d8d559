/*
 * Keeps the player's body running right: below the running speed it accelerates towards it, above
 * it (after a boost) friction brings it back, slower with skate friction so more of a boost lasts.
 * The areas the AreaDetector reports take away acceleration, friction or gravity.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class PlayerMovement : MonoBehaviour
{
    [SerializeField]
    private AreaDetector _areaDetector;

    [SerializeField]
    private float _runningSpeed = 4f;

    [SerializeField]
    private float _acceleration = 8f;

    [SerializeField]
    private float _friction = 3f;

    [SerializeField]
    private float _skateFriction = 0.5f;

    private Rigidbody2D _rigidbody2D;
    private float _gravityScale;
    private bool _useSkateFriction;
    private AreaAffector.AreaTypeEnum _areaTypeMask;

    #region External
    public bool UseSkateFriction
    {
        set
        {
            _useSkateFriction = value;
        }
    }

    public void BoostVelocity(Vector2 boost)
    {
        _rigidbody2D.velocity += boost;
    }
    #endregion

    #region Init
    private void Awake()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _gravityScale = _rigidbody2D.gravityScale;

        _areaDetector.AreaTypeMaskDidChangeEvent += HandleAreaTypeMaskDidChangeEvent;
    }
    #endregion

    #region Internal
    private void FixedUpdate()
    {
        Vector2 velocity = _rigidbody2D.velocity;

        if (velocity.x < _runningSpeed)
        {
            if ((_areaTypeMask & AreaAffector.AreaTypeEnum.NoAcceleration) == 0)
            {
                velocity.x = Mathf.MoveTowards(velocity.x, _runningSpeed, _acceleration * Time.fixedDeltaTime);
            }
        }
        else if ((_areaTypeMask & AreaAffector.AreaTypeEnum.NoFriction) == 0)
        {
            velocity.x = Mathf.MoveTowards(velocity.x, _runningSpeed, (_useSkateFriction ? _skateFriction : _friction) * Time.fixedDeltaTime);
        }

        _rigidbody2D.velocity = velocity;
    }

    private void HandleAreaTypeMaskDidChangeEvent(AreaAffector.AreaTypeEnum areaTypeMask)
    {
        _areaTypeMask = areaTypeMask;
        _rigidbody2D.gravityScale = (areaTypeMask & AreaAffector.AreaTypeEnum.NoGravity) != 0 ? 0f : _gravityScale;
    }
    #endregion
}
