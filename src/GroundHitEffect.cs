/*
 * On every new ground contact reported by GroundedCheck, emits smoke at the contact point and
 * spawns debris in the player's current color, both scaled by the impact power.
 */
using UnityEngine;

public class GroundHitEffect : MonoBehaviour
{
    [SerializeField]
    private PlayerColor _playerColor;
    
    [SerializeField]
    private GroundedCheck _groundedCheck;

    [SerializeField]
    private ParticleSystem _smokePS;

    [SerializeField]
    private GroundHitDebrisManager _groundHitDebrisManager;

    private void Awake ()
    {
        _groundedCheck.GroundCollisionEnterEvent += HandleGroundCollisionEnterEvent;
    }

    private void HandleGroundCollisionEnterEvent(CastHitInfo2D castHitInfo, Vector2 rigidbody2DVelocity,
        int numberOfTouchingGrounds)
    {
        var pos = castHitInfo.pos;
        var normal = castHitInfo.normal;
        // Power is the speed into the surface, from the velocity GroundedCheck passes, capped at
        // 6.
        float power = Mathf.Clamp(Mathf.Abs(Vector2.Dot(rigidbody2DVelocity, normal)), 0.0f, 6f);

        _smokePS.transform.localPosition = pos;
        // Power 2 or below gives 2 particles, 3 gives 4, and 3.5 or more reaches the cap of 6.
        int numberOfParticles = Mathf.Clamp(Mathf.FloorToInt(Mathf.Max(power - 2.0f, 0.0f) * 4.0f), 2, 6);
        _smokePS.Emit(numberOfParticles);

        _groundHitDebrisManager.SpawnGroundDebris(_playerColor.CurrentColor, pos, normal, power, rigidbody2DVelocity);
    }
}
