/*
 * Jitters this transform with SmoothRandom noise around the local position recorded in Awake while
 * shake time remains. When the time runs out it restores that position and disables itself.
 */
using UnityEngine;

public class Shaker : MonoBehaviour
{
	public float _shakeScale = 0.2f;
	public float _shakeSpeed = 0.2f;
	public float _maxShakeDuration = 1f;

	private Transform _transform;

	private Vector3 _startLocalPos;

	private float _remainingShakeTime;

	private void Awake()
	{
		_transform = transform;
		_startLocalPos = _transform.localPosition;
	}

	private void OnEnable()
	{
		_transform.localPosition = _startLocalPos;
	}

	private void Update() 
	{
		_remainingShakeTime -= Time.deltaTime;

		if (_remainingShakeTime <= 0f)
		{
			_transform.localPosition = _startLocalPos;
			enabled = false;
			return;
		}

		Vector3 offset = SmoothRandom.GetVector3(_shakeSpeed);
		Debug.Log(offset);
		offset.x -= 0.5f;
		offset.y -= 0.5f;
		offset.z = 0f;
		_transform.localPosition = _startLocalPos + offset * _shakeScale;
	}

	public void Shake(float duration)
	{
		if (duration <= 0f)
		{
			return;
		}

		enabled = true;
		// Durations add up but are capped. For example, 0.7 s left plus 0.5 gives 1.2, which is
		// cut to a _maxShakeDuration of 1.
		_remainingShakeTime += duration;
		_remainingShakeTime = Mathf.Min(_remainingShakeTime, _maxShakeDuration);
	}
}
