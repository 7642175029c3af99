/*
 * Fades the screen by driving a full-screen Image's alpha, as a singleton. iTween fades write the
 * main alpha through UpdateColor, while TempColor lets other code raise a one-frame alpha that
 * Update merges in and then clears. A request to change game state runs a fade out, hold and fade
 * in sequence. Leaving a cutscene state with no sequence running runs a plain fade in. Running
 * tweens pause while the game is not focused.
 */
using UnityEngine;
using CinemaDirector;
using System.Collections;
using System;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class CameraFade : UnitySingleton<CameraFade>
{

    Image _image;
    /// <summary>
    /// One iTween argument table is shared by both fade directions, so each fade overwrites from,
    /// to, time, name and oncomplete before starting.
    /// </summary>
    Hashtable _tweenHash;
    public event Action OnFadeOutComplete;
    public event Action OnFadeInComplete;
    Coroutine currentFadeCoroutine;

    float _tmpAlpha;
    /// <summary>
    /// Within a frame the largest requested value wins, and while the lock is set requests are
    /// ignored.
    /// </summary>
    float TmpAlpha {
        get {
            return _tmpAlpha;
        }

        set {
            if (!_lockAnimFade)
            {
                _tmpAlpha = Mathf.Max(value, _tmpAlpha);
            }
        }
    }

    float _alpha;
    /// <summary>
    /// Start time of the last FadeIn; Update ignores the temporary alpha for 2 seconds after it.
    /// </summary>
    float _lastFadin = float.NegativeInfinity;
    bool _lockAnimFade = false;
    /// <summary>
    /// A value of -1 means unset; a value of 0 or more is the alpha captured from an interrupted
    /// sequence, used once as the next fade out's start so the screen does not jump back to clear.
    /// </summary>
    float fadeOutStartAlpha = -1;
    public bool LockAnimFade
    {
        set
        {
            _lockAnimFade = value;
            if (_lockAnimFade)
            {
                // Locking also discards any temporary alpha gathered this frame.
                _tmpAlpha = 0.0f;
            }
        }
    }

    bool hasTweenInProgress = false;
    bool areTweensPaused = false;

    GameState last;

    public override void Init()
    {
        base.Init();
        _image = GetComponent<Image>();
        _tweenHash = new Hashtable();
        _tweenHash["name"] = "Fade";
        // iTween calls UpdateColor with each tweened value, and ignoretimescale keeps fades
        // running on real time when the time scale is changed.
        _tweenHash["onupdate"] = "UpdateColor";
        _tweenHash["ignoretimescale"] = true;
        _image.color = Color.black;
        _alpha = 1.0f;
        hasTweenInProgress = false;
        areTweensPaused = false;

        GameEventManager.OnRequestChangeGameState += OnGoToNextGameState;
        GameEventManager.OnChangeGameState += OnChangeGameState;
        GameEventManager.OnChangeGameSubState += OnChangeGameSubState;
    }

    void OnDestroy()
    {
        GameEventManager.OnChangeGameState -= OnChangeGameState;
        GameEventManager.OnRequestChangeGameState -= OnGoToNextGameState;
        GameEventManager.OnChangeGameSubState -= OnChangeGameSubState;
    }

    void OnChangeGameSubState(GameSubState gameSubState)
    {
        // If there is a tween in progress
        if (hasTweenInProgress)
        {
            // If we need to pause the tween and it's not already paused
            if (gameSubState == GameSubState.NotFocused && !areTweensPaused)
            {
                iTween.Pause(gameObject);
                areTweensPaused = true;
            }
            // We don't need to pause, reume the tween if it is paused
            else if (areTweensPaused)
            {
                iTween.Resume(gameObject);
                areTweensPaused = false;
            }
        }
    }

    void FadeOut(float time, Color color, iTween.EaseType easeType = iTween.EaseType.linear)
    {
        iTween.Stop(gameObject);
        if (fadeOutStartAlpha >= 0)
        {
            _tweenHash["from"] = fadeOutStartAlpha;
            fadeOutStartAlpha = -1;
        }
        else
        {
            // For a fresh fade out the image takes the new color at alpha 0; an interrupted fade
            // out keeps the current image color.
            color.a = 0.0f;
            _image.color = color;
            _tweenHash["from"] = 0.0f;
        }
        _tweenHash["to"] = 1.0f;
        _tweenHash["time"] = time;
        _tweenHash["name"] = "FadeOut";
        _tweenHash["oncomplete"] = "FadeOutComplete";
        iTween.ValueTo(gameObject, _tweenHash);

        hasTweenInProgress = true;
    }

    void FadeOutComplete()
    {
        hasTweenInProgress = false;
        // Sets the end alpha directly rather than relying on the last tween update.
        UpdateColor(1.0f);
        if(OnFadeOutComplete != null)
        {
            OnFadeOutComplete();
        }

        if(UnitySingleton<GarbageCollectorManager>.IsAvailable())
        {
            UnitySingleton<GarbageCollectorManager>.Instance.OnFadeOutComplete();
        }
    }

    public void FadeIn(float time, Color color, iTween.EaseType easeType = iTween.EaseType.linear)
    {
        iTween.Stop(gameObject);
        _lastFadin = Time.time;
        color.a = 1.0f;
        _image.color = color;
        _tweenHash["from"] = 1.0f;
        _tweenHash["to"] = 0.0f;
        _tweenHash["time"] = time;
        _tweenHash["name"] = "FadeIn";
        _tweenHash["oncomplete"] = "FadeInComplete";
        iTween.ValueTo(gameObject, _tweenHash);

        hasTweenInProgress = true;
    }

    void FadeInComplete()
    {
        hasTweenInProgress = false;
        UpdateColor(0.0f);
        if (OnFadeInComplete != null)
        {
            OnFadeInComplete();
        }
    }

    public void FadeOutIn(float outTime, float stayTime, float inTime, Color color, iTween.EaseType easeOutType = iTween.EaseType.linear, iTween.EaseType easeInType = iTween.EaseType.linear)
    {
        currentFadeCoroutine = StartCoroutine(FadeInOutCoroutine( outTime,  stayTime,  inTime,  color,  easeOutType,  easeInType));
    }

    IEnumerator FadeInOutCoroutine(float outTime, float stayTime, float inTime, Color color, iTween.EaseType easeOutType = iTween.EaseType.linear, iTween.EaseType easeInType = iTween.EaseType.linear)
    {

        // While locked, TempColor calls are ignored, so bone-driven fades cannot override the
        // sequence.
        _lockAnimFade = true;

        FadeOut(outTime, color, easeInType);
        // The waits use real seconds like the tweens, so the out, hold and in phases line up; for
        // example, 0.5, 1 and 0.5 make a 2-second sequence.
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(outTime));

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(stayTime));

        FadeIn(inTime, color, easeOutType);
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(inTime));

        _lockAnimFade = false;
        currentFadeCoroutine = null;
    }

    IEnumerator FadeInCoroutine(float inTime, Color color, iTween.EaseType easeOutType = iTween.EaseType.linear, iTween.EaseType easeInType = iTween.EaseType.linear)
    {
        FadeIn(inTime, color, easeOutType);
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(inTime));
        currentFadeCoroutine = null;
    }

    void Update()
    {
        Color c = _image.color;
        // For 2 seconds after a fade in starts only the tween alpha shows; after that the larger
        // of the temporary and tween alpha wins, so a tween at 0.2 and a bone at 0.6 show 0.6.
        if (Time.time - _lastFadin > 2.0f)
        {
            c.a = Mathf.Max(_tmpAlpha, _alpha);
        }
        else
        {
            c.a = _alpha;
        }
        _image.color = c;
        // The temporary alpha is consumed by each Update, so callers must send it again every
        // frame.
        _tmpAlpha = 0.0f;
    }

    public void UpdateColor(float value)
    {
        _alpha = value;
    }

    public void TempColor(float value)
    {
        TmpAlpha = value;
    }
    void OnGoToNextGameState(GameState current)
    {
        // Only a request for a state different from the last one starts a sequence. If a sequence
        // is already running, its on-screen alpha is kept so the new fade out starts from there,
        // and the lock is released.
        if (last != current)
        {
            fadeOutStartAlpha = -1;
            if (currentFadeCoroutine != null)
            {
                fadeOutStartAlpha = _image.color.a;
                StopCoroutine(currentFadeCoroutine);
                _lockAnimFade = false;
                currentFadeCoroutine = null;
            }
            FadeOutIn(Tweakables.instance.gameStateSettings._fadeOut, Tweakables.instance.gameStateSettings._stayToBlack, Tweakables.instance.gameStateSettings._fadeIn, Color.black);
        }
        last = current;
    }

    void OnChangeGameState(GameState previous, GameState current)
    {
        // An active sequence already ends with its own fade in, so this fade in runs only when no
        // sequence is running.
        if (currentFadeCoroutine == null && GameManager.IsGameStateCutscene(previous))
        {

            fadeOutStartAlpha = -1;
            FadeIn(Tweakables.instance.gameStateSettings._fadeIn, Color.black);
        }

    }

}
