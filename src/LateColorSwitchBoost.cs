/*
 * A switch made in the air to the colour of the ground the player then lands on, at most
 * _maxSwitchTimeBeforeLanding seconds before landing, boosts the player forward and raises the
 * event.
 */
using System;
using UnityEngine;

public class LateColorSwitchBoost : MonoBehaviour
{
    public event Action LateColorSwitchBoostEvent;

    [SerializeField]
    private PlayerColor _playerColor;

    [SerializeField]
    private GroundedCheck _groundedCheck;

    [SerializeField]
    private PlayerMovement _playerMovement;

    [SerializeField]
    private float _maxSwitchTimeBeforeLanding = 0.15f;

    [SerializeField]
    private float _boost = 2f;

    private float _switchTime = float.MinValue;

    private void Awake()
    {
        _playerColor.PlayerColorDidChangeEvent += HandlePlayerColorDidChangeEvent;
        _groundedCheck.GroundCollisionEnterEvent += HandleGroundCollisionEnterEvent;
    }

    private void HandlePlayerColorDidChangeEvent(ChameleonColor color, bool initialChange)
    {
        if (!initialChange && !_groundedCheck.IsGrounded)
        {
            _switchTime = Time.time;
        }
    }

    private void HandleGroundCollisionEnterEvent(CastHitInfo2D castHitInfo, Vector2 velocity, int numberOfTouchingGrounds)
    {
        // Only a landing from the air, on ground of the colour switched to.
        if (numberOfTouchingGrounds == 1 && Time.time - _switchTime <= _maxSwitchTimeBeforeLanding &&
            PlayerController.GroundColorForTag(castHitInfo.colliderTag) == _playerColor.CurrentColor)
        {
            _switchTime = float.MinValue;

            _playerMovement.BoostVelocity(new Vector2(_boost, 0f));

            if (LateColorSwitchBoostEvent != null)
            {
                LateColorSwitchBoostEvent();
            }
        }
    }
}
