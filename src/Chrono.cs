/*
 * Timer component that runs a coroutine waiting a set duration. It then either raises ChronoEnded
 * and removes itself (Once, Countdown) or raises ChronoTic and restarts (Loop, PingPong). The
 * clock is either scaled level time or real time since startup, chosen by _timeScaleDependent, and
 * every method branches on that same flag. Pause stops the coroutine and subtracts the time played
 * from the remaining wait. Unpause adds the pause length to the paused total and restarts it.
 * GetTime derives elapsed time from the start time minus paused time and reshapes it per mode.
 * GetChrono adds and configures the component before Start reads the settings.
 */
using UnityEngine;
using System.Collections;
using System;

public class Chrono : MonoBehaviour
{
    public ChronoMode _mode;
    public float _duration;
    public bool _timeScaleDependent = true;
    /// <summary>
    /// Clock reading taken in Start; GetTime measures elapsed time from it.
    /// </summary>
    private float _startTime;
    /// <summary>
    /// Offset added to every GetTime result before the mode reshapes it.
    /// </summary>
    public float _initialTime;
    private bool _finished;
    private bool _paused;
    /// <summary>
    /// Clock reading taken when Pause or Stop ran; GetTime uses it instead of the live clock while
    /// paused or finished.
    /// </summary>
    private float _startPausedTime;
    /// <summary>
    /// Sum of completed pauses, subtracted from elapsed time in GetTime; a pause in progress is
    /// added only on Unpause.
    /// </summary>
    private float _countPausedTime;
    /// <summary>
    /// Clock reading when the current wait began, so Pause can tell how much of _currentDuration
    /// was used.
    /// </summary>
    private float _lastPlayTime;
    /// <summary>
    /// Wait still owed by the running coroutine; Pause shortens it, and each loop restart resets it
    /// to _duration.
    /// </summary>
    private float _currentDuration;

    #region Events

    public event Action ChronoStarted;
    public event Action ChronoEnded;
    public event Action ChronoTic;
    public event Action ChronoReseted;
    public event Action ChronoPaused;
    public event Action ChronoUnpaused;
    #endregion

    #region Initialization
    void Start()
    {
        // The coroutine starts only when the object is active in the hierarchy, but ChronoStarted
        // is raised either way.
        if (gameObject.activeInHierarchy)
        {
            if (_timeScaleDependent)
            {
                _startTime = Time.timeSinceLevelLoad;
                _lastPlayTime = Time.timeSinceLevelLoad;
                _currentDuration = _duration;
                StartCoroutine("PlayChrono");
            }
            else
            {
                _startTime = Time.realtimeSinceStartup;
                _lastPlayTime = Time.realtimeSinceStartup;
                _currentDuration = _duration;
                StartCoroutine("PlayChronoWithoutTimeStep");
            }
        }
        if (ChronoStarted != null)
            ChronoStarted();
    }
    #endregion

    #region Control Methods
    public void Pause()
    {
        if (_paused)
            return;
        // When the object is inactive, only the paused flag changes and no time is subtracted.
        if (gameObject.activeInHierarchy)
        {
            if (_timeScaleDependent)
            {
                StopCoroutine("PlayChrono");
                _startPausedTime = Time.timeSinceLevelLoad;
                // Example: with 5 seconds owed and 2 played since _lastPlayTime, the next wait
                // lasts 3 seconds.
                _currentDuration -= Time.timeSinceLevelLoad - _lastPlayTime;
            }
            else
            {
                StopCoroutine("PlayChronoWithoutTimeStep");
                _startPausedTime = Time.realtimeSinceStartup;
                _currentDuration -= Time.realtimeSinceStartup - _lastPlayTime;
            }
        }
        _paused = true;
        if (ChronoPaused != null)
            ChronoPaused();
    }

    public void Unpause()
    {
        if (!_paused)
            return;
        if (gameObject.activeInHierarchy)
        {
            if (_timeScaleDependent)
            {
                // Example: pausing at 10 and resuming at 14 adds 4 to the paused total, which
                // GetTime subtracts from elapsed time.
                _countPausedTime += Time.timeSinceLevelLoad - _startPausedTime;
                _lastPlayTime = Time.timeSinceLevelLoad;
                StartCoroutine("PlayChrono");
            }
            else
            {
                _countPausedTime += Time.realtimeSinceStartup - _startPausedTime;
                _lastPlayTime = Time.realtimeSinceStartup;
                StartCoroutine("PlayChronoWithoutTimeStep");
            }
        }
        _paused = false;
        if (ChronoUnpaused != null)
            ChronoUnpaused();
    }

    public void Stop()
    {
        _finished = true;
        // Freezes the clock reading that GetTime uses once _finished is set.
        if (_timeScaleDependent)
        {
            _startPausedTime = Time.timeSinceLevelLoad;
        }
        else
        {
            _startPausedTime = Time.realtimeSinceStartup;
        }
        // Removes this component at once rather than at the end of the frame.
        DestroyImmediate(this);

    }

