/*
 * Animates a two-bar life display: when Life changes, one bar jumps to the new value at once and
 * the other catches up after a delay through an iTween value tween. Damage drops the instant bar
 * and later tweens the progress bar down in the damage color. Healing raises the progress bar in
 * the heal color, blinks a glow, and later tweens the instant bar up. _tmpLife holds the lagging
 * bar's value, and a game reset snaps both bars to full.
 */
#pragma warning disable 0114
using UnityEngine;
using System.Collections;

public class UILifeBarController : MonoBehaviour
{
    private enum State
    {
        Ready,
        Healing,
        Damaging
    }

    private float _life;
    private float _tmpLife;
    public Color _damageColor;
    public Color _healColor;
    public float _delay;    // secondes avant la décrémentation (toujours commencer par appliquer cette valeur)
    public float _animSpeed;    // vitesse dé décrémentation du sprite de vie
    public iTween.EaseType _easeType;
    public float _glowDelay;
    public float _glowFadeOut;
    private State currentState = State.Ready;
    private UILifeBarPlayer _lifeBar;
    private IEnumerator _currentCoroutine;

    public float Life
    {
        get { return _life; }
        set {
            // Only a real change restarts the animation, and each change drops the pending delay
            // coroutine.
            if (_life != value)
            {
                float previousLife = _life;

                if (_currentCoroutine != null)
                {
                    StopCoroutine(_currentCoroutine);
                    _currentCoroutine = null;
                }

                // A change in the same direction as the running animation keeps the lagging value,
                // so the next tween starts from where the bar currently is. Otherwise the lag
                // restarts from the old life. Example: damage from 1 to 0.6, then to 0.4
                // mid-tween, continues down from the bar's current value.
                if (!(currentState == State.Healing && _life < value) &&
                    !(currentState == State.Damaging && _life > value))
                {
                    _tmpLife = _life;
                    iTween.Stop(gameObject);
                }

                _life = value;

                if (previousLife < value)
                {
                    _currentCoroutine = Healing();
                }

                else
                {
                    _currentCoroutine = Damage();
                }

                StartCoroutine(_currentCoroutine);
            }
        }
    }

    void Awake()
    {
        GameEventManager.OnGameReset += OnGameReset;
        _lifeBar = GetComponent<UILifeBarPlayer>();
        // Both values start at 1, the same value a game reset restores.
        _life = 1;
        _tmpLife = 1;
    }

    void OnDestroy()
    {
        GameEventManager.OnGameReset -= OnGameReset;
    }

    void OnGameReset()
    {
        if (_currentCoroutine != null)
        {
            StopCoroutine(_currentCoroutine);
            _currentCoroutine = null;
        }
        iTween.Stop(gameObject);

        _lifeBar.progressBarColor = _damageColor;
        _lifeBar.instantBarValue = 1;
        _lifeBar.progressBarValue = 1;
        _life = 1;
        _tmpLife = 1;
    }

    IEnumerator Damage()
    {
        currentState = State.Damaging;
        // The progress bar keeps showing the old value while the instant bar drops to the new one.
        _lifeBar.progressBarValue = _tmpLife;
        _lifeBar.progressBarColor = _damageColor;
        _lifeBar.instantBarValue = Life;

        yield return Yielders.WaitForSeconds(_delay);

        iTween.Stop(gameObject);

        Hashtable t = new Hashtable();
        t["speed"] = _animSpeed;
        t["from"] = _tmpLife;
        t["to"] = Life;
        t["easetype"] = _easeType;
        // iTween calls these callbacks by name on this object.
        t["onupdate"] = "OnDamageUpdate";
        t["oncomplete"] = "OnDamageEnd";

        iTween.ValueTo(gameObject, t);

        // Clearing the handle marks the delay as over; the end callbacks finalize only when no
        // newer change has queued a coroutine.
        _currentCoroutine = null;
    }

    void OnDamageUpdate(float v)
    {
        _lifeBar.progressBarValue = v;
        _tmpLife = v;
    }

    void OnDamageEnd()
    {
        if (_currentCoroutine == null)
        {
            _lifeBar.progressBarValue = Life;
            currentState = State.Ready;
        }
    }

    IEnumerator Healing()
    {
        currentState = State.Healing;
        _lifeBar.progressBarValue = Life;
        _lifeBar.progressBarColor = _healColor;

        _lifeBar.GlowBlink(_glowDelay, _glowFadeOut);

        yield return Yielders.WaitForSeconds(_delay);

        iTween.Stop(gameObject);

        Hashtable t = new Hashtable();
        t["speed"] = _animSpeed;
        t["from"] = _tmpLife;
        t["to"] = Life;
        t["easetype"] = _easeType;
        t["onupdate"] = "OnHealingUpdate";
        t["oncomplete"] = "OnHealingEnd";

        iTween.ValueTo(gameObject, t);

        _currentCoroutine = null;
    }

    void OnHealingUpdate(float v)
    {
        _lifeBar.instantBarValue = v;
        _tmpLife = v;
    }

    void OnHealingEnd()
    {
        if (_currentCoroutine == null)
        {
            _lifeBar.instantBarValue = Life;
            currentState = State.Ready;
        }

    }

}
