/*
 * Moves this object to the followed object's position plus an offset each LateUpdate. Any axis
 * flagged fixed is replaced by the matching fixedPos component. Awake applies the same placement
 * once, so the object starts in position.
 */
using UnityEngine;

public class FixedFollow : MonoBehaviour {
	public GameObject followObject;
	public Vector3 offset;
	
	public Vector3 fixedPos;
	
	public bool fixedX, fixedY, fixedZ;
	
	private Transform _followTransform;
	private Transform _transform;
	
	void Awake () {
		_transform = transform;
		_followTransform = followObject.transform;
	
		Vector3 newPos = _followTransform.position + offset;
		
		if (fixedX) {
			newPos.x = fixedPos.x;
		}
		
		if (fixedY) {
			newPos.y = fixedPos.y;
		}
		
		if (fixedZ) {
			newPos.z = fixedPos.z;
		}
		
		_transform.position = newPos;
	}
	
	/// <summary>
	/// LateUpdate runs after all Update calls, so the target's movement for this frame is already
	/// included.
	/// </summary>
	void LateUpdate () {
		Vector3 newPos = _followTransform.position + offset;
		
		if (fixedX) {
			newPos.x = fixedPos.x;
		}
		
		if (fixedY) {
			newPos.y = fixedPos.y;
		}
		
		if (fixedZ) {
			newPos.z = fixedPos.z;
		}
		
		_transform.position = newPos;
	}
}
