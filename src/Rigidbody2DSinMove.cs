/*
 * Swings this Rigidbody2D along _offset around its start position. The cosine phase comes from the
 * player's x distance to that start, so the motion follows the player's progress rather than time.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Rigidbody2DSinMove : MonoBehaviour
{
	[SerializeField]
    private Vector3 _offset;
	[SerializeField]
    private float _speed = 1f;
	[SerializeField]
	private float _timingOffset;

	private Rigidbody2D _rigidbody2D;
	private Rigidbody2D _playerRigidbody2D;
	private Vector3 _startPos;
	private float _transformedTimeOffset;

	private void Start()
	{
		_rigidbody2D = GetComponent<Rigidbody2D>();
		_playerRigidbody2D = Singleton<MainGameParts>.Instance._playerRigidbody2D;
        _startPos = transform.localPosition;
		
	}

	private void FixedUpdate()
	{
		float xPos = _playerRigidbody2D.position.x - _startPos.x;
        // _speed is cycles per unit of player x, and _timingOffset 1 shifts the phase by half a
        // cycle.
        _rigidbody2D.MovePosition(_startPos + Mathf.Cos(xPos * Mathf.PI * 2f * _speed + Mathf.PI * _timingOffset) * _offset);
	}
}
