/*
 * Counts ground collisions on _groundLayerMask, adding one on enter and removing one on exit, and
 * keeps the contact point and tag of the latest ground touched. FixedUpdate also acts as a
 * watchdog: if more than two steps pass without a ground enter or stay, the count is forced to
 * zero and NotGroundedEvent is raised. _notGroundedEventWasReported keeps that event from firing
 * twice for the same loss of ground.
 */
using UnityEngine;

/*
 * This script keeps track of all touching collider2D shape info, stating IsGrounded == true,
 * when at least one collider2D is touched (any collider listed in _groundLayerMask is counted
 * as a ground collider)
 */
[RequireComponent(typeof(Rigidbody2D))]
public class GroundedCheckOld : MonoBehaviour
{
	public event System.Action<Collision2D, Vector2> GroundCollisionEnterEvent;
    public event System.Action NotGroundedEvent;

    [SerializeField]
	private LayerMask _groundLayerMask;

    [SerializeField]
	private CircleCollider2D _playerCollider;

    // - - 

    private Rigidbody2D _rigidbody2D;

	private Vector2 _prevRigidbody2DVelocity;

	/// <summary>
	/// Set only on collision enter, so GroundNormal and GroundHitPos keep their last values after
	/// the character leaves the ground.
	/// </summary>
	private ContactPoint2D _contactPoint;
	private string _groundTag;
    
	private int _numberOfTouchingGrounds;

	private int _noCollisionCounter;

	private GameObject _lastCollidedGameObject;
    /// <summary>
    /// Starts true so the watchdog stays quiet until the first ground contact.
    /// </summary>
    private bool _notGroundedEventWasReported = true;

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
			return _contactPoint.normal;
		}
	}

	public string GroundTag
	{
		get
		{
			return IsGrounded ? _groundTag : null;
		}
	}
	
	public Vector2 GroundHitPos
	{
		get
		{
			return _contactPoint.point;
		}
	}
    
    private void Awake() 
    {
		_rigidbody2D = GetComponent<Rigidbody2D> ();
    }

    private void OnCollisionEnter2D (Collision2D coll)
	{
		var go = coll.gameObject;

		if (_groundLayerMask.ContainsLayer(go.layer))
		{
			_contactPoint = coll.contacts[0];

			if (go != _lastCollidedGameObject)
			{
				// The tag is read again only when a different object is touched.
				_groundTag = go.tag;
				_lastCollidedGameObject = go;
			}

			_noCollisionCounter = 0;
			_numberOfTouchingGrounds++;
            _notGroundedEventWasReported = false;

            if (GroundCollisionEnterEvent != null)
            {
                // Velocity from the previous FixedUpdate, before this contact.
                GroundCollisionEnterEvent(coll, _prevRigidbody2DVelocity);
            }
		}
	}
    
    private void OnCollisionStay2D (Collision2D coll) 
	{
		var go = coll.gameObject;

		if (_groundLayerMask.ContainsLayer(go.layer))
		{
			_noCollisionCounter = 0;

			if (go != _lastCollidedGameObject)
			{
				_groundTag = go.tag;
				_lastCollidedGameObject = go;
			}
		}
	}

	private void OnCollisionExit2D (Collision2D coll) 
	{
		var go = coll.gameObject;
        
		if (_groundLayerMask.ContainsLayer(go.layer))
		{
			_numberOfTouchingGrounds--;
            
			if (_numberOfTouchingGrounds == 0)
			{
                _notGroundedEventWasReported = true;

                if (NotGroundedEvent != null)
                {
                    NotGroundedEvent();
                }
			}
		}
	  }

    private void FixedUpdate() 
    {
        _prevRigidbody2DVelocity = _rigidbody2D.velocity;

        // Use counter when OnCollisionExit2D been forgotten
        if (_noCollisionCounter > 2 && !_notGroundedEventWasReported)
        {
            _notGroundedEventWasReported = true;
            _numberOfTouchingGrounds = 0;

            if (NotGroundedEvent != null)
            {
                NotGroundedEvent();
            }
        }

        // Counts steps since the last ground enter or stay; both callbacks reset it to 0.
        _noCollisionCounter++;
    }
}
