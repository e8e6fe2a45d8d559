/*
 * Starts its particle system in Start. Then, on each physics step while GroundedCheck reports
 * ground flatter than 40 degrees, it emits one white particle (size 1, lifetime 0.7) at the ground
 * hit point.
 */
using UnityEngine;

/*
 * Small smoke on charcter stepping the ground
 */
[RequireComponent(typeof(ParticleSystem))]
public class GroundMovementPS : MonoBehaviour
{
    [SerializeField]
    private GroundedCheck _groundCheck;

    private ParticleSystem _particleSystem;
    private int _numberOfConsecutivePossiteveGroundChecks;

    private ParticleSystem.EmitParams _emitParams;

    private void Awake ()
    {
        _particleSystem = GetComponent<ParticleSystem>();

        _emitParams = new ParticleSystem.EmitParams();
        _emitParams.startSize = 1.0f;
        _emitParams.startLifetime = 0.7f;
        _emitParams.startColor = Color.white;
    }

    void Start ()
    {
        _particleSystem.Play();
    }

    private void FixedUpdate()
    {
        if (_groundCheck.IsGrounded && Vector3.Angle(_groundCheck.GroundNormal, Vector3.up) < 40.0f)
        {
            // Lifted 0.03 along the normal so the puff sits just above the surface.
            _emitParams.position = _groundCheck.GroundHitPos + _groundCheck.GroundNormal * 0.03f;
            _particleSystem.Emit(_emitParams, 1);
        }
    }
}
