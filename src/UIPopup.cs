/*
 * Confirm/cancel popup built on a UIMenuGroup. Open remembers the menu group that was current and
 * fills in the localized title and message. It shows or hides each button depending on whether its
 * label is empty, then opens its own group over the current one. Each stored callback chain first
 * reopens and restores the remembered group, then runs the caller's action. OK closes the group
 * and runs the OK chain; cancel, or a close without OK, runs the cancel chain.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(UIMenuGroup))]
public class UIPopup : Selectable, ISubmitHandler, IEventSystemHandler
{
	private UIMenuGroup _menuGroup;

	public Text _titleText;

	public Text _messageText;

	public UIMenuInputElement _okInput;

	public UIMenuInputElement _cancelInput;

	private Action _okEvent;

	private Action _cancelEvent;

	private bool _init;

	private bool _isOk;

	public GameObject _option1;

	public GameObject _option2;

	public UIMenuGroup MenuGroup
	{
		get
		{
			return _menuGroup;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		if (!_init)
		{
			Init();
		}
	}

	/// <summary>
	/// Init can run from Awake or from Open, whichever comes first; _init prevents the Closed
	/// handler from being subscribed twice.
	/// </summary>
	private void Init()
	{
		_menuGroup = GetComponent<UIMenuGroup>();
		_menuGroup.Closed += OnClosed;
		_init = true;
	}

	public virtual void Open(string title, string message, string okLabel, Action okEvent, string cancelLabel, Action cancelEvent)
	{
		if (!_init)
		{
			Init();
		}
		_isOk = false;
		UIMenuGroup current = UIMenuGroup._currentGroup;
		_okEvent = delegate
		{
			current.Open(false);
			UIMenuGroup._currentGroup = current;
		};
		_cancelEvent = delegate
		{
			current.Open(false);
			UIMenuGroup._currentGroup = current;
		};
		_titleText.text = UnitySingleton<LocalizationManager>.Instance.GetText(title);
		_messageText.text = UnitySingleton<LocalizationManager>.Instance.GetText(message);
		if (_okInput == null)
		{
			Debug.LogError("PopUp Ok Button is null");
		}
		if (_cancelInput == null)
		{
			Debug.LogError("PopUp Cancel Button is null");
		}
		if (!string.IsNullOrEmpty(okLabel))
		{
			_option1.SetActive(true);
			_okInput.SetLabel(okLabel);
			_okEvent += okEvent;
		}
		else
		{
			_option1.SetActive(false);
		}
		if (!string.IsNullOrEmpty(cancelLabel))
		{
			_option2.SetActive(true);
			_cancelInput.SetLabel(cancelLabel);
			_cancelEvent += cancelEvent;
		}
		else
		{
			// With an OK button but no cancel button, dismissing the popup another way still runs
			// the caller's OK action.
			if (!string.IsNullOrEmpty(okLabel))
			{
				_cancelEvent += okEvent;
			}
			_option2.SetActive(false);
		}
		_menuGroup.OpenOver();
	}

	public void OkClicked()
	{
		_isOk = true;
		_menuGroup.Close(OnValidated);
	}

	private void OnValidated()
	{
		if (_okEvent != null)
		{
			_okEvent();
		}
	}

	public void CancelClicked()
	{
		_menuGroup.Close(OnCanceled);
	}

	private void OnCanceled()
	{
		if (_cancelEvent != null)
		{
			_cancelEvent();
			// Clearing the chain means the caller's action runs once, even if both the close
			// callback and the Closed event reach this method.
			_cancelEvent = null;
		}
	}

	protected virtual void OnClosed()
	{
		if (!_isOk)
		{
			OnCanceled();
		}
	}

	public void OnSubmit(BaseEventData eventData)
	{
		OkClicked();
	}
}
