/*
 * Emits one particle at the player's position each time SpeedUpPickupPlayerBoost raises its
 * skating-finished event. Its size, lifetime and colour are fixed once in Start.
 */
using UnityEngine;

public class SkatingRunningSwitchEffect : MonoBehaviour
{
    [SerializeField]
    private SpeedUpPickupPlayerBoost _speedUpPickupPlayerBoost;

    [SerializeField]
    private ParticleSystem _switchToRunningPS;

    [SerializeField]
    private float _switchToRunningParticleSize = 2f;
    [SerializeField]
    private float _switchToRunningParticleLifeTime = 1f;
    [SerializeField]
    private Color _switchToRunningParticleColor = Color.white;

    [SerializeField]
    private Transform _playerTransform;

    private ParticleSystem.EmitParams _emitParams;

    private void Start()
    {
        _emitParams = new ParticleSystem.EmitParams();
        _emitParams.startSize = _switchToRunningParticleSize;
        _emitParams.startLifetime = _switchToRunningParticleLifeTime;
        _emitParams.startColor = _switchToRunningParticleColor;

        // Subscribing after the emit settings are built means the handler only runs with them set.
        _speedUpPickupPlayerBoost.SkatingDidFinishEvent += HandleSkatingDidFinishEvent;
    }

    private void HandleSkatingDidFinishEvent()
    {
        _emitParams.position = _playerTransform.position;

        _switchToRunningPS.Emit(_emitParams, 1);
    }
}
