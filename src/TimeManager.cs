/*
 * Owns Unity's global time scale, driven by a stack of timed time-scale requests raised through
 * game events. The top entry sets the scale and counts down in unscaled time; when it expires it
 * is popped and the next entry applies. Pause and lost focus force the scale to 0 without touching
 * the stack. Debug slow motion multiplies whatever scale is applied, and game resets or state
 * changes clear the stack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeManager : UnitySingleton<TimeManager> 
{
    /// <summary>
    /// Duration marking a request that never counts down and stays until it is cleared.
    /// </summary>
    public static float indefiniteDuration = -999f;

	public static float timeScale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }

    public bool useDebugTimeScale;
    public float debugTimeScale = 0.3f;

    bool onPause;
    bool hasFocus = true;
	private TimeScaleStack timeScaleStack = new TimeScaleStack ();

    private void Start()
    {
        timeScaleStack.Clear();
        GameEventManager.OnRequestTimeScaleChange += OnRequestTimeScaleChange;
		GameEventManager.OnGameReset += OnGameReset;
        GameEventManager.OnToggleSlowMotion += OnToggleSlowMotion;
        GameEventManager.OnGamePause += OnGamePause;
        GameEventManager.OnFocusChange += OnFocusChanged;
        GameEventManager.OnChangeGameState += OnChangeGameState;
    }

    private void OnDestroy()
    {
        GameEventManager.OnRequestTimeScaleChange -= OnRequestTimeScaleChange;
		GameEventManager.OnGameReset -= OnGameReset;
        GameEventManager.OnToggleSlowMotion -= OnToggleSlowMotion;
        GameEventManager.OnGamePause -= OnGamePause;
        GameEventManager.OnFocusChange -= OnFocusChanged;
        GameEventManager.OnChangeGameState -= OnChangeGameState;
    }

    void ResetVariables()
    {
        timeScaleStack.Clear();
        if(!onPause)
            SetTimeScale(1);
        else
            SetTimeScale(0);
    }

    void OnGameReset()
    {
        ResetVariables();
    }

    void OnChangeGameState(GameState previousGameState, GameState  newGameState)
    {
        ResetVariables();
    }

    void OnToggleSlowMotion()
    {
        useDebugTimeScale = !useDebugTimeScale;
        // While paused or unfocused the scale stays 0; the new multiplier takes effect when a
        // later call applies the stack.
        if(!onPause && hasFocus)
            SetTimeScale();
    }

    private void Update()
    {
        if (!onPause && hasFocus && timeScaleStack.Count > 0)
        {
			TimeScaleInfo info = timeScaleStack.Peek ();
            if(info.duration != TimeManager.indefiniteDuration)
            {
                // Unscaled time is used so a slowed or frozen scale does not stretch the request's
                // own duration.
                info.duration -= Time.unscaledDeltaTime;
                if(info.duration <= 0)
                {
                    timeScaleStack.PopTimeScale();
                    SetTimeScale();
                }
            }
        }
        UpdateTimeValuesForShaders();
    }

    /// <summary>
    /// Setup time scale and unscaled time variables for all shaders
    /// </summary>
    void UpdateTimeValuesForShaders()
    {
        Shader.SetGlobalFloat("_UnscaledTimeForShaders", Time.unscaledTime);
        Shader.SetGlobalFloat("_TimeScaleForShaders", Time.timeScale);
    }

	void OnRequestTimeScaleChange(float timeScale, float duration)
    {
		TimeScaleInfo info = new TimeScaleInfo (timeScale, duration);
        timeScaleStack.PushTimeScale(info);
        if(!onPause && hasFocus)
            SetTimeScale();
    }

    void SetTimeScale()
    {
        if (timeScaleStack.Count > 0)
            SetTimeScale(timeScaleStack.Peek().timeScale);
        else
            SetTimeScale(1);
    }
    
    void SetTimeScale(float _timeScale)
    {
        // Example: a requested 0.5 with debug slow motion on and debugTimeScale 0.3 applies 0.15.
        timeScale = useDebugTimeScale ? _timeScale * debugTimeScale : _timeScale;
    }

    void OnGamePause(bool pause)
    {
        if (pause) 
        {
            SetTimeScale(0);
            onPause = true;
        }
        else
        {
            SetTimeScale();
            onPause = false;
        }
    }

    void OnFocusChanged(bool focus)
    {
        // While paused, focus changes leave the scale at 0 and only record the new focus state.
        if(!onPause)
        {
            if(!focus)
                SetTimeScale(0);
            else
                SetTimeScale();
        }
        hasFocus = focus;
    }

	private class TimeScaleStack : Stack<TimeScaleInfo>
	{
		public void PushTimeScale(float timeScale = 1f, float duration = 0f)
		{
			PushTimeScale(new TimeScaleInfo(timeScale, duration));
		}

		public void PushTimeScale(TimeScaleInfo info)
		{
			// Example: the top entry has 2 s left and a 0.5 s request arrives; the top drops to
			// 1.5 s, and the loop stops because the leftover 0.5 - 2 is negative. A 3 s request
			// instead pops the 2 s top and takes the remaining 1 s from the entry below.
			ClearUnderDuration(info.duration);
			Push(info);
		}

		public void PopTimeScale()
		{
			if (Count > 0)
			{
				// The popped duration is the negative overshoot from Update, and it is charged to
				// the entry below. Example: popping at -0.02 over an entry with 1.5 s leaves 1.48
				// s. An entry driven to 0 or below is popped too, and its time is carried on.
				float carryDuration = Pop().duration;
				while (Count > 0 && carryDuration != 0)
				{
					float currentDuration = Peek().duration;
					Peek().duration += carryDuration;
					if (Peek().duration <= 0)
					{
						Pop();
						carryDuration += currentDuration;
					}
					else
					{
						carryDuration = 0;
					}
				}
			}
		}

		private void ClearUnderDuration(float duration)
		{
			while (Count > 0 && duration >= 0)
			{
				float currentDuration = Peek().duration;
				Peek().duration -= duration;
				duration -= currentDuration;
				if (Peek().duration <= 0)
				{
					Pop();
				}
			}
		}
	}

	/// <summary>
	/// This is a class, so Peek returns the stored entry and changes to duration alter it in place.
	/// </summary>
	private class TimeScaleInfo
	{
		public float duration;
		public TimeScaleInfo(float timeScale = 1f, float duration = 0f)
		{
			this.timeScale = timeScale;
			this.duration = duration;
		}

		public float timeScale { get; private set;}
	}
}
