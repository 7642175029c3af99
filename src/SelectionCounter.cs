/*
 * Provides a left/right option selector for UI navigation. Left and Right moves, arrow clicks and
 * RestoreDefault change the index over _values, while Up and Down go to normal Selectable
 * navigation. Each index change raises OnIndexChanged with the new index and OnLabelChanged with
 * its string. Moves wrap around when _canLoop is set and stop at the ends otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

[AddComponentMenu("UI/TGB/SelectionList", 100), RequireComponent(typeof(RectTransform))]
public class SelectionCounter : Selectable, ICanvasElement
{
	[System.Serializable]
	public class SelectionCounterIndex : UnityEvent<int>
	{
	}

	[System.Serializable]
	public class SelectionCounterLabel : UnityEvent<string>
	{
	}

	public string[] _values;

	public string _defaultValue;

	public Text _leftArrow;

	public Text _rightArrow;

	public Font _selectedFont;

	private Font _defaultFont;

	public bool _canLoop;

	[System.NonSerialized, HideInInspector]
	public bool Ready;

	private int _currentIndex;

	public SelectionCounterIndex OnIndexChanged;

	public SelectionCounterLabel OnLabelChanged;

	public int CurrentIndex
	{
		get
		{
			return _currentIndex;
		}
		set
		{
			// Events fire only when the index actually changes, and the value is not
			// range-checked; callers that need the label shown for an unchanged index use Refresh.
			if (_currentIndex != value)
			{
				_currentIndex = value;
				if (OnIndexChanged != null)
				{
					OnIndexChanged.Invoke(_currentIndex);
				}
				if (OnLabelChanged != null)
				{
					OnLabelChanged.Invoke(CurrentLabel);
				}
			}
		}
	}

	public string CurrentLabel
	{
		get
		{
			// There is no bounds check, so _currentIndex must lie within a non-empty _values
			// whenever the label is read.
			return _values[_currentIndex];
		}
	}

	public override Selectable FindSelectableOnLeft()
	{
		// Returning null keeps horizontal navigation from leaving the control, since OnMove uses
		// Left and Right to change the value.
		return null;
	}

	public override Selectable FindSelectableOnRight()
	{
		return null;
	}

	protected override void Awake()
	{
		base.Awake();
		// Both arrows later return to the left arrow's starting font, so _leftArrow must be
		// assigned.
		_defaultFont = _leftArrow.font;
		if (OnIndexChanged != null)
		{
			OnIndexChanged.Invoke(_currentIndex);
		}
		// The label event is skipped when there are no values, since CurrentLabel would index an
		// empty array.
		if (OnLabelChanged != null && _values.Length > 0)
		{
			OnLabelChanged.Invoke(CurrentLabel);
		}
		Ready = true;
	}

	public void Refresh()
	{
		if (OnLabelChanged != null)
		{
			OnLabelChanged.Invoke(CurrentLabel);
		}
	}

	public override void OnMove(AxisEventData eventData)
	{
		if (!IsActive() || !IsInteractable())
		{
			base.OnMove(eventData);
		}
		else if (eventData.moveDir == MoveDirection.Up || eventData.moveDir == MoveDirection.Down)
		{
			base.OnMove(eventData);
		}
		else
		{
			Move(eventData.moveDir);
		}
	}

	private void Move(MoveDirection direction)
	{
		if (_values != null && _values.Length > 0)
		{
			int newIndex = _currentIndex;
			switch (direction)
			{
			case MoveDirection.Right:
				newIndex = _currentIndex + 1;
				break;
			case MoveDirection.Left:
				newIndex = _currentIndex - 1;
				break;
			}
			if (_canLoop)
			{
				// With three values, moving left from 0 gives (3 - 1) % 3 = 2 and moving right
				// from 2 gives (3 + 3) % 3 = 0; without looping the index is clamped to the range
				// 0 to 2.
				newIndex = (_values.Length + newIndex) % _values.Length;
			}
			else
			{
				newIndex = Mathf.Clamp(newIndex, 0, _values.Length - 1);
			}
			CurrentIndex = newIndex;
		}
	}

	protected override void OnDisable()
	{
		ResetFonts();
		base.OnDisable();
	}

	public void Rebuild(CanvasUpdate executing)
	{
	}

	public void LayoutComplete()
	{
	}

	public void GraphicUpdateComplete()
	{
	}

	private void ResetFonts()
	{
		_leftArrow.font = _defaultFont;
		_rightArrow.font = _defaultFont;
	}

	public void OnMouseEnterLeft()
	{
		_leftArrow.font = _selectedFont;
	}

	public void OnMouseEnterRight()
	{
		_rightArrow.font = _selectedFont;
	}

	public void OnMouseExitLeft()
	{
		_leftArrow.font = _defaultFont;
	}

	public void OnMouseExitRight()
	{
		_rightArrow.font = _defaultFont;
	}

	public void ClickLeft()
	{
		Move(MoveDirection.Left);
	}

	public void ClickRight()
	{
		Move(MoveDirection.Right);
	}

	public void RestoreDefault()
	{
		if (_values != null && _values.Length > 0)
		{
			// With one value or no default set, the first value is recorded as the default and the
			// index is left unchanged.
			if (_values.Length == 1 || string.IsNullOrEmpty(_defaultValue))
			{
				_defaultValue = _values[0];
				return;
			}
			int index = _currentIndex;
			bool found = false;
			// The search starts at the current index and checks at most one pass over the values.
			// For three values, current index 2 and the default at 0, it checks 2, then wraps to 0
			// and selects it.
			for (int triesLeft = _values.Length; triesLeft > 0 && !found; triesLeft--)
			{
				if (_values[index] == _defaultValue)
				{
					CurrentIndex = index;
					found = true;
					continue;
				}
				index++;
				// The search wraps past the end even without looping, so values before the
				// start index are checked too.
				if (_canLoop)
				{
					index = (_values.Length + index) % _values.Length;
				}
				else
				{
					index = Mathf.Clamp(index % _values.Length, 0, _values.Length - 1);
				}
			}
			if (!found)
			{
				Debug.LogError("Default value not found : " + base.name);
			}
		}
	}
}
