/*
 * Splits the horizontal scrolling of a ScrollController into pages of a fixed width. Update works
 * out the current page from the scroll position and raises CurrentPageDidChangeEvent when it
 * changes, and during a drag it keeps a smoothed horizontal velocity. When a drag ends, OnEndDrag
 * picks a target page from the drag direction, how far into a page the position is, and that
 * velocity, then hands it to the ScrollController as a normalized target. Keyboard or gamepad
 * moves step one page, and submit reports the current page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

[RequireComponent(typeof(ScrollController))]
public class ScrollPagination : UIBehaviour, IEndDragHandler, IBeginDragHandler, IMoveHandler, ISubmitHandler
{
    #region member variables

    private ScrollController _scrollController;

    [SerializeField]
    private int _numberOfPages = 5;

    [SerializeField]
    private float _pageWidth = 380;

    [SerializeField]
    private float _minDelta = 5; //po pustení prstu, ak je pohyb prsta väčší ako _minDelta, nastaví sa targetPosX na stránku kam chce užívateľ ísť

    [SerializeField]
    private float _velocityTestMul = 0.2f; //multiplikátor, ktorý ovplyvní, aky dlho prst musíme hýbať aby sme dodali dostatočnú rýchlosť, po pustení prtsa, pre ďalšiu stranu

    /// <summary>
    /// -1 is never a valid page, so the first Update always raises the page change event.
    /// </summary>
    private int _currentPage = -1;

    private Vector2 _beginDragPos;

    //dragging velocity
    private float _velocityX;
    private float _prevPosX;
    private bool _dragging;

    #endregion
    
    #region public

	public event Action<int> CurrentPageDidChangeEvent;
	public event Action<int> SubmitButtonRecognizedEvent;



    public int NumberOfPages
    {
        get
        {
            return _numberOfPages;
        }
        set
        {
            _numberOfPages = value;
        }
    }

    public int CurrentPage 
    {
        get
        {
            return _currentPage;
        }
    }


    #endregion

    #region private

    protected override void Awake() 
    {
        _scrollController = GetComponent<ScrollController>();
    }

    void Update () 
    {
        // Nearest page, clamped to the valid range: PosX 590 with width 380 gives 1.55, which
        // rounds to page 2.
        int newPage = Mathf.Clamp( Mathf.RoundToInt( _scrollController.PosX / _pageWidth ), 0, _numberOfPages-1 );

        if ( newPage != _currentPage )
        {
            _currentPage = newPage;

			if (CurrentPageDidChangeEvent != null)
			{
				CurrentPageDidChangeEvent(_currentPage);
			}
        }

        //dragging velocity
        if ( _dragging )
        {
            var velocityX = (_scrollController.PosX-_prevPosX)/Time.deltaTime;
            // The smoothed velocity rises fast (90% toward a faster reading) and falls slowly (20%
            // toward a slower one), so a flick keeps its speed through the last frames of the
            // drag.
            _velocityX = Mathf.Lerp(_velocityX,velocityX, Mathf.Abs(_velocityX) < Mathf.Abs(velocityX) ? 0.9f: 0.2f);
        }
        else
        {

            _velocityX = 0;
        }

        // Stored every frame, dragging or not, so the first dragged frame is measured from the
        // previous frame's position.
        _prevPosX = _scrollController.PosX; 
	}

    #endregion

    #region public

    /// <summary>
    /// Sets the page count and page width together; the NumberOfPages setter on its own leaves the
    /// width as it was.
    /// </summary>
    public void Setup( int numberOfPages, float pageWidth ) 
    {
        _numberOfPages = numberOfPages;
        _pageWidth = pageWidth;
    }

    public void ScrollToNextPage()
    {
        // Uses CurrentPage from the last Update, and the result is clamped to the last page.
        int nextPage = CurrentPage + 1;
        if ( nextPage > NumberOfPages-1 )
        {
            nextPage = NumberOfPages-1;
        }
        
        var normalizedToPagePos = _scrollController.NormalizedHorizontalPosForPage( nextPage, _pageWidth );

        _scrollController.NormalizedTargetPosX = normalizedToPagePos;
    }

    public void ScrollToPreviousPage() 
    {
        int previousPage = CurrentPage - 1;
        if ( previousPage < 0 )
        {
            previousPage = 0;
        }

        var normalizedToPagePos = _scrollController.NormalizedHorizontalPosForPage( previousPage, _pageWidth );

        _scrollController.NormalizedTargetPosX = normalizedToPagePos;
    }
    #endregion

    #region event handlers


    public void OnBeginDrag(PointerEventData eventData)
    {
        _dragging = true;
        // Screen position, used only to tell the drag direction when compared against _minDelta.
        _beginDragPos = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData) 
    {
        // _velocityX still holds the last dragged value here; the next Update resets it to 0.
        _dragging = false;

        Vector2 endDragMousePos = eventData.position;
        if ( endDragMousePos.x - _beginDragPos.x > _minDelta ) //finger go right //ideme na predchádzajúcu stránku
        {
            // Going back: ceil gives the page boundary at or to the right of the position. With
            // width 380 and PosX 500 this is page 2 at distance 760 - 500 = 260. A velocity of
            // 1000 times 0.2 adds 200, and 460 exceeds 380, so the target becomes page 0;
            // otherwise it is page 1.
            int endDragPage = Mathf.CeilToInt( _scrollController.PosX / _pageWidth );
            if ( endDragPage * _pageWidth - _scrollController.PosX + Mathf.Abs(_velocityX)*_velocityTestMul > _pageWidth ) //počkat, sme ešte v uvodzovkách na tej pred poslednej 
            {
                _scrollController.NormalizedTargetPosX = _scrollController.NormalizedHorizontalPosForPage( Mathf.Clamp( endDragPage-2, 0, _numberOfPages-1 ), _pageWidth );
            }
            else
            {
                _scrollController.NormalizedTargetPosX = _scrollController.NormalizedHorizontalPosForPage( Mathf.Clamp( endDragPage-1, 0, _numberOfPages-1 ), _pageWidth );
            }
        }
        else if ( endDragMousePos.x - _beginDragPos.x < -_minDelta )//finger go left //uriedime na nasledujucu stránku
        {
            // Going forward: floor gives the page at or to the left of the position. With width
            // 380 and PosX 400 this is page 1, 20 units into it. Only a velocity above 1800 at
            // multiplier 0.2 pushes the sum past 380 and skips to page 3; otherwise the target is
            // page 2.
            int endDragPage = Mathf.FloorToInt( _scrollController.PosX / _pageWidth );
            if ( _scrollController.PosX - endDragPage*_pageWidth + Mathf.Abs(_velocityX)*_velocityTestMul > _pageWidth ) //zadame narychlo gesto, zvysime hodnotu
            {
                _scrollController.NormalizedTargetPosX = _scrollController.NormalizedHorizontalPosForPage( Mathf.Clamp( endDragPage+2, 0, _numberOfPages-1 ), _pageWidth);
            }
            else
            {
                _scrollController.NormalizedTargetPosX = _scrollController.NormalizedHorizontalPosForPage( Mathf.Clamp( endDragPage+1, 0, _numberOfPages-1 ), _pageWidth);
            }
        }
        else 
        {
            // A drag shorter than _minDelta in either direction snaps back to the nearest page.
            int endDragPage = Mathf.RoundToInt( _scrollController.PosX / _pageWidth );
            _scrollController.NormalizedTargetPosX = _scrollController.NormalizedHorizontalPosForPage( Mathf.Clamp( endDragPage, 0, _numberOfPages-1 ), _pageWidth);
        }
    }

    public void OnMove(AxisEventData eventData) 
    {
        // Up and down moves are ignored.
        if (eventData.moveDir == MoveDirection.Left)
        {
            ScrollToPreviousPage();
        }
        else if (eventData.moveDir == MoveDirection.Right)
        {
            ScrollToNextPage();
        }
    }
    
    public void OnSubmit(BaseEventData eventData) 
    {
		// Reports the page that was current at the last Update.
		if (SubmitButtonRecognizedEvent != null)
		{
			SubmitButtonRecognizedEvent(CurrentPage);
		}
    }

    #endregion
}
