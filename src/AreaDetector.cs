/*
 * Each physics step samples a circle of _radius around this object for colliders on
 * _areaAffectorLayerMask and merges the area type flags of their AreaAffector components into one
 * mask. AreaTypeMaskDidChangeEvent is raised only when that merged mask differs from the previous
 * step's, and AreaTypeMask exposes the latest value.
 */
using UnityEngine;

/*
Apply on a gameObject with a non-trigger-collider2D
Detect nearby areaAffectorObjects, and applies their area types.
*/
[RequireComponent(typeof(Collider2D))]
public class AreaDetector : MonoBehaviour
{
    public event System.Action<AreaAffector.AreaTypeEnum> AreaTypeMaskDidChangeEvent;

    public LayerMask _areaAffectorLayerMask;
    public float _radius = 0.12f;

    private AreaAffector.AreaTypeEnum _areaTypeMask;

    private Collider2D[] _overlapColliders;
    private Transform _transform;


    public AreaAffector.AreaTypeEnum AreaTypeMask
    {
        get
        {
            return _areaTypeMask;
        }
    }
    
	private void Awake()
	{
	    _transform = transform;
        _overlapColliders = new Collider2D[10];
	}
	
	private void FixedUpdate()
	{
        // Hits go into the 10-slot buffer made in Awake, so at most 10 affectors count per step
        // and only the first hitCount entries are read.
        int hitCount = Physics2D.OverlapCircleNonAlloc(_transform.position, _radius, _overlapColliders, _areaAffectorLayerMask);

        var areaMask = AreaAffector.AreaTypeEnum.Undefined;
        for (int i = 0; i < hitCount; i++)
        {
            AreaAffector areaAffector = _overlapColliders[i].GetComponent<AreaAffector>();
            // Flags are OR-ed, so affectors with masks A and B give A | B; with no hits the mask
            // stays Undefined.
            areaMask |= areaAffector._areaTypeMask;
        }

        bool areaMaskChanged = _areaTypeMask != areaMask;
        _areaTypeMask = areaMask;

        if (areaMaskChanged && AreaTypeMaskDidChangeEvent != null)
        {
            AreaTypeMaskDidChangeEvent(_areaTypeMask);
        }
	}
}
