using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class ScrollController : MonoBehaviour, IEndDragHandler, IBeginDragHandler
{
    [SerializeField]
    public ScrollRect _scrollRect = null;
    /// <summary>
    /// Horizontal normalized target that Update eases toward once NormalizedTargetPosX has been
    /// set.
    /// </summary>
    private float _normalizedTargetPosX = 0;

    /// <summary>
    /// True from OnBeginDrag to OnEndDrag, so Update does not fight the user's drag.
    /// </summary>
    private bool _dragging = false;
    /// <summary>
    /// Set by the NormalizedTargetPosX setter and cleared by ScrollToNormalizedPosition; a running
    /// tween that sees it set stops early.
    /// </summary>
    private bool _movingToTarget = false;
    [SerializeField]
    public float _movingSmoothParam = 8f;

    /// <summary>
    /// Taken as the visible viewport width; it is 0 if the transform is not a RectTransform.
    /// </summary>
    public float Width
    {
        get
        {
            RectTransform rt = transform as RectTransform;

            return rt == null ? 0 : rt.rect.size.x;
        }
    }

    public float NormalizedTargetPosX
    {
        get
        {
            return _normalizedTargetPosX;
        }
        set
        {
            _movingToTarget = true;
            _normalizedTargetPosX = value;
        }
    }

    /// <summary>
    /// Pixel offset of the content: for example, 0.5 × (1500 − 500) = 500.
    /// </summary>
    public float PosX
    {
        get
        {
            float totalWidth = _scrollRect.content.rect.width;
            float hideableWidth = totalWidth - Width;

            return _scrollRect.normalizedPosition.x * hideableWidth;
        }
    }

    void Awake()
    {
    }

    void Update()
    {
        if (_movingToTarget && !_dragging)
        {
            // Lerping from the current position gives an exponential approach that never exactly
            // lands, and the y target is always 0.
            _scrollRect.normalizedPosition = Vector2.Lerp(_scrollRect.normalizedPosition, new Vector2(_normalizedTargetPosX, 0), Time.deltaTime * _movingSmoothParam);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        _dragging = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        _dragging = false;
    }

    public void SetNormalizedPosition(Vector2 pos)
    {
        _scrollRect.normalizedPosition = pos;
    }

    public void ScrollToNormalizedPosition(Vector2 pos, float duration, Action completion)
    {
        _movingToTarget = false;
        // Stops any earlier tween so that two coroutines never write the position at once.
        StopAllCoroutines();

        StartCoroutine(ScrollToNormalizedPositionCoroutine(pos, duration, completion));
    }

    IEnumerator ScrollToNormalizedPositionCoroutine(Vector2 pos, float duration, Action completion)
    {
        Vector2 startPos = _scrollRect.normalizedPosition;

        // When the position is already at the target, completion runs immediately.
        if ((startPos - pos).sqrMagnitude < 0.00001f)
        {
            if (completion != null)
                completion();
            yield break;
        }

        float elapsedTime = 0;
        Vector2 deltaPos = pos - startPos;

        YieldInstruction yieldInstruction = new WaitForEndOfFrame();

        while (elapsedTime < duration)
        {
            // A new NormalizedTargetPosX hands control to Update, and the tween quits but still
            // reports completion.
            if (_movingToTarget)
            {
                if (completion != null)
                    completion();

                yield break;
            }

            _scrollRect.normalizedPosition = EaseInOutCubic(elapsedTime, startPos, deltaPos, duration);

            elapsedTime += Time.deltaTime;

            yield return yieldInstruction;
        }

        // Snaps to the exact target, because the last eased frame falls short of the full
        // duration.
        _scrollRect.normalizedPosition = pos;

        if (completion != null)
            completion();
    }

    Vector2 EaseInOutCirc(float t, Vector2 b, Vector2 c, float d)
    {
        t /= d / 2;

        if (t < 1)
        {
            return -c / 2 * (Mathf.Sqrt(1 - t * t) - 1) + b;
        }
        t -= 2;
        return c / 2 * (Mathf.Sqrt(1 - t * t) + 1) + b;
    }

    /// <summary>
    /// t is elapsed time, b is start, c is change and d is duration; at t = d/2 the result is b +
    /// c/2.
    /// </summary>
    Vector2 EaseInOutCubic(float t, Vector2 b, Vector2 c, float d)
    {
        t /= d / 2;

        if (t < 1)
            return c / 2 * t * t * t + b;
        else
        {
            t -= 2;
            return c / 2 * (t * t * t + 2) + b;
        }
    }

    /// <summary>
    /// Page offset over scrollable width is not clamped: page 2 at 400 px with 1000 px hidden gives
    /// 0.8.
    /// </summary>
    public float NormalizedHorizontalPosForPage(int pageNum, float pageWidth)
    {
        float totalWidth = _scrollRect.content.rect.width;
        float hideableWidth = totalWidth - Width;

        // Content that fits the viewport cannot scroll, and this check also avoids dividing by
        // zero.
        if (hideableWidth <= 0)
            return 0;

        float posX = pageNum * pageWidth;
        posX /= hideableWidth;

        return posX;
    }
}
