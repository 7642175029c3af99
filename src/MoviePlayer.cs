/*
 * Plays a MovieData on a RawImage through an inner StandaloneMoviePlayer and plays its audio track
 * on an AudioSource. Play queues a coroutine that waits for any current movie to stop, then waits
 * _playDelay before loading and playing. Stop is deferred so that a movie runs at least _stopDelay
 * seconds after it last started. Events from the inner player set _movieIsPlaying and
 * _lastTimePlay and are relayed as MovieStart, MovieStop and MoviePaused, while focus changes
 * pause and resume playback.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class MoviePlayer : MonoBehaviour
{
	public Material _ps4Material;

	public UILocalizeText _subtitles;

	private float _lastTimePlay;

	private Coroutine _waitToPlayCoroutine;

	private Coroutine _waitToStopCoroutine;

	private AudioSource _audioSource;

	private RawImage _movieContener;

	private bool _init;

	private float _playDelay = 0.5f;

	private float _stopDelay = 0.5f;

	private IMoviePlayer _moviePlayer;

	private bool _movieIsPlaying;

	public bool Pause
	{
		get
		{
			// Reports paused whenever the movie isn't playing, so a stopped or unloaded movie also
			// counts as paused; the setter forwards only actual changes.
			return !_moviePlayer.IsPlaying;
		}
		set
		{
			if (Pause != value)
			{
				_moviePlayer.Pause(value);
			}
		}
	}

	public MovieData MovieData
	{
		get
		{
			return _moviePlayer.Data;
		}
	}

	public event Action MovieStart;

	public event Action MovieStop;

	public event Action<bool> MoviePaused;

	private void Awake()
	{
		// Play may already have run Init if it was called before Awake; the flag prevents
		// subscribing to events twice.
		if (!_init)
		{
			Init();
		}
	}

	private void Init()
	{
		_movieContener = GetComponent<RawImage>();
		_moviePlayer = new StandaloneMoviePlayer();
		_audioSource = GetComponent<AudioSource>();
		if (_audioSource == null)
		{
			_audioSource = base.gameObject.AddComponent<AudioSource>();
		}
		_audioSource.spatialize = false;
		// Depends on Camera.main and adds an AudioListener to it if it has none, so the movie
		// audio can be heard.
		AudioListener listener = Camera.main.GetComponent<AudioListener>();
		if (listener == null)
		{
			Camera.main.gameObject.AddComponent<AudioListener>();
		}
		_moviePlayer.OnPlayed += OnPlayed;
		_moviePlayer.OnStop += OnStop;
		_moviePlayer.OnPaused += OnPaused;
		_moviePlayer.OnRestart += OnRestart;
		_movieContener.material = _moviePlayer.MovieMaterial;
		GameEventManager.OnFocusChange += OnFocusChanged;
		_init = true;
	}

	private void OnDestroy()
	{
		GameEventManager.OnFocusChange -= OnFocusChanged;
	}

	private void OnDisable()
	{
		if (_movieIsPlaying)
		{
			// Coroutines on a disabled object don't run, so the stop is handed to a separate
			// object. The delay is the rest of _stopDelay; for example, a movie started 0.2 s ago
			// with the default 0.5 gets 0.3 s.
			MoviePlayerCoroutine.StopWithDelay(_moviePlayer, _stopDelay - (Time.time - _lastTimePlay));
		}
		// Any pending play or stop is discarded when the object is disabled.
		StopAllCoroutines();
		_waitToPlayCoroutine = null;
		_waitToStopCoroutine = null;
	}

	private void AdaptSize()
	{
	}

	private void Update()
	{
		_moviePlayer.Update();
		AdaptSize();
	}

	public void Play(MovieTexture movie = null)
	{
	}

	public void Play(MovieData data)
	{
		if (!_init)
		{
			Init();
		}
		if (_waitToPlayCoroutine != null)
		{
			// Repeated Play calls restart the wait, so only the latest data is loaded.
			StopCoroutine(_waitToPlayCoroutine);
		}
		_waitToPlayCoroutine = StartCoroutine(WaitToPlay(data));
	}

	private IEnumerator WaitToPlay(MovieData data)
	{
		// _movieIsPlaying is cleared by OnStop, so a new movie waits until the current one has
		// stopped.
		while (_movieIsPlaying)
		{
			yield return null;
		}
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(_playDelay));
		_moviePlayer.Load(data);
		_moviePlayer.Play();
		// Marks the RawImage dirty so it redraws with the newly loaded texture.
		_movieContener.SetAllDirty();
		_waitToPlayCoroutine = null;
	}

	private IEnumerator WaitToStop()
	{
		// Remaining minimum play time, clamped to between 0 and the delay. Example: played at
		// 10.0, now 10.2, delay 0.5 gives 0.3; if now is 11.0 the raw value is -0.5, which gives
		// 0.
		float waitTime = Mathf.Clamp(_lastTimePlay - Time.time + _stopDelay, 0f, _stopDelay);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(waitTime));
		// Checked again because the movie may have stopped on its own during the wait.
		if (_movieIsPlaying)
		{
			StopDirect();
		}
		_waitToStopCoroutine = null;
	}

	private void StopDirect()
	{
		_moviePlayer.Stop();
	}

	public void Stop()
	{
		if (_waitToPlayCoroutine != null)
		{
			StopCoroutine(_waitToPlayCoroutine);
			_waitToPlayCoroutine = null;
		}
		// Starts no second stop if one is already pending or nothing is playing.
		if (_movieIsPlaying && _waitToStopCoroutine == null)
		{
			_waitToStopCoroutine = StartCoroutine(WaitToStop());
		}
	}

	private void OnRestart()
	{
		// A loop restart counts as a new start, so the minimum-play timer resets and listeners
		// such as subtitles begin again.
		_movieIsPlaying = true;
		_lastTimePlay = Time.time;
		if (this.MovieStart != null)
		{
			this.MovieStart();
		}
	}

	private void OnPlayed()
	{
		_movieIsPlaying = true;
		_lastTimePlay = Time.time;
		if (this.MovieStart != null)
		{
			this.MovieStart();
		}
		if (_audioSource != null)
		{
			// The cast relies on Init creating a StandaloneMoviePlayer.
			_audioSource.clip = (_moviePlayer as StandaloneMoviePlayer).MovieTexture.audioClip;
			_audioSource.Play();
			// Volume is the SFX bus volume scaled by a percentage modifier; for example, 1 and 80
			// give 0.8.
			_audioSource.volume = SettingsManager.Instance.Data._audioSettings.GetBusVolume(AK.GAME_PARAMETERS.SFX_VOLUME) * Tweakables.instance.soundSettings.howToPlayVolumeMod / 100f;
		}
	}

	private void OnStop()
	{
		_movieIsPlaying = false;
		if (this.MovieStop != null)
		{
			this.MovieStop();
		}
		if (_audioSource != null)
		{
			_audioSource.Stop();
		}
	}

	private void OnPaused(bool pause)
	{
		if (this.MoviePaused != null)
		{
			this.MoviePaused(pause);
		}
		if ((bool)_audioSource)
		{
			if (pause)
			{
				_audioSource.Pause();
			}
			else
			{
				_audioSource.Play();
			}
		}
	}

	private void OnFocusChanged(bool focus)
	{
		// Losing focus pauses the movie and regaining focus resumes it.
		Pause = !focus;
	}
}
