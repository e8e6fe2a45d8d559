/*
 * Tracks which ground objects the Rigidbody2D touches and which way the ground faces. Collision
 * callbacks keep a packed list of reusable CastHitInfo2D records for objects on _groundLayerMask
 * and raise the enter, mixed-tag and not-grounded events. FixedUpdate casts a short circle
 * downward for the ground normal and stores the velocity that the enter event reports. IsGrounded
 * depends only on the list, while GroundNormal prefers the cast result.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class GroundedCheck : MonoBehaviour
{
	public event System.Action<CastHitInfo2D, Vector2, int> GroundCollisionEnterEvent;
	public event System.Action TouchingMultipleSurfacesWithDifferentTagsEvent;

    public event System.Action NotGroundedEvent;

    [SerializeField]
	private LayerMask _groundLayerMask;

    [SerializeField]
    private float _radius = 0.075f;

    [SerializeField]
	private float _groundNormalCheckDistance = 0.01f;

    // - -

    private Rigidbody2D _rigidbody2D;

	private int _numberOfTouchingGrounds;

	// Need a huge number here because players can land on the Pipe objects with pegs!
	private const int kMaxNumberOfTouchingGrounds = 16;
	/// <summary>
	/// Records are made once in Awake and reused; entries 0 to _numberOfTouchingGrounds - 1 are
	/// current contacts, the rest are spare.
	/// </summary>
	private CastHitInfo2D[] _castHitInfo2D;

	private RaycastHit2D[] _raycastHits = new RaycastHit2D[8];
    /// <summary>
    /// Null when the last cast hit nothing, which makes GroundNormal fall back to the newest
    /// contact's normal.
    /// </summary>
    private Vector2? _circleCastNormal;
	private Vector2 _prevRigidbody2DVelocity;
    
    // - - -

	public bool IsGrounded
	{
		get
		{
			return _numberOfTouchingGrounds > 0;
		}
	}

	public Vector2 GroundNormal
	{
		get
		{
            if (_circleCastNormal != null)
            {
                return _circleCastNormal.Value;
            }
            else
            {
                // Will only return a normal on the last hit surface
                return _numberOfTouchingGrounds > 0 ? _castHitInfo2D[_numberOfTouchingGrounds - 1].normal : Vector2.zero;
            }
		}
	}

	public string GroundTag
	{
		get
		{
			return _numberOfTouchingGrounds > 0 ? _castHitInfo2D[_numberOfTouchingGrounds - 1].colliderTag : null;
		}
	}

	public Vector2 GroundHitPos
	{
		get
		{
			return _numberOfTouchingGrounds > 0 ? _castHitInfo2D[_numberOfTouchingGrounds - 1].pos : Vector2.zero;
		}
	}

	public int NumberOfTouchingGrounds
	{
		get
		{
			return _numberOfTouchingGrounds;
		}
	}
    
    private void Awake() 
    {
		_rigidbody2D = GetComponent<Rigidbody2D> ();

		_castHitInfo2D = new CastHitInfo2D[kMaxNumberOfTouchingGrounds];

		for (int i = 0; i < kMaxNumberOfTouchingGrounds; i++)
		{
			_castHitInfo2D[i] = new CastHitInfo2D();
		}
    }

	private void FixedUpdate()
	{
        // Sweeps the circle _groundNormalCheckDistance downward from the body's position; up to 8
        // hits land in _raycastHits.
        int collisions = Physics2D.CircleCastNonAlloc(_rigidbody2D.position, _radius, new Vector2(0f, -1f), _raycastHits, _groundNormalCheckDistance, _groundLayerMask.value);

        if (collisions == 0)
        {
            _circleCastNormal = null;
        }
        else
        {
            _circleCastNormal = _raycastHits[0].normal;

            // loop checks following raycasts, and keeps the y axis normal with most Y value
            for (int i = 1; i < collisions; i++)
            {
                var normal = _raycastHits[i].normal;

                // Keeps the flattest surface: between normals (0, 1) and (0.71, 0.71), the first
                // wins.
                if (normal.y > _circleCastNormal.Value.y)
                {
                    _circleCastNormal = normal;
                }
            }
        }

		// Stored each step so that OnCollisionEnter2D can report the velocity the body had before
		// the contact changed it.
		_prevRigidbody2DVelocity = _rigidbody2D.velocity;
	}

	private void OnCollisionEnter2D (Collision2D coll)
	{
		CastHitInfo2D castInfo = null;
		var collGO = coll.gameObject;

		if (!_groundLayerMask.ContainsLayer(collGO.layer))
		{
			return;
		}

		// A second contact with an object already listed updates its record instead of adding one.
		for (var i = 0; i < _numberOfTouchingGrounds; i++)
		{
			if (_castHitInfo2D[i].gameObject == collGO)
			{
				castInfo = _castHitInfo2D[i];
				break;
			}
		}

		if (castInfo == null)
		{
			// Takes the first spare record; clearing gameObject marks it as new for the check
			// below.
			castInfo = _castHitInfo2D[_numberOfTouchingGrounds];
			castInfo.gameObject = null;
			_numberOfTouchingGrounds++;
		}

		// Only the first contact point of the collision is kept.
		castInfo.pos = coll.contacts[0].point;
		castInfo.normal = coll.contacts[0].normal;

		if (castInfo.gameObject == null)
		{
			castInfo.gameObject = collGO;
			castInfo.colliderTag = collGO.tag;
			
			if (GroundCollisionEnterEvent != null)
			{
				// The count passed already includes this new object.
				GroundCollisionEnterEvent (castInfo, _prevRigidbody2DVelocity, _numberOfTouchingGrounds);
			}
		}

		if (_numberOfTouchingGrounds > 1)
		{
			// Check all added ground hit surfaces' tags
			string firstGroundTag = _castHitInfo2D[0].colliderTag;

			for (int i = 1; i < _numberOfTouchingGrounds; i++)
			{
				// Tags are compared with the first record's tag, and the event is raised at most
				// once per collision enter.
				if (_castHitInfo2D[i].colliderTag != firstGroundTag)
				{
					if (TouchingMultipleSurfacesWithDifferentTagsEvent != null)
					{
						TouchingMultipleSurfacesWithDifferentTagsEvent();
						break;
					}
				}
			}
		}
	}

	private void OnCollisionExit2D (Collision2D coll) 
	{
		var collGO = coll.gameObject;

		for (var i = 0; i < _numberOfTouchingGrounds; i++)
		{
			if (_castHitInfo2D[i].gameObject == collGO)
			{
				// remove given index from array, placing it last
				if (_numberOfTouchingGrounds > 1 && i != (_numberOfTouchingGrounds - 1))
				{
					var temp = _castHitInfo2D[i];
					// also move last index info place of removed
					_castHitInfo2D[i] = _castHitInfo2D[_numberOfTouchingGrounds - 1];
					_castHitInfo2D[_numberOfTouchingGrounds - 1] = temp;
				}

				_numberOfTouchingGrounds--;
				break;
			}
		}

        if (_numberOfTouchingGrounds == 0)
        {
            if (NotGroundedEvent != null)
            {
                NotGroundedEvent();
            }
        }
	}

    void OnDrawGizmos ()
	{
		Gizmos.DrawWireSphere (transform.position, _radius);

        Gizmos.color = Color.red;
        // The red sphere marks the end position of the downward cast.
        Gizmos.DrawWireSphere(transform.position - new Vector3(0, _groundNormalCheckDistance, 0), _radius);
	}
}
