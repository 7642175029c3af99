using System;
using UnityEngine;
using UnityEngine.UI;

public class SubtitlesManager : UnitySingleton<SubtitlesManager>
{
    /// <summary>Raised when a subtitle is shown.</summary>
    public event Action SubtitlesShowOn;

    /// <summary>Raised when the subtitle is hidden.</summary>
    public event Action SubtitlesShowOff;

    private Text _uiText;
    public float _minTimeOnScreen = 3f;
    public float _maxTimeOnScreen = 10f;

    Coroutine showCoroutine;
    float _lastSubtitlesTime;

    /// <summary>Retrieve all text components in children and store first.</summary>
    public override void Init()
    {
        Text[] texts = GetComponentsInChildren<Text>(true);
        if (texts != null && texts.Length > 0)
        {
            // Only the first text found, including inactive ones, shows subtitles.
            _uiText = texts[0];
        }
        base.Init();
    }

    /// <summary>Calling PostSubtitle with max time on screen.</summary>
    public void PostSubtitle(string text)
    {
        PostSubtitle(text, _maxTimeOnScreen);
    }

    /// <summary>Enabling UGUI Text until secondToWait time has pass.</summary>
    public void PostSubtitle(string text, float delay)
    {
        // Does nothing without a text component or when subtitles are off in settings, so no show
        // event is raised.
        if (_uiText != null && SettingsManager.Instance.Data._audioSettings.Subtitles == true)
        {
            if (showCoroutine != null)
            {
                // A new line replaces the pending hide, so its full delay starts from now.
                StopCoroutine(showCoroutine);
            }
            _uiText.text = text;
            _lastSubtitlesTime = Time.unscaledTime;
            if (SubtitlesShowOn != null)
            {
                SubtitlesShowOn();
            }
            showCoroutine = StartCoroutine(ShowSubtitle(delay));
        }
    }

    /// <summary>Start coroutine to wait some seconds before stopping.</summary>
    public void StopSubtitle()
    {
        if (showCoroutine != null)
        {
            StopCoroutine(showCoroutine);
            // Keeps a line up at least _minTimeOnScreen seconds. Example: posted at 10.0, stop at
            // 11.2 with 3 minimum waits 1.8 more seconds.
            if (Time.unscaledTime - _lastSubtitlesTime >= _minTimeOnScreen)
            {
                // already past minimum time, so stop
                if (SubtitlesShowOff != null)
                {
                    SubtitlesShowOff();
                }
            }
            else
            {
                //otherwise, wait until minimum reading time is reached
                showCoroutine = StartCoroutine(ShowSubtitle(_minTimeOnScreen - (Time.unscaledTime - _lastSubtitlesTime)));
            }
        }
    }

    public void CloseSubtitle()
    {
        if (showCoroutine != null)
        {
            StopCoroutine(showCoroutine);
        }
        // Raises the hide event only when a show was pending, and clears it so later stops do
        // nothing.
        if (showCoroutine != null)
        {
            StopCoroutine(showCoroutine);
            showCoroutine = null;

            if (SubtitlesShowOff != null)
            {
                SubtitlesShowOff();
            }
        }
    }

    System.Collections.IEnumerator ShowSubtitle(float delay)
    {
        // Uses real seconds, not scaled time, so the wait continues while the game is paused.
        yield return Yielders.WaitForSeconds(delay);
        if (SubtitlesShowOff != null)
        {
            SubtitlesShowOff();
        }
    }

}
