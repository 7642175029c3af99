/*
 * Keeps the selected cell of a vertical grid inside a ScrollRect in view by moving the content's
 * anchored Y, either at once or through a short coroutine. OnEnable caches the viewport height,
 * the content padding and the cell height, and all placement arithmetic uses those cached sizes.
 * UpdateScrolling picks a placement rule, the Place methods turn a row into a content Y, and
 * UpdateContentPosition clamps that Y and applies it. Each placement stores the destination Y and
 * the row the target ends up on, and the next call's edge checks and row choices read both.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(ScrollRect))]
public class UIScrollingHandler : MonoBehaviour
{
    // ------------------------------------------
    // Private Members

    // ------------------------------------------

	[HideInInspector]
	public bool					_isReady				= false;
    [SerializeField]
    private eUIScrollingType	_defaultScrollingType	= eUIScrollingType.NONE;
    [SerializeField]
    private int					_defaultParam			= 0;

    // ------------------------------------------

    private ScrollRect			_container;
    private RectTransform		_content;
    private float				_containerSizeY;
    private float				_contentPaddingTop;
    private float				_contentPaddingBottom;
    private float				_cellSizeY;
    private bool				_forceMove;
    private Coroutine			_lerpContent;

    // ------------------------------------------

    private float				_lastContentAnchoredPositionY = 0.0f;
    private UISelectableManager	_selectableManager;
    /// <summary>
    /// OnSelectionModeChange receives the manager's mouse flag, so this is true while the mouse is
    /// the active device.
    /// </summary>
    private bool				_manualMode;


    // ------------------------------------------
    // Public Members

    [Header("Use Content's LayoutGroup padding value to configure scrolling.")]
    [SerializeField]
    private bool				_smooth		= true;
    [SerializeField]
    private float				_animTime	= 0.15f;

    // ------------------------------------------

    private int					_lastRegisteredRow = 1;


    // ------------------------------------------
    // Public Members
    // ------------------------------------------

    #region Public Members

    // ----------------------------------------------

    private void Init()
    {
        _container = GetComponent<ScrollRect>();
        _selectableManager = GetComponent<UISelectableManager>();
        _content = _container.content;

		_isReady = true;
    }

    // ----------------------------------------------
    // OnEnable

    private void OnEnable()
    {
		if(!_isReady)
		{
			Init();
		}

        // Subscribed on each enable and removed in OnDisable; the immediate call brings the flag
        // in line with the manager's current mode.
        UISelectableManager.OnSelectionModeChange += OnSelectionModeChange;
        if (_selectableManager != null)
        {
            OnSelectionModeChange(_selectableManager.IsUsingMouse);
        }

        // Read only at enable time, so a later resize of the ScrollRect is not seen until the next
        // enable.
        _containerSizeY = transform.GetComponent<RectTransform>().rect.size.y;

        // Handle initial LayoutGroup positionning
        _contentPaddingTop = _content.GetComponent<LayoutGroup>().padding.top;
        _contentPaddingBottom = _content.GetComponent<LayoutGroup>().padding.bottom;
        // GetComponent<LayoutGroup> also finds a GridLayoutGroup, so one GridLayoutGroup on the
        // content supplies both the padding and the cell height.
        _cellSizeY = _content.GetComponent<GridLayoutGroup>().cellSize.y;

        _lastContentAnchoredPositionY = _content.anchoredPosition.y;
    }

    // ----------------------------------------------
    // OnDisable

    private void OnDisable()
    {
        UISelectableManager.OnSelectionModeChange -= OnSelectionModeChange;
        UIScrollingElement.Flag_MenuOpen();
    }


    // ----------------------------------------------
    // OnDestroy

    private void OnDestroy()
    {
        if (_lerpContent != null)
        {
            StopCoroutine(_lerpContent);
        }
    }


    // ----------------------------------------------

    public Selectable GetSelected()
    {
        if (_selectableManager != null)
        {
            return _selectableManager.CurrentSelectable;
        }
        // Without a manager the answer comes from the EventSystem's selected GameObject.
        return (EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>());
    }

    // ----------------------------------------------

    public bool ManualMode
    {
        get { return _manualMode && !UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen(); }
    }

    private void OnSelectionModeChange(bool manual)
    {
        _manualMode = manual;
    }

    #endregion


    // ------------------------------------------
    // Private Members
    // ------------------------------------------

    #region Private Members

    public void UpdateScrolling(RectTransform target, eUIScrollingType type = eUIScrollingType.NONE, int p = 0)
    {
        UpdateScrolling(target, _smooth, type, p);
    }

    // ----------------------------------------------

    public void UpdateScrolling(RectTransform target, bool smooth, eUIScrollingType type = eUIScrollingType.NONE, int p = 0)
    {
        if (!_isReady)
        {
            Init();
        }

        // Stays -1 when no placement runs, which tells the end of the method to derive the row
        // from where the content already sits.
        int returnedRow = -1;
        int lastRow = _lastRegisteredRow;
        // Example: p 0 with _defaultParam 2 gives 2; with a 450 viewport and 100 cells the value
        // is clamped to at most 4.
        int param = ((p > 0) ? p : _defaultParam);
        param = Mathf.Clamp(param, 0, GetMaxNumberOfRows());

        eUIScrollingType updateType;

        // Checking for Type
        if (type != eUIScrollingType.NONE)
        {
            // An explicit type makes the rules move the content even when the target is already
            // inside the limits.
            updateType = type;
            _forceMove = true;
        }
        else
        {
            updateType = _defaultScrollingType;
            _forceMove = false;
        }

        // When the viewport can't fit one cell plus both paddings, the edge rules can't hold, so
        // the target is aligned to the top.
        if (IsTargetTooLargeToHandle(target))
        {
            returnedRow = PlaceTargetOnTopRow(target, smooth);
        }

        // Checking for Position
        else
        {
            switch (updateType)
            {
                case eUIScrollingType.USEROW:
                {
                    // Only a nonzero p selects a specific row, taken from param; p 0 sends the
                    // target to the top row.
                    if (p != 0)
                        returnedRow = PlaceTargetOnSpecificRow(target, smooth, param);
                    else
                        returnedRow = PlaceTargetOnTopRow(target, smooth);
                    break;
                }
                case eUIScrollingType.AWAYFROMEDGE:
                {
                    // Moves only when forced or when the target comes within param rows of either
                    // visible edge.
                    if (_forceMove || IsTopOfTargetHigherThanLimit(target, param) || IsBottomOfTargetLowerThanLimit(target, param))
                    {
                        // Keeps param rows of margin on each side. Example: 5 rows fit and param
                        // is 1, so the row is clamped to 2..4; a previous row of 1 becomes 2.
                        lastRow = Mathf.Clamp(lastRow, param + 1, GetMaxNumberOfRows() - param);
                        returnedRow = PlaceTargetOnSpecificRow(target, smooth, lastRow);
                    }
                    
                    break;
                }
                default:
                {
                    // Scrolls just enough to bring a target that is out of view to the top or
                    // bottom edge; a forced call with a visible target puts it back on the last
                    // registered row.
                    if (IsTopOfTargetHigherThanLimit(target))
                    {
                        returnedRow = PlaceTargetOnTopRow(target, smooth);
                    }
                    else if (IsBottomOfTargetLowerThanLimit(target))
                    {
                        returnedRow = PlaceTargetOnBottomRow(target, smooth);
                    }
                    else if (_forceMove)
                    {
                        returnedRow = PlaceTargetOnSpecificRow(target, smooth, lastRow);
                    }

                    break;
                }
            }
        }
        if(returnedRow == -1)
        {
            returnedRow = CalculateCurrentRow(_content.anchoredPosition, target);
        }
        _lastRegisteredRow = returnedRow;
    }

    #endregion

    // ------------------------------------------

    #region Check Position

    private bool IsTargetTooLargeToHandle(RectTransform target)
    {
        // The target itself is not measured; both tests compare cached sizes, so every cell gets
        // the same answer until OnEnable reads the sizes again.
        if (_containerSizeY <= _cellSizeY)
        {
            return (true);
        }
        if (_containerSizeY <= _contentPaddingTop + _contentPaddingBottom + _cellSizeY)
        {
            return (true);
        }
        return (false);
    }

    // ----------------------------------------------

	private bool IsTopOfTargetHigherThanLimit(RectTransform target, int rowOffset = 0)
    {
		// -target.y is the pivot's depth below the content top. Example: Y 200, padding 10, cell
		// 100 and rowOffset 1 give a limit of 310, so a pivot at depth 250 counts as too high.
		bool check = ((-target.anchoredPosition.y) < _lastContentAnchoredPositionY + _contentPaddingTop + (rowOffset * _cellSizeY));
        return (check);
    }

    // ----------------------------------------------

	private bool IsBottomOfTargetLowerThanLimit(RectTransform target, int rowOffset = 0)
    {
        // One cell height is added to the pivot depth as the target's lower extent. Example: Y 0,
        // viewport 450, padding 10, cell 100 give a limit of 440, so a pivot at depth 350 reaches
        // 450 and counts as too low.
        bool check = (-target.anchoredPosition.y + _cellSizeY > _lastContentAnchoredPositionY + _containerSizeY - _contentPaddingBottom - (rowOffset * _cellSizeY));
		return check;
    }

    #endregion

    // ------------------------------------------

    #region Place Target

    // ----------------------------------------------

	private int PlaceTargetOnTopRow(RectTransform target, bool smooth, int offset = 0)
    {
        Vector2 newLocalPos = new Vector2(_content.anchoredPosition.x, _content.anchoredPosition.y);
		// Subtracting the part of the cell above its pivot gives the cell's top edge. Example:
		// depth 550, pivot.y 0.5, cell 100, padding 10 give Y 490, which puts the cell top 10
		// below the window top.
		newLocalPos.y = -target.anchoredPosition.y - _cellSizeY * (1.0f - target.pivot.y) - (offset * _cellSizeY) - _contentPaddingTop;
        return UpdateContentPosition(newLocalPos, target, smooth);
    }

    // ----------------------------------------------

	private int PlaceTargetOnBottomRow(RectTransform target, bool smooth, int offset = 0)
    {
        Vector2 newLocalPos = new Vector2(_content.anchoredPosition.x, _content.anchoredPosition.y);
		// BottomOfContainerWindow is the top of the last whole row. Example: viewport 450 and cell
		// 100 give 4 rows and 300; a cell top at 500 with padding 10 gives Y 210.
		newLocalPos.y = -target.anchoredPosition.y - _cellSizeY * (1.0f - target.pivot.y) + (offset * _cellSizeY) - BottomOfContainerWindow() + _contentPaddingBottom;
        return UpdateContentPosition(newLocalPos, target, smooth);
    }

    // ----------------------------------------------

    private int PlaceTargetOnSpecificRow(RectTransform target, bool smooth, int row = 1)
    {
        Vector2 newLocalPos = new Vector2(_content.anchoredPosition.x, _content.anchoredPosition.y);
        // Row 1 puts the cell's top edge on the window top with no padding, and each further row
        // is one cell lower. Example: cell top 500 and row 3 give Y 300.
        newLocalPos.y = -target.anchoredPosition.y - _cellSizeY * (1.0f - target.pivot.y) - GetRowPosition(row);
        return UpdateContentPosition(newLocalPos, target, smooth);
    }

    // ----------------------------------------------

    private void ResetPosition()
    {
        _content.anchoredPosition = new Vector2(_content.anchoredPosition.x, 0);
        _lastContentAnchoredPositionY = 0.0f;
    }

    #endregion

    // ------------------------------------------

    #region Return Content Position

    // ----------------------------------------------

    private int UpdateContentPosition(Vector2 newAnchoredPosition, RectTransform target, bool smooth)
    {
        // Content shorter than the viewport can only sit at 0.
        newAnchoredPosition.y = Mathf.Clamp(newAnchoredPosition.y, 0.0f, GetMaxAnchoredPosition());
        // A new placement cancels any running animation, so the latest request wins.
        if (_lerpContent != null)
        {
            StopCoroutine(_lerpContent);
            _lerpContent = null;
        }

        if (!smooth)
        {
            _content.anchoredPosition = newAnchoredPosition;
        }
        else
        {
            _lerpContent = StartCoroutine(LerpContentPosition(newAnchoredPosition));
        }

        _lastContentAnchoredPositionY = newAnchoredPosition.y;

        // Return row
        return CalculateCurrentRow(newAnchoredPosition, target);
    }

    // ----------------------------------------------

    private IEnumerator LerpContentPosition(Vector2 newAnchoredPosition)
    {
        // Starts from the live position, so an interrupted animation continues from wherever the
        // content stopped.
        Vector2 startPosition = _content.anchoredPosition;
        // Unscaled time keeps the animation running while Time.timeScale is 0.
        float startTime = Time.unscaledTime;
        float lerpPercent = 0.0f;

        // Ends once the percent reaches 1, then the content is set exactly on the target. A zero
        // _animTime gives a percent of infinity, which also ends the loop.
        while (lerpPercent < 1.0f)
        {
            yield return new WaitForEndOfFrame();
            lerpPercent = (Time.unscaledTime - startTime) / _animTime;
            _content.anchoredPosition = Vector2.Lerp(startPosition, newAnchoredPosition, lerpPercent);
        }
        _content.anchoredPosition = newAnchoredPosition;
    }

    #endregion

    // ------------------------------------------

    #region Utils

    private int GetMaxNumberOfRows()
    {
        // Truncates: a 450 viewport with 100 cells holds 4 whole rows.
        return ((int)(_containerSizeY / _cellSizeY));
    }

    // ----------------------------------------------

    private float GetMaxAnchoredPosition()
    {
        return (Mathf.Max(0, _content.rect.height - _containerSizeY));
    }

    // ----------------------------------------------

    private float GetRowPosition(int row = 1)
    {
		return _cellSizeY * (row - 1);
    }

    // ----------------------------------------------

    private float BottomOfContainerWindow()
    {
		return GetRowPosition(GetMaxNumberOfRows());
    }

    // ----------------------------------------------

    private int CalculateCurrentRow(Vector2 newAnchoredPosition, RectTransform target)
    {
        // Rounds the target's distance below the window top, in cells, to a one-based row.
        // Example: depth 550, Y 330, cell 100 give 2.2, which rounds to 2, so row 3.
        return (1 + Mathf.RoundToInt((-target.anchoredPosition.y - newAnchoredPosition.y) / (_cellSizeY)));
    }

    #endregion
}
