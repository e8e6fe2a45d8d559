using UnityEngine;

/*
 * Move jump effect Particle System below character feet each time a jump is present
 */
[RequireComponent(typeof(ParticleSystem))]
public class JumpPS : MonoBehaviour
{
    public PlayerJump _playerJump;
    public Transform _playerTransform;

    private ParticleSystem _particleSystem;

	private void Start()
    {
		_particleSystem = GetComponent<ParticleSystem>();

        _playerJump.PlayerDidJumpEvent += delegate(int numberOfJumpsFromLastGround) 
        {
            _particleSystem.transform.position = _playerTransform.position;
            _particleSystem.Emit(1);
        };
    }
}
