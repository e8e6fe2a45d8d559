/*
 * Each LateUpdate, pitches the camera toward the player by easing a stored angle toward a clamped
 * target angle.
 */
using UnityEngine;

public class GameCameraAngle : MonoBehaviour
{
	[SerializeField]
	private Transform _playerTransform;

	[SerializeField]
    private float _minAngle = -10f;
	[SerializeField]
    private float _maxAngle = 5f;
	[SerializeField]
    private float _smooth = 2f;
	[SerializeField]
    private float _offset = 5f;

	private Transform _transform;
	private float _angle;
 
	private void Awake()
	{
		_transform = transform;
		_angle = _offset;
	}
 
	private void LateUpdate()
	{
		var pos = _transform.position;
		var target = _playerTransform.position;
		var dir = target - pos;

		// The target is the player's elevation angle in the y/z plane plus _offset, clamped to
		// [-_maxAngle, -_minAngle], which is [-5, 10] with the defaults.
		var targetAngle = Mathf.Clamp(Mathf.Atan2(dir.y, dir.z) * Mathf.Rad2Deg + _offset, -_maxAngle, -_minAngle);
        _angle = Mathf.Lerp(_angle, targetAngle, Time.deltaTime * _smooth);
        var angles = _transform.localEulerAngles;
        angles.x = -_angle;
        _transform.localEulerAngles = angles;
	}
}
