/*
 * Bobs the object vertically around its start height with amplitude 0.4 and a period of π seconds,
 * leaving x and z as they are.
 */
using UnityEngine;


public class Jumping : MonoBehaviour {
	private Transform _transform;
	private Vector3 _startPos;

	// Use this for initialization
	void Start () {
		_transform = transform;
		_startPos = _transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 newPos = _transform.position;

		newPos.y = _startPos.y + Mathf.Sin(Time.timeSinceLevelLoad * 2f) * 0.4f;

		_transform.position = newPos;
	}
}
