/*
 * The player's body. Platforms are tagged with the colour they have ("Red" or "Blue"); landing on
 * or touching ground of the other colour than the player's, switching colour while standing on
 * such ground, touching surfaces with different tags at once, or falling below _minHeight is
 * deadly: the ground death effect plays at the hit (for a ground), the body stops, and the event
 * is raised once. Teleport (for a respawn) moves the body there at rest, lets it run again (and
 * die again after the next physics step) and raises its event. LateColorSwitchBoost's boost is
 * relayed as this controller's event.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class PlayerController : MonoBehaviour
{
    private const string kRedGroundTag = "Red";
    private const string kBlueGroundTag = "Blue";

    public event Action PlayerDidTeleportEvent;
    public event Action PlayerDidPerformLateColorSwitchBoostEvent;
    public event Action<PlayerController> PlayerDidHitDeadlyElementEvent;

    [SerializeField]
    private GroundedCheck _groundedCheck;

    [SerializeField]
    private PlayerColor _playerColor;

    [SerializeField]
    private PlayerMovement _playerMovement;

    [SerializeField]
    private LateColorSwitchBoost _lateColorSwitchBoost;

    [SerializeField]
    private GroundDeathEffect _groundDeathEffect;

    [SerializeField]
    private float _minHeight = -5f;

    private Rigidbody2D _rigidbody2D;
    private bool _dead;

    #region External
    // The colour a ground's tag names; Undefined for other tags.
    public static ChameleonColor GroundColorForTag(string groundTag)
    {
        if (groundTag == kRedGroundTag)
        {
            return ChameleonColor.Red;
        }
        if (groundTag == kBlueGroundTag)
        {
            return ChameleonColor.Blue;
        }
        return ChameleonColor.Undefined;
    }

    public void Teleport(Vector3 position)
    {
        _rigidbody2D.position = position;
        _rigidbody2D.velocity = Vector2.zero;

        _playerMovement.enabled = true;
        StartCoroutine(ReviveAfterPhysicsStepCoroutine());

        if (PlayerDidTeleportEvent != null)
        {
            PlayerDidTeleportEvent();
        }
    }
    #endregion

    #region Init
    private void Awake()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();

        _groundedCheck.GroundCollisionEnterEvent += HandleGroundCollisionEnterEvent;
        _groundedCheck.TouchingMultipleSurfacesWithDifferentTagsEvent += HandleTouchingMultipleSurfacesWithDifferentTagsEvent;
        _playerColor.PlayerColorDidChangeEvent += HandlePlayerColorDidChangeEvent;

        _lateColorSwitchBoost.LateColorSwitchBoostEvent += () =>
        {
            if (PlayerDidPerformLateColorSwitchBoostEvent != null)
            {
                PlayerDidPerformLateColorSwitchBoostEvent();
            }
        };
    }
    #endregion

    #region Internal
    private void FixedUpdate()
    {
        if (!_dead && _rigidbody2D.position.y < _minHeight)
        {
            Die();
        }
    }

    private void HandleGroundCollisionEnterEvent(CastHitInfo2D castHitInfo, Vector2 velocity, int numberOfTouchingGrounds)
    {
        if (IsDeadlyGround(castHitInfo.colliderTag))
        {
            DieOnGround(castHitInfo.pos, castHitInfo.normal, velocity);
        }
    }

    private void HandleTouchingMultipleSurfacesWithDifferentTagsEvent()
    {
        DieOnGround(_groundedCheck.GroundHitPos, _groundedCheck.GroundNormal, _rigidbody2D.velocity);
    }

    private void HandlePlayerColorDidChangeEvent(ChameleonColor color, bool initialChange)
    {
        if (_groundedCheck.IsGrounded && IsDeadlyGround(_groundedCheck.GroundTag))
        {
            DieOnGround(_groundedCheck.GroundHitPos, _groundedCheck.GroundNormal, _rigidbody2D.velocity);
        }
    }

    private bool IsDeadlyGround(string groundTag)
    {
        ChameleonColor groundColor = GroundColorForTag(groundTag);
        return groundColor != ChameleonColor.Undefined && groundColor != _playerColor.CurrentColor;
    }

    private void DieOnGround(Vector2 groundHitPos, Vector2 groundNormal, Vector2 velocity)
    {
        if (_dead)
        {
            return;
        }

        _groundDeathEffect.Present(_playerColor.CurrentColor, groundHitPos, groundNormal, velocity);
        Die();
    }

    // The contacts where the body died end only in the next physics step, which may report the new
    // ones first: what the body touched before the teleport must not kill it again.
    private IEnumerator ReviveAfterPhysicsStepCoroutine()
    {
        yield return new WaitForFixedUpdate();
        _dead = false;
    }

    private void Die()
    {
        _dead = true;

        // The body rests where it died until the respawn teleports it.
        _playerMovement.enabled = false;
        _rigidbody2D.velocity = Vector2.zero;

        if (PlayerDidHitDeadlyElementEvent != null)
        {
            PlayerDidHitDeadlyElementEvent(this);
        }
    }
    #endregion
}
