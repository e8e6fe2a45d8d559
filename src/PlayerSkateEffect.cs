/*
 * Emits coloured particles behind a rigidbody-driven player on every physics step: flying
 * particles while jumping in the air, and ground sparks while grounded on a slope under 45
 * degrees. FixedUpdate reads the jump, grounded and colour state from the referenced components
 * and picks one of five modes. It tints the matching emit parameters between the blue or red
 * material colour and a high-speed colour according to speed. It then emits at a fixed interval
 * along the path from the last step's position to this one. Two time accumulators carry leftover
 * interval between steps, and the previous position is saved at the end of every step.
 */
using UnityEngine;

public class PlayerSkateEffect : MonoBehaviour {
    /// <summary>
    /// Only one mode is active per step: Red and Blue drive the flying system, and the two Ground
    /// variants drive the ground system.
    /// </summary>
    private enum SkateParticlesType {None, Red, Blue, RedGround, BlueGround};
    
    [SerializeField] private ParticleSystem _flyingParticleSystem;
    [SerializeField] private ParticleSystem _groundParticleSystem;
    
    [SerializeField] private Rigidbody2D _playerRigidbody2D;
    [SerializeField] private Transform _anchorTransform;
    
    [SerializeField] private GroundedCheck _groundedCheck;
    [SerializeField] private PlayerJump _playerJump;
    [SerializeField] private PlayerColor _playerColor;
    
    /// <summary>
    /// Seconds of physics time between emitted particles; smaller values give denser streams.
    /// </summary>
    [SerializeField] private float _groundParticlesGenerationInterval = 0.01f;
    [SerializeField] private float _flyingParticlesGenerationInterval = 0.008f;
    
    // Skate state
    private SkateParticlesType _skateParticlesType;
    
    // Old fow
    private Vector2 _prevPlayerRigidbody2DPos;
    
    // Color
    [SerializeField] private Material _blueMaterial;
    [SerializeField] private Material _redMaterial;
    
    [SerializeField] private float _colorSpeedOffset = -1f;
    [SerializeField] private float _colorSpeedMul = 1f;
    
    [SerializeField] private Color _highSpeedColor = Color.white;
    
    private Color _blueColor;
    private Color _redColor;
    
    // Emiting particles
    private float _groundPSTimeAccumulator;
    /// <summary>
    /// Each accumulator holds the time offset inside the current step of the next particle. The
    /// emit loop runs while it is below deltaTime, and the step's length is subtracted afterwards.
    /// </summary>
    private float _flyingPSTimeAccumulator;
    
    private ParticleSystem.EmitParams _flyingPSEmitParams;
    private ParticleSystem.EmitParams _groundPSEmitParams;
    
    
    /// <summary>
    /// Material colours are copied once here, so later changes to the materials do not retint
    /// particles. The -Z rotation axis keeps the random rotations below in the 2D plane.
    /// </summary>
    private void Awake() {
        _blueColor = _blueMaterial.color;
        _redColor = _redMaterial.color;
        
        _flyingPSEmitParams = new ParticleSystem.EmitParams();
        _flyingPSEmitParams.axisOfRotation = new Vector3(0f, 0f, -1f);
        _flyingPSEmitParams.startColor = Color.white;
        _flyingPSEmitParams.startLifetime = 0.6f;
        
        _groundPSEmitParams = new ParticleSystem.EmitParams();
        _groundPSEmitParams.axisOfRotation = new Vector3(0f, 0f, -1f);
        _groundPSEmitParams.startColor = Color.white;
        
        // Seeding the previous position keeps the first step's interpolation from starting at the
        // world origin.
        _prevPlayerRigidbody2DPos = _playerRigidbody2D.position;
    }
    