    public void Reset()
    {
        if (ChronoReseted != null)
            ChronoReseted();
    }

    #endregion

    #region Coroutines
    IEnumerator PlayChrono()
    {
        // Waits the remaining duration, which Pause may have shortened; the Loop and PingPong
        // restarts wait the full duration again.
        yield return Yielders.WaitForSeconds(_currentDuration);
        switch (_mode)
        {
            case ChronoMode.Once:
                // Once and Countdown end the same way here; they differ only in how GetTime
                // reports time.
                if (ChronoEnded != null)
                    ChronoEnded();
                Stop();
                break;
            case ChronoMode.Countdown:
                if (ChronoEnded != null)
                    ChronoEnded();
                Stop();
                break;
            case ChronoMode.Loop:
                if (ChronoTic != null)
                    ChronoTic();
                // _lastPlayTime marks the new cycle start, so a later Pause subtracts only time
                // played in this cycle.
                _currentDuration = _duration;
                _lastPlayTime = Time.timeSinceLevelLoad;
                StartCoroutine("PlayChrono");
                break;
            case ChronoMode.PingPong:
                if (ChronoTic != null)
                    ChronoTic();
                _currentDuration = _duration;
                _lastPlayTime = Time.timeSinceLevelLoad;
                StartCoroutine("PlayChrono");
                break;
        }
    }

    IEnumerator PlayChronoWithoutTimeStep()
    {
        float startTime = Time.realtimeSinceStartup;
        float currentTime = Time.realtimeSinceStartup;
        yield return null;// homemade "WaitOneFrame" cause it's not possible with YieldInstructions
        // This variant waits the remaining duration measured in real time, checked once per
        // fixed step.
        while (currentTime - startTime < _currentDuration)
        {
            yield return new WaitForFixedUpdate();
            currentTime = Time.realtimeSinceStartup;
        }
        switch (_mode)
        {
            case ChronoMode.Once:
                if (ChronoEnded != null)
                    ChronoEnded();
                // This variant removes the component with Destroy and does not call Stop, so
                // _finished stays false.
                Destroy(this);
                break;
            case ChronoMode.Countdown:
                if (ChronoEnded != null)
                    ChronoEnded();
                Destroy(this);
                break;
            case ChronoMode.Loop:
                if (ChronoTic != null)
                    ChronoTic();
                _currentDuration = _duration;
                _lastPlayTime = Time.realtimeSinceStartup;
                StartCoroutine("PlayChronoWithoutTimeStep");
                break;
            case ChronoMode.PingPong:
                if (ChronoTic != null)
                    ChronoTic();
                _currentDuration = _duration;
                _lastPlayTime = Time.realtimeSinceStartup;
                StartCoroutine("PlayChronoWithoutTimeStep");
                break;
        }
    }

    #endregion

    #region Utils
    public float GetTime()
    {
        float result = _initialTime;
        // While running, elapsed time uses the live clock; while paused or finished, it uses the
        // frozen _startPausedTime.
        if (!_paused && !_finished)
        {
            if (_timeScaleDependent)
            {
                result += Time.timeSinceLevelLoad - _startTime - _countPausedTime;
            }
            else
            {
                result += Time.realtimeSinceStartup - _startTime - _countPausedTime;
            }
        }
        else
        {
            result += _startPausedTime - _startTime - _countPausedTime;
        }
        switch (_mode)
        {
            case ChronoMode.Countdown:
                // Countdown reports time left: duration 10 at elapsed 3 gives 7.
                result = _duration - result;
                break;
            case ChronoMode.Loop:
                // Loop wraps within each cycle: duration 4 at elapsed 9 gives 1.
                result %= _duration;
                break;
            case ChronoMode.PingPong:
                // Duration 4 at elapsed 9 gives 4 - 1 = 3, counting down within each cycle.
                result = _duration - result % _duration;
                break;
        }
        return result;
    }
    #endregion

    #region Static Methods

    /// <summary>
    /// Adds a new component on every call. The settings are stored now and read by Start later,
    /// before the component's first frame. Duration defaults to infinity.
    /// </summary>
    public static Chrono GetChrono(GameObject gameObject, float duration = Mathf.Infinity, ChronoMode mode = ChronoMode.Once, float initialTime = 0f, bool timeScaleDependent = true)
    {
        Chrono result = gameObject.AddComponent<Chrono>();
        result._duration = duration;
        result._mode = mode;
        result._initialTime = initialTime;
        result._timeScaleDependent = timeScaleDependent;
        return result;
    }
    #endregion

    public enum ChronoMode
    {
        Once,
        Countdown,
        PingPong,
        Loop
    }
}
