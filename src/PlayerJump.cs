/*
 * Jumps on GameControlsManager's jump press: up to two jumps between landings (a jump from the
 * ground or, after running off a ledge, from the air, then a double jump), each rising higher
 * while the button is held, for at most _maxHoldDuration. Landing on a floor (a ground normal less
 * than 80 degrees from up) ends the jump and resets the count. The jump event carries the number
 * of jumps made since the last landing before this one, and is raised before the count goes up.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class PlayerJump : MonoBehaviour
{
    private const int kMaxNumberOfJumps = 2;
    private const float kMaxLandingAngle = 80f;

    public event Action<int> PlayerDidJumpEvent;
    public event Action PlayerDidFinishJumpEvent;

    [SerializeField]
    private GroundedCheck _groundedCheck;

    [SerializeField]
    private float _jumpVelocity = 5f;

    [SerializeField]
    private float _doubleJumpVelocity = 4.5f;

    [SerializeField]
    private float _holdAcceleration = 12f;

    [SerializeField]
    private float _maxHoldDuration = 0.25f;

    private Rigidbody2D _rigidbody2D;
    private GameControlsManager _gameControlsManager;

    private int _numberOfJumpsSinceGrounded;
    private bool _isJumping;
    private float _remainingHoldTime;

    #region External
    public int NumberOfJumpsSinceGrounded
    {
        get
        {
            return _numberOfJumpsSinceGrounded;
        }
    }

    public bool IsJumping
    {
        get
        {
            return _isJumping;
        }
    }
    #endregion

    #region Init
    private void Awake()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();

        _groundedCheck.GroundCollisionEnterEvent += HandleGroundCollisionEnterEvent;
    }

    private void Start()
    {
        _gameControlsManager = Singleton<GameControlsManager>.Instance;
        _gameControlsManager.JumpButtonWasPressedEvent += HandleJumpButtonWasPressedEvent;
    }
    #endregion

    #region Internal
    private void FixedUpdate()
    {
        if (_remainingHoldTime > 0f)
        {
            if (_gameControlsManager.JumpButtonIsHeld && _rigidbody2D.velocity.y > 0f)
            {
                _rigidbody2D.velocity += new Vector2(0f, _holdAcceleration * Time.fixedDeltaTime);
                _remainingHoldTime -= Time.fixedDeltaTime;
            }
            else
            {
                _remainingHoldTime = 0f;
            }
        }
    }

    private void HandleJumpButtonWasPressedEvent()
    {
        if (_numberOfJumpsSinceGrounded >= kMaxNumberOfJumps)
        {
            return;
        }

        Vector2 velocity = _rigidbody2D.velocity;
        velocity.y = _numberOfJumpsSinceGrounded == 0 ? _jumpVelocity : _doubleJumpVelocity;
        _rigidbody2D.velocity = velocity;

        _remainingHoldTime = _maxHoldDuration;
        _isJumping = true;

        if (PlayerDidJumpEvent != null)
        {
            PlayerDidJumpEvent(_numberOfJumpsSinceGrounded);
        }

        _numberOfJumpsSinceGrounded++;
    }

    private void HandleGroundCollisionEnterEvent(CastHitInfo2D castHitInfo, Vector2 velocity, int numberOfTouchingGrounds)
    {
        if (Vector2.Angle(castHitInfo.normal, Vector2.up) >= kMaxLandingAngle)
        {
            return;
        }

        _numberOfJumpsSinceGrounded = 0;
        _remainingHoldTime = 0f;

        if (_isJumping)
        {
            _isJumping = false;

            if (PlayerDidFinishJumpEvent != null)
            {
                PlayerDidFinishJumpEvent();
            }
        }
    }
    #endregion
}
