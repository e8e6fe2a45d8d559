/*
 * Keeps a ScrollRect's content drifting on its own between its top and bottom ends whenever it is
 * not touched and has nearly come to rest. Update speeds the scroll up toward _targetYPos, caps
 * the speed at _maxVelocity, and flips the target each time an end is reached. OnPointerDown and
 * OnPointerUp pause this and choose the next direction from the way the user dragged. Positions
 * are content units measured from the bottom, yPos = verticalNormalizedPosition * _scrollHeight,
 * and NormalizedYPosForPos turns them back into a normalized value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
[RequireComponent(typeof(RectTransform))]
public class CreditsController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    private ScrollRect _scrollRect;
    private RectTransform _rectTransform;

    [SerializeField]
    private float _maxVelocity = 40;
    [SerializeField]
    private float _elasticity = 10;
    private float _velocity = 0;
    private float _targetYPos = 0;

    private float _scrollHeight;
    private bool _pointerDown;
    private float _pointerDownYPos;

    void Awake()
    {
        _scrollRect = GetComponent<ScrollRect>();

        _rectTransform = (RectTransform)transform;
        // Scrollable distance is content height minus view height, measured once here; for
        // example, content 1500 tall in a view 600 tall gives 900, and a view taller than its
        // content gives 0.
        _scrollHeight = _scrollRect.content.rect.height - _rectTransform.rect.size.y;
        if (_scrollHeight < 0)
        {
            _scrollHeight = 0;
        }
    }

    void OnEnable()
    {
        _targetYPos = 0;
        _velocity = 0;
        // (0,1) shows the top each time the object is enabled, and with the target at 0 the drift
        // starts downward.
        _scrollRect.normalizedPosition = new Vector2(0,1);
    }

    void Update()
    {
        if (!_pointerDown)
        {
            // Auto scrolling only takes over once the ScrollRect's own inertia has nearly died out
            // (under 0.5 per second), so it never fights a fling.
            if (Mathf.Abs(_scrollRect.velocity.y) < 0.5f)
            {
                var yPos = _scrollRect.verticalNormalizedPosition * _scrollHeight;
                if (yPos >= _scrollHeight)
                {
                    _targetYPos = 0;
                }
                else if (yPos <= 0)
                {
                    _targetYPos = _scrollHeight;
                }

                // Velocity changes by _elasticity per second toward the side of the middle the
                // target is on, so turning round takes time: with elasticity 10 and max 40, going
                // from -40 to +40 takes 8 seconds.
                if (_targetYPos > _scrollHeight * 0.5f)
                {
                    _velocity += Time.deltaTime * _elasticity;
                }
                else
                {
                    _velocity -= Time.deltaTime * _elasticity;
                }
                _velocity = Mathf.Clamp(_velocity, -_maxVelocity, _maxVelocity);

                yPos = yPos + _velocity * Time.deltaTime;

                _scrollRect.normalizedPosition = new Vector2(0,NormalizedYPosForPos(yPos));
            }
            else
            {
                // Dropping the built-up speed makes auto scrolling start again from rest after a
                // fling or a drag.
                _velocity = 0;
            }
            
        }
        else
        {
            _velocity = 0;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _pointerDown = true;
        _pointerDownYPos = _scrollRect.verticalNormalizedPosition * _scrollHeight;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _pointerDown = false;

        if (_scrollRect.verticalNormalizedPosition * _scrollHeight > _pointerDownYPos)
        {
            _targetYPos = _scrollHeight;
        }
        else
        {
            _targetYPos = 0;
        }
    }

    float NormalizedYPosForPos(float posY)
    {
        // Guards the division when content barely overflows the view; returning 0 pins the view to
        // the bottom.
        if (_scrollHeight <= 1)
        {
            return 0;
        }
        return posY/_scrollHeight;
    }
}
