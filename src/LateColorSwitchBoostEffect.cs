/*
 * On each LateColorSwitchBoost event, starts a coroutine that emits white particles near the
 * player for _duration seconds, one on every third physics step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LateColorSwitchBoostEffect : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem _particleSystem;

    [SerializeField]
    private LateColorSwitchBoost _lateColorSwitchBoost;
    [SerializeField]
    private Rigidbody2D _playerRigidbody2D;

    [SerializeField]
    private float _size = 4f;
    [SerializeField]
    private float _lifeTime = 0.8f;
    [SerializeField]
    private float _offsetXMul = 0.1f;

    [SerializeField]
    private float _duration = 0.2f;

    private ParticleSystem.EmitParams _emitParams;

    private void Start()
    {
        _emitParams = new ParticleSystem.EmitParams();
        _emitParams.startSize = _size;
        _emitParams.startLifetime = _lifeTime;
        _emitParams.startColor = Color.white;

        _lateColorSwitchBoost.LateColorSwitchBoostEvent += HandleLateColorSwitchBoostEvent;
    }

    private void HandleLateColorSwitchBoostEvent()
    {
        StartCoroutine(SpawnParticles());
    }

    private IEnumerator SpawnParticles()
    {
        float elapsedTime = 0f;
        float i = 0f;
        YieldInstruction yieldInstruction = new WaitForFixedUpdate();
        while (elapsedTime < _duration)
        {
            if (i == 0f)
            {
                // The particle is placed ahead of the player by velocity times _offsetXMul, so
                // velocity (10,0) with 0.1 puts it 1 unit ahead.
                _emitParams.position = _playerRigidbody2D.position + _playerRigidbody2D.velocity * _offsetXMul;
                _emitParams.velocity = Random.onUnitSphere;
                _particleSystem.Emit(_emitParams, 1);
            }
            // i cycles through 0, 1 and 2. With a 0.02 s step and 0.2 s duration the loop runs 10
            // times and emits 4 particles.
            i = (i + 1f) % 3f;
            elapsedTime += Time.fixedDeltaTime;
            yield return yieldInstruction;
        }
    }
}
