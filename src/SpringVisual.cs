/*
 * Draws a spring as rings spaced evenly from an anchor point on a target transform to a fixed
 * start point below this object. Update reads the target stored by Setup, so Setup has to run
 * first, and Update is switched off while the object is not visible.
 */
using UnityEngine;

public class SpringVisual : MonoBehaviour
{
    public Transform[] _ringsTransforms;
    public float _length = 0.2f;
    public float _offset = 0.1f;

    private Transform _targetTransform;

    private Vector3 _startPos;
    private Vector3 _targetAnchor;

    public void Setup(Transform targetTransform, EnableOnVisible enableOnVisible)
    {
        _targetTransform = targetTransform;
        _startPos = transform.TransformPoint(new Vector3(0, -_length - _offset, 0.0f));
        // Stored in the target's local space so the top of the spring follows the target as it
        // moves.
        _targetAnchor = _targetTransform.InverseTransformPoint(transform.position + new Vector3(0, -_offset, 0.0f));

        // Subscribe to gameObject visibility script
        enableOnVisible.VisibilityChangedEvent += delegate(bool visible) {enabled = visible;};
    }

    private void Awake()
    {
    }

    private void Update()
    {        
        var targetPos = _targetTransform.TransformPoint(_targetAnchor);

        for (int i = 0, e = _ringsTransforms.Length; i < e; i++)
        {
            // Ring 0 sits at the target point and the last ring at _startPos; with 5 rings the
            // steps are 0, 0.25, 0.5, 0.75 and 1.
            _ringsTransforms[i].position = Vector3.Lerp(targetPos, _startPos, i / (e - 1.0f));
        }
    }
}
