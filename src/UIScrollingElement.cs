/*
 * Asks the UIScrollingHandler on the grandparent transform to scroll to this element when it is
 * selected or force-selected. Static flags shared by all elements describe the next scroll.
 * Flag_MenuOpen marks it as the first scroll after a menu opens, and Flag_KeepRow carries
 * smoothing and row settings. Each flag is consumed by the first element that scrolls. _waitFrame
 * delays that scroll to the end of the frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIScrollingElement : MonoBehaviour, IEventSystemHandler, ISelectHandler
{
	public static bool _waitFrame = true;

	private static bool _smooth;

	private static bool flag_menuOpen = true;

	private static eUIScrollingType _rowConfig;

	private static int _param;

	private static bool flag_overrideScrollingParams;

	private bool _isReady;

	private UIScrollingHandler _uiScrollingHandler;

	public static void Flag_MenuOpen()
	{
		flag_menuOpen = true;
		flag_overrideScrollingParams = false;
		_waitFrame = true;
		_smooth = false;
	}

	public static void Flag_KeepRow(bool smooth, eUIScrollingType config = eUIScrollingType.USEROW, int param = 0)
	{
		flag_overrideScrollingParams = true;
		flag_menuOpen = false;
		_waitFrame = true;
		_smooth = smooth;
		_rowConfig = config;
		// The parameter is kept only for AWAYFROMEDGE; any other config stores 0.
		_param = ((config == eUIScrollingType.AWAYFROMEDGE) ? param : 0);
	}

	private void Start()
	{
		if (!_isReady)
		{
			Init();
		}
	}

	private void Init()
	{
		if (_uiScrollingHandler == null)
		{
			_uiScrollingHandler = base.transform.parent.parent.GetComponent<UIScrollingHandler>();
		}
		_isReady = true;
	}

	public void OnSelect(BaseEventData eventData)
	{
		if (!_isReady)
		{
			Init();
		}
		// In manual mode, selection alone does not scroll; ForceSelect still does.
		if (!_uiScrollingHandler.ManualMode)
		{
			SelectThis();
		}
	}

	public void ForceSelect(bool contentModified = true)
	{
		if (!_isReady)
		{
			Init();
		}
		// Passing false leaves an already pending wait in place rather than clearing it.
		_waitFrame |= contentModified;
		SelectThis(true);
	}

	private void SelectThis(bool force = false)
	{
		StartCoroutine(UpdateScrolling());
	}

	private IEnumerator UpdateScrolling()
	{
		if (_waitFrame)
		{
			yield return new WaitForEndOfFrame();
			_waitFrame = false;
		}
		// Override parameters take precedence over the menu-open flag.
		if (flag_overrideScrollingParams)
		{
			flag_overrideScrollingParams = false;
			_uiScrollingHandler.UpdateScrolling(base.transform as RectTransform, _smooth, _rowConfig, _param);
		}
		else if (flag_menuOpen)
		{
			flag_menuOpen = false;
			_uiScrollingHandler.UpdateScrolling(base.transform as RectTransform, _smooth);
		}
		else
		{
			_uiScrollingHandler.UpdateScrolling(base.transform as RectTransform);
		}
	}
}
