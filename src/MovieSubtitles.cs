/*
 * Shows timed subtitles for a MoviePlayer. The MovieStart event restarts a coroutine that steps
 * through the movie's subtitle entries, and MovieStop cancels it and clears the text. Time is
 * counted only while the player isn't paused, so subtitles stay in step through pauses.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UILocalizeText))]
public class MovieSubtitles : MonoBehaviour
{
	public MoviePlayer _moviePlayer;

	private UILocalizeText _localizeText;

	private IEnumerator Coroutine;

	private void Start()
	{
		_localizeText = GetComponent<UILocalizeText>();
		if (_moviePlayer != null)
		{
			_moviePlayer.MovieStart += OnMovieStart;
			_moviePlayer.MovieStop += OnMovieStop;
		}
	}

	private void OnDestroy()
	{
		if (_moviePlayer != null)
		{
			_moviePlayer.MovieStart -= OnMovieStart;
			_moviePlayer.MovieStop -= OnMovieStop;
		}
	}

	private void OnMovieStart()
	{
		_localizeText.ChangeID(string.Empty);
		if (Coroutine != null)
		{
			StopCoroutine(Coroutine);
		}
		// A movie without subtitle entries leaves the text empty.
		if (_moviePlayer.MovieData._subtitles != null && _moviePlayer.MovieData._subtitles.Length > 0)
		{
			Coroutine = SubtitleCoroutine(_moviePlayer.MovieData._subtitles);
			StartCoroutine(Coroutine);
		}
	}

	private IEnumerator SubtitleCoroutine(MovieData.VideoSubtitle[] videoSubtitles)
	{
		float time = 0f;
		int i = 0;
		_localizeText.SetText(string.Empty);
		while (i < videoSubtitles.Length)
		{
			// Entries must be sorted by start time. An entry whose start has already passed is
			// shown at once.
			while (time < videoSubtitles[i]._startTime)
			{
				if (!_moviePlayer.Pause)
				{
					// Unscaled time is used, so time-scale changes don't shift the subtitles.
					time += Time.unscaledDeltaTime;
				}
				yield return new WaitForEndOfFrame();
			}
			// The "_PC" suffix selects the localisation key. Example: an entry running from 2.0 to
			// 4.5 is shown from 2 s to 4.5 s of unpaused time.
			_localizeText.ChangeID(videoSubtitles[i]._subtitleID + "_PC");
			while (time < videoSubtitles[i]._endTime)
			{
				if (!_moviePlayer.Pause)
				{
					time += Time.unscaledDeltaTime;
				}
				yield return new WaitForEndOfFrame();
			}
			_localizeText.ChangeID(string.Empty);
			i++;
		}
		yield return null;
		Coroutine = null;
	}

	private void OnMovieStop()
	{
		_localizeText.ChangeID(string.Empty);
		if (Coroutine != null)
		{
			StopCoroutine(Coroutine);
		}
		Coroutine = null;
	}
}
