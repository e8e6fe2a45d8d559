/*
 * Shakes this transform's local position around zero after Shake is called. LateUpdate adds x and
 * y sines of different frequency, scaled by a strength curve, then resets to zero and disables
 * itself when the time is up.
 */
using UnityEngine;

public class Screenshake : MonoBehaviour
{
	[SerializeField]
	private bool _unscaledTime;
	[SerializeField]
	private AnimationCurve _strengthCurve;

	private float _elapsedTime;

	private float _duration;
	private Vector2 _strength;
	private float _speed;
	private float _randomOffset;

	private void Awake()
	{
		// Starts disabled. Shake enables it, which lets LateUpdate run.
		enabled = false;
	}

	private void LateUpdate() 
	{
		// The curve is sampled by the elapsed fraction of the duration, from 0 to 1.
		Vector2 currentStrength = _strength * _strengthCurve.Evaluate(_elapsedTime / _duration);

		Vector3 posOffset = new Vector3(
			Mathf.Sin(_speed * _elapsedTime + _randomOffset) * currentStrength.x,
			Mathf.Sin(_speed * _elapsedTime * 1.3f + _randomOffset) * currentStrength.y,
			0f);

		transform.localPosition = posOffset;
		
		_elapsedTime += _unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;

		if (_elapsedTime >= _duration)
		{
			transform.localPosition = Vector3.zero;
			enabled = false;
		}
	}

	public void Shake(float duration, float strength, float speed)
	{
		Shake(duration, new Vector2(strength, strength), speed);
	}

	public void Shake(float duration, Vector2 strength, float speed)
	{
		// A random phase keeps repeated shakes from starting alike.
		_randomOffset = Random.Range(0f, 10f);

		_elapsedTime = 0f;
		_duration = duration;
		_strength = strength;
		_speed = speed;
		enabled = true;
	}
}