    private void FixedUpdate() {
        Vector2 currPlayerRigidbody2DPos = _playerRigidbody2D.position;
        Vector2 playerVelocity = _playerRigidbody2D.velocity;
        
        // Offset from the rigidbody to the anchor. It is added to every interpolated position, so
        // particles appear at the anchor rather than at the body's position.
        Vector3 anchorCorrection = _anchorTransform.position - (Vector3)currPlayerRigidbody2DPos;
        
        float deltaTime = Time.fixedDeltaTime;
        
        // Update ski state
        if (_playerJump.IsJumping && !_groundedCheck.IsGrounded) {
            _skateParticlesType = _playerColor.CurrentColor == ChameleonColor.Blue ? SkateParticlesType.Blue : SkateParticlesType.Red;
            // Pinning the idle accumulator at deltaTime means its loop emits nothing on the step
            // its mode is entered. After the subtraction it restarts at 0 on the next step, so a
            // stream never resumes with a stale offset.
            _groundPSTimeAccumulator = deltaTime;
        }
        else if (_groundedCheck.IsGrounded && Vector2.Angle(_groundedCheck.GroundNormal, Vector2.up) < 45f) {
            
            // Skate sparks
            _skateParticlesType = _playerColor.CurrentColor == ChameleonColor.Blue ? SkateParticlesType.BlueGround : SkateParticlesType.RedGround;
            _flyingPSTimeAccumulator = deltaTime;
        }
        else {
            // Steep ground, or neither jumping in the air nor grounded: no particles, and both
            // accumulators are pinned.
            _skateParticlesType = SkateParticlesType.None;
            _flyingPSTimeAccumulator = deltaTime;
            _groundPSTimeAccumulator = deltaTime;
        }
        
        // Interpolate color
        switch (_skateParticlesType) {
            case SkateParticlesType.Blue: {
                // Blend t = clamp01((speed + _colorSpeedOffset) * _colorSpeedMul). With the
                // defaults -1 and 1, speed 1 gives the base colour, 1.5 gives halfway, and 2 or
                // more gives the full high-speed colour.
                _flyingPSEmitParams.startColor = Color.Lerp(_blueColor, _highSpeedColor, Mathf.Clamp01((playerVelocity.magnitude + _colorSpeedOffset) * _colorSpeedMul));
            }
            break;

            case SkateParticlesType.Red: {
                _flyingPSEmitParams.startColor = Color.Lerp(_redColor, _highSpeedColor, Mathf.Clamp01((playerVelocity.magnitude + _colorSpeedOffset) * _colorSpeedMul));
            }
            break;
            
            case SkateParticlesType.BlueGround: {
                _groundPSEmitParams.startColor = Color.Lerp(_blueColor, _highSpeedColor, Mathf.Clamp01((playerVelocity.magnitude + _colorSpeedOffset) * _colorSpeedMul));
            }
            break;

            case SkateParticlesType.RedGround: {
                _groundPSEmitParams.startColor = Color.Lerp(_redColor, _highSpeedColor, Mathf.Clamp01((playerVelocity.magnitude + _colorSpeedOffset) * _colorSpeedMul));
            }
            break;

            default: break;
        }
        
        // Emit particles
        if (_skateParticlesType == SkateParticlesType.Blue || _skateParticlesType == SkateParticlesType.Red) {
            
            // Example with deltaTime 0.02 and the 0.008 interval, starting at 0: particles appear
            // at fractions 0, 0.4 and 0.8 of the way from the previous to the current position.
            // The accumulator ends at 0.024 and carries 0.004 into the next step.
            while (_flyingPSTimeAccumulator < deltaTime) {
                _flyingPSEmitParams.startSize = Random.Range(0.3f, 0.4f);
                _flyingPSEmitParams.rotation = Random.Range(-90f, 90f);
                
                _flyingPSEmitParams.position = (Vector3)Vector2.Lerp(_prevPlayerRigidbody2DPos, currPlayerRigidbody2DPos, _flyingPSTimeAccumulator / deltaTime) + anchorCorrection;
                
                _flyingParticleSystem.Emit(_flyingPSEmitParams, 1);
                
                _flyingPSTimeAccumulator += _flyingParticlesGenerationInterval;
            }
            
            _flyingPSTimeAccumulator -= deltaTime;
        }
        // Emit ground particles
        else if (_skateParticlesType == SkateParticlesType.BlueGround || _skateParticlesType == SkateParticlesType.RedGround) {
            
            // Apply ground particles if speed high enough
            if (playerVelocity.x > 1.5f) {
                
                // Runs only when x velocity exceeds 1.5. Below that the accumulator is left
                // untouched, so emission later resumes from the held offset.
                while (_groundPSTimeAccumulator < deltaTime) {
                    // One random factor sets each spark's lifetime, sideways speed and upward
                    // speed together. At x speed 10 and factor 0.8, a spark lives 0.56 s with
                    // velocity (2.4, 0.88).
                    float newSpeedMul = Random.Range(0.6f, 1f);
                    
                    _groundPSEmitParams.startLifetime = newSpeedMul * 0.7f;
                    _groundPSEmitParams.startSize = Random.Range(0.15f, 0.25f);
                    _groundPSEmitParams.rotation = Random.Range(-90f, 90f);
                    _groundPSEmitParams.velocity = new Vector3(playerVelocity.x * 0.3f * newSpeedMul, newSpeedMul * 1.1f);
                    
                    _groundPSEmitParams.position = (Vector3)Vector2.Lerp(_prevPlayerRigidbody2DPos, currPlayerRigidbody2DPos, _groundPSTimeAccumulator / deltaTime) + anchorCorrection;
                
                    _groundParticleSystem.Emit(_groundPSEmitParams, 1);
                    
                    _groundPSTimeAccumulator += _groundParticlesGenerationInterval;
                }
                
                _groundPSTimeAccumulator -= deltaTime;
            }
        }
        
        // Save old position
        _prevPlayerRigidbody2DPos = currPlayerRigidbody2DPos;
    }
}
