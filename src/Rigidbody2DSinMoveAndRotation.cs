/*
 * Moves this Rigidbody2D along _offset and turns it by up to _rotationOffset degrees around its
 * start pose. The phase is a cosine of the player's x distance from the start or, when
 * _usePlayerDistance is off, of the time since level load.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Rigidbody2DSinMoveAndRotation : MonoBehaviour
{
	[SerializeField]
    private Vector3 _offset;
	[SerializeField]
    private float _speed = 1f;
	[SerializeField]
	private float _timingOffset;
	[SerializeField]
	private float _rotationOffset;

	[SerializeField]
	private bool _usePlayerDistance = true;

	private Rigidbody2D _rigidbody2D;
	private Rigidbody2D _playerRigidbody2D;
	private Vector3 _startPos;
	private float _startRotation;
	private float _transformedTimeOffset;

	private void Start()
	{
		_rigidbody2D = GetComponent<Rigidbody2D>();
		_playerRigidbody2D = Singleton<MainGameParts>.Instance._playerRigidbody2D;
        _startPos = transform.localPosition;
		_startRotation = _rigidbody2D.rotation;
	}

	private void FixedUpdate()
	{
		float cos = 0f;
		if (_usePlayerDistance)
		{
			float xPos = _playerRigidbody2D.position.x - _startPos.x;
		 	cos = Mathf.Cos(xPos * Mathf.PI * 2f * _speed + Mathf.PI * _timingOffset);
		}
		else
		{
			cos = Mathf.Cos(Time.timeSinceLevelLoad * Mathf.PI * 2f * _speed + Mathf.PI * _timingOffset);
		}

		// Position and rotation share one cos value. At cos -1 the body sits at start minus
		// _offset with its start rotation minus _rotationOffset.
		_rigidbody2D.MovePosition(_startPos + cos * _offset);
		_rigidbody2D.MoveRotation(_startRotation + cos * _rotationOffset);
	}
}
