/*
 * Popup that counts down from _duration seconds and cancels itself when time runs out. The
 * localized message is used as a format string, with the remaining seconds as {0}. A coroutine
 * started in Open rewrites that text every frame and is stopped when the group closes.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIMenuGroup))]
public class UIPopupTimed : UIPopup
{
	private Coroutine _updateTimer;

	public float _duration = 15f;

	public override void Open(string title, string message, string okLabel, Action okEvent, string cancelLabel, Action cancelEvent)
	{
		base.Open(title, message, okLabel, okEvent, cancelLabel, cancelEvent);
		float timeStarted = Time.unscaledTime;
		float timeRemaining = _duration;
		_messageText.text = string.Format(UnitySingleton<LocalizationManager>.Instance.GetText(message), timeRemaining.ToString("00"));
		_updateTimer = StartCoroutine(UpdateTimer(message, timeRemaining, timeStarted));
	}

	private IEnumerator UpdateTimer(string message, float timeRemaining, float timeStarted)
	{
		while (timeRemaining > 0f)
		{
			yield return new WaitForEndOfFrame();
			// Unscaled time keeps counting even when the time scale is 0. Example: with _duration
			// 15 and 4.2 s elapsed, 10.8 formats with "00" as "11".
			timeRemaining = _duration - (Time.unscaledTime - timeStarted);
			_messageText.text = string.Format(UnitySingleton<LocalizationManager>.Instance.GetText(message), timeRemaining.ToString("00"));
		}
		CancelClicked();
	}

	protected override void OnClosed()
	{
		if (_updateTimer != null)
		{
			StopCoroutine(_updateTimer);
		}
		base.OnClosed();
	}
}
