/*
 * Moves the object around a horizontal XZ circle of _radius about its start position at _speed
 * radians per second, starting at offset (0, 0, radius).
 */
using UnityEngine;


public class MoveInCircle : MonoBehaviour {
	public float _radius;
	public float _speed;

	private Vector3 _startPos;


	// Use this for initialization
	void Start () {
		_startPos = transform.position;
	}

	// Update is called once per frame
	void Update () {
		transform.position = _startPos + new Vector3(Mathf.Sin(Time.timeSinceLevelLoad * _speed) * _radius, 0f, Mathf.Cos(Time.timeSinceLevelLoad * _speed) * _radius);
	}
}
