/*
 * Reads ground state from GroundedCheck and velocity from the Rigidbody2D each frame and turns
 * them into smoothed Animator parameters. Jump and skating events from PlayerJump and
 * SpeedUpPickupPlayerBoost drive a one-shot jump flag and the running/skating switch. Parameter
 * names are hashed once in Awake, and handlers are attached in OnEnable and detached in OnDisable.
 * The jump flag is set by the event and cleared in LateUpdate, so it is raised only for the frame
 * the jump arrived in.
 */
using UnityEngine;

/*
 * - Switches skating/running state
 * - Drives the character animator parameters
*/
[RequireComponent(typeof(Animator))]
public class CharacterAnimsController : MonoBehaviour
{
    public enum CharacterAnimTypeEnum
    {
        Undefined = 0,
        Running,
        Skating
    }

    [SerializeField]
    private GroundedCheck _groundCheck;

    [SerializeField]
    private PlayerJump _playerJump;

    [SerializeField]
    private Rigidbody2D _playerRigidBody;

    [SerializeField]
    private SpeedUpPickupPlayerBoost _speedUpPickupPlayerBoost;

    [SerializeField]
    private GameObject _skateGO;

    [SerializeField]
    private float _jumpParamScale = 0.2f;

    [SerializeField]
    private float _velocitySmooth = 2.0f;

    [SerializeField]
    private float _normalXVelocity = 4.0f;

    private Animator _animator;

    private int _jumpParamID;
    private int _floorGroundedID;
    private int _jumpID;
    private int _ceilingHitID;
    private int _skateAngleID;
    private int _switchToRunningID;
    private int _switchToSkatingID;
    private int _runningSpeedID;
    private int _runningCycleOffsetID;

    private float _smoothVelocityY;
    private float _smoothSkateAngle;

    /// <summary>
    /// Starts as Undefined, so the first switch to either Running or Skating always fires its
    /// trigger.
    /// </summary>
    private CharacterAnimTypeEnum _characterAnimType = CharacterAnimTypeEnum.Undefined;

    // - - - 

    private CharacterAnimTypeEnum CharacterAnimType
    {
        set
        {
			// Assigning the current type returns here, so repeated skating start or finish events
			// neither retrigger the animator nor toggle the skate object again.
			if (_characterAnimType == value) {
				return;
			}

            if (value == CharacterAnimTypeEnum.Running)
            {
                _skateGO.SetActive(false);
                _animator.SetTrigger(_switchToRunningID);
            }
            else if (value == CharacterAnimTypeEnum.Skating)
            {
                _skateGO.SetActive(true);
                _animator.SetTrigger(_switchToSkatingID);
            }

            _characterAnimType = value;
        }
    }

    // - - -

    private void Awake()
    {
        _animator = GetComponent<Animator>();

        _jumpParamID = Animator.StringToHash("JumpParam");
        _floorGroundedID = Animator.StringToHash("FloorGrounded");
        _jumpID = Animator.StringToHash("Jump");
        _ceilingHitID = Animator.StringToHash("CeilingHit");
        _skateAngleID = Animator.StringToHash("SkateAngle");
        _switchToRunningID = Animator.StringToHash("SwitchToRunning");
        _switchToSkatingID = Animator.StringToHash("SwitchToSkating");
        _runningSpeedID = Animator.StringToHash("RunningSpeed");

        // 0.5 is the neutral skate angle, the value the parameter eases back to while airborne.
        _smoothSkateAngle = 0.5f;
    }

    private void OnEnable() {

        _playerJump.PlayerDidJumpEvent += HandlePlayerDidJumpEvent;

        _speedUpPickupPlayerBoost.SkatingDidStartEvent += HandleSkatingDidStartEvent;
        _speedUpPickupPlayerBoost.SkatingDidFinishEvent += HandleSkatingDidFinishEvent;
    }

    private void OnDisable()
    {
        _playerJump.PlayerDidJumpEvent -= HandlePlayerDidJumpEvent;

        _speedUpPickupPlayerBoost.SkatingDidStartEvent -= HandleSkatingDidStartEvent;
        _speedUpPickupPlayerBoost.SkatingDidFinishEvent -= HandleSkatingDidFinishEvent;
    }

    private void Update()
    {
        // - - Skate angle

        bool groundIsRampPositiveAngle = false;
        bool groundIsRampCeiling = false;

        if (_groundCheck.IsGrounded)
        {
			var groundNormal = (Vector3)_groundCheck.GroundNormal;
			float rampAngle = Vector2.Angle(groundNormal, Vector2.up);

            // Slopes under 46 degrees count as floor and over 120 degrees as ceiling; in between,
            // the smoothed angle keeps its last value.
            groundIsRampPositiveAngle = rampAngle < 46f;
            groundIsRampCeiling = rampAngle > 120f;

            if (groundIsRampPositiveAngle)
            {
                if (groundNormal.x < 0.0f) {
                    // A 30 degree slope whose normal leans left targets 0.5 + 30/90 ≈ 0.83, one
                    // leaning right targets ≈ 0.17; each frame the lerp covers a fraction
                    // deltaTime * 6 of the gap.
                    _smoothSkateAngle = Mathf.Lerp(_smoothSkateAngle, Mathf.Clamp01(0.5f + (rampAngle / 90.0f)), Time.deltaTime * 6f);
                } else {
                    _smoothSkateAngle = Mathf.Lerp(_smoothSkateAngle, Mathf.Clamp01(0.5f - (rampAngle / 90.0f)), Time.deltaTime * 6f);
                }
            }
        }
        else
        {
            _smoothSkateAngle = Mathf.Lerp(_smoothSkateAngle, 0.5f, Time.deltaTime * 6f);
        }

        _animator.SetFloat(_skateAngleID, _smoothSkateAngle);

        _animator.SetBool(_ceilingHitID, groundIsRampCeiling);

        // - - Animator flags

        _animator.SetBool(_floorGroundedID, groundIsRampPositiveAngle);

        _smoothVelocityY = Mathf.Lerp(_smoothVelocityY, _playerRigidBody.velocity.y, Time.deltaTime * _velocitySmooth);
        // With scale 0.2, rising at 2.5 gives 0, standing still gives 0.5 and falling at 2.5 gives
        // 1.
        _animator.SetFloat(_jumpParamID, Mathf.Clamp01(-_smoothVelocityY * _jumpParamScale + 0.5f));

        // Horizontal speed relative to _normalXVelocity: 4 gives 1, 8 is capped at 1.5, and 0 or
        // backwards stays at 0.05.
        _animator.SetFloat(_runningSpeedID, Mathf.Clamp(_playerRigidBody.velocity.x / _normalXVelocity, 0.05f, 1.5f));
    }

    private void LateUpdate() 
    {
        // Reset jump bool at the end of each frame
        _animator.SetBool(_jumpID, false);
    }
  
    // - - -

    private void HandlePlayerDidJumpEvent(int numberOfJumpsSinceGround) {
		_animator.SetBool(_jumpID, true);
    }

    // SpeedUpPickupPlayerBoost events

    private void HandleSkatingDidFinishEvent()
    {
        CharacterAnimType = CharacterAnimTypeEnum.Running;
    }

    private void HandleSkatingDidStartEvent()
    {
        CharacterAnimType = CharacterAnimTypeEnum.Skating;
    }
}
