/*
 * Pushes a rigidbody with a constant force on every physics step while it is inside this trigger.
 * It tracks one body at a time: each entry replaces it and any exit clears it.
 */
using UnityEngine;

public class AreaAffector : MonoBehaviour {
	[System.FlagsAttribute]
	public enum AreaTypeEnum
	{
		Undefined		= 0,
		NoAcceleration	= (1 << 0),
		NoFriction		= (1 << 1),
		NoGravity		= (1 << 2)
	}
	[EnumFlag("Area Type Mask")]
	public AreaTypeEnum _areaTypeMask;

	public Vector3 _force;

	private Rigidbody2D _affectedRigidBody;

	private void OnTriggerEnter2D(Collider2D other)
	{
		_affectedRigidBody = other.GetComponent<Rigidbody2D>();
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		_affectedRigidBody = null;
	}

	private void FixedUpdate()
	{
		if (_affectedRigidBody != null)
		{
			_affectedRigidBody.AddForce(_force);
		}
	}
}
