/*
 * Plays a MovieTexture through an unlit material that a RawImage can display, and raises lifecycle
 * events. Load forces looping, so Update detects each loop by adding up play time against the
 * duration and raises OnRestart. It detects a stop by watching isPlaying fall from one frame to
 * the next. Pause and Stop set _lastIsPlaying and _isPaused so that a pause isn't reported as a
 * stop.
 */
using System;
using UnityEngine;

public class StandaloneMoviePlayer : IMoviePlayer
{
	private MovieData _movieData;

	private MovieTexture _movieTexture;

	private Material _material;

	private bool _lastIsPlaying;

	private bool _isPaused;

	private float _currentTime;

	private string _currentPath;

	public MovieData Data
	{
		get
		{
			return _movieData;
		}
	}

	public bool IsReady
	{
		get
		{
			return _movieTexture != null && _movieTexture.isReadyToPlay;
		}
	}

	public bool IsPlaying
	{
		get
		{
			return _movieTexture != null && _movieTexture.isPlaying;
		}
	}

	public MovieTexture MovieTexture
	{
		get
		{
			return _movieTexture;
		}
	}

	public Material MovieMaterial
	{
		get
		{
			return _material;
		}
		set
		{
			_material = value;
			// Assigning a material rebinds the current texture to it.
			_material.mainTexture = _movieTexture;
		}
	}

	public event Action OnPlayed;

	public event Action OnStop;

	public event Action OnRestart;

	public event Action<bool> OnPaused;

	public StandaloneMoviePlayer()
	{
		Shader shader = Shader.Find("Unlit/Texture");
		_material = new Material(shader);
	}

	public void Load(MovieData data)
	{
		_movieData = data;
		_movieTexture = data._standaloneMovie;
		_movieTexture.loop = true;
		_material.mainTexture = _movieTexture;
	}

	public void Load(MovieTexture movieTexture)
	{
		_movieTexture = movieTexture;
		_movieTexture.loop = true;
		_material.mainTexture = _movieTexture;
	}

	public void Update()
	{
		if (_movieTexture != null)
		{
			if (_lastIsPlaying && _movieTexture.isPlaying)
			{
				// Time accumulates only when the movie was playing last frame and still is. It
				// uses scaled deltaTime. Example: duration 10 and time 10.02 wrap to 0.02 and
				// raise OnRestart.
				_currentTime += Time.deltaTime;
				if (_currentTime > _movieTexture.duration)
				{
					_currentTime %= _movieTexture.duration;
					if (this.OnRestart != null)
					{
						this.OnRestart();
					}
				}
			}
			// A movie that stops by itself raises OnStop here.
			if (_lastIsPlaying && !_movieTexture.isPlaying && this.OnStop != null)
			{
				this.OnStop();
			}
			_lastIsPlaying = _movieTexture.isPlaying;
		}
	}

	public void Play()
	{
		if (IsReady)
		{
			// Stopping first makes Play start from the beginning.
			_movieTexture.Stop();
			_movieTexture.Play();
			_currentTime = 0f;
			_isPaused = false;
			if (this.OnPlayed != null)
			{
				this.OnPlayed();
			}
		}
	}

	public void Pause(bool pause)
	{
		if (_movieTexture == null)
		{
			return;
		}
		if (IsPlaying && pause)
		{
			_movieTexture.Pause();
			// Clearing _lastIsPlaying stops the next Update from reporting the pause as a stop.
			_lastIsPlaying = false;
			_isPaused = true;
		}
		else if (!pause)
		{
			_isPaused = false;
			// Unpausing calls Play whatever the previous state, and OnPaused(false) is raised
			// anyway.
			_movieTexture.Play();
		}
		if (this.OnPaused != null)
		{
			this.OnPaused(pause);
		}
	}

	public void Stop()
	{
		// A paused movie isn't playing, so _isPaused lets it still be stopped and report OnStop.
		if (IsPlaying || (_movieTexture != null && _isPaused))
		{
			_isPaused = false;
			_movieTexture.Stop();
			_lastIsPlaying = false;
			if (this.OnStop != null)
			{
				this.OnStop();
			}
		}
	}
}
