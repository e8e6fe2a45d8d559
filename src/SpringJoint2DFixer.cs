/*
 * In Awake, anchors every SpringJoint2D on this object 0.1 units above the world position of its
 * own anchor and gives each the same damping 0.4, frequency 2.5 and distance 0.005.
 */
using UnityEngine;

public class SpringJoint2DFixer : MonoBehaviour
{
    private const float kDampingRatio = 0.4f;
    private const float kFrequency = 2.5f;
    private const float kDistance = 0.005f;

    private Vector2 _offset = new Vector2(0, 0.1f);

    private void Awake()
    {
        foreach(var springJoint in GetComponents<SpringJoint2D>())
        {
            springJoint.connectedAnchor = (Vector2)transform.TransformPoint(springJoint.anchor) + _offset;

            springJoint.dampingRatio = kDampingRatio;
            springJoint.frequency =  kFrequency;
            springJoint.distance = kDistance;
        }
    }
}
