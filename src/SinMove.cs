/*
 * Each LateUpdate, moves this transform along _offset around its start local position by a cosine
 * of the player's x distance from that start.
 */
using UnityEngine;

public class SinMove : MonoBehaviour
{
	public Vector3 _offset;
    public float _speed = 1f;
	public float _timingOffset;

	private Transform _transform;
	private Transform _playerTransform;
	private Vector3 _startPos;
	private float _transformedTimeOffset;

	private void Start()
	{
		_transform = transform;
		_playerTransform = Singleton<MainGameParts>.Instance._playerRigidbody2D.transform;
		_startPos = _transform.localPosition;
	}

	private void LateUpdate()
	{
		float xPos = _playerTransform.position.x - _startPos.x;
        _transform.localPosition = _startPos + Mathf.Cos(xPos * Mathf.PI * 2f * _speed + Mathf.PI * _timingOffset) * _offset;
	}
}
