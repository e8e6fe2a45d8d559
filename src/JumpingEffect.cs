/*
 * Emits one particle at the player's position whenever PlayerJump raises its jump event. It uses
 * the first particle system and size when the jump count read from PlayerJump is zero, and the
 * second pair otherwise.
 */
using UnityEngine;

public class JumpingEffect : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem _jump0PS;
    [SerializeField]
    private ParticleSystem _jump1PS;

    [SerializeField]
    private PlayerJump _playerJump;
    [SerializeField]
    private Transform _playerTransform;

    [SerializeField]
    private float _jump0ParticleSize = 1f;
    [SerializeField]
    private float _jump1ParticleSize = 1f;
    [SerializeField]
    private float _lifeTime = 1f;
    [SerializeField]
    private Color _color = Color.white;

    private ParticleSystem.EmitParams _emitParams0;
    private ParticleSystem.EmitParams _emitParams1;

    private void Start()
    {
        _playerJump.PlayerDidJumpEvent += HandlePlayerDidJumpEvent;

        // The emit settings are built once and reused, and only the position changes per jump.
        _emitParams0 = new ParticleSystem.EmitParams();
        _emitParams0.startSize = _jump0ParticleSize;
        _emitParams0.startLifetime = _lifeTime;
        _emitParams0.startColor = _color;
        _emitParams1 = new ParticleSystem.EmitParams();
        _emitParams1.startSize = _jump1ParticleSize;
        _emitParams1.startLifetime = _lifeTime;
        _emitParams1.startColor = _color;
    }

    private void HandlePlayerDidJumpEvent(int numberOfJumpsSinceGrounded)
    {
        // The count is read from _playerJump when the event fires; the handler's argument is not
        // used.
        if (_playerJump.NumberOfJumpsSinceGrounded == 0)
        {
            _emitParams0.position = _playerTransform.position;
            _jump0PS.Emit(_emitParams0, 1);
        }
        else
        {
            _emitParams1.position = _playerTransform.position;
            _jump1PS.Emit(_emitParams1, 1);
        }
    }
}
