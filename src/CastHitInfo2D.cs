/*
 * Mutable record of one ground contact: normal, point, tag and object.
 */
using UnityEngine;

public class CastHitInfo2D
{
	public Vector2 normal;
	public Vector2 pos;
	public string colliderTag;
	public GameObject gameObject;
}
