/*
 * A pillar that rises from its rest height to a random height and sinks back, tweened with DOTween
 * and tracked by a four-value State whose setter raises the Opened, Closed, Opening and Closing
 * events. Open either starts the rise or, while a lock trigger is occupied or a game sequence
 * runs, waits in WaitForTrigger until opening is allowed; Close stops pending waits and sinks the
 * pillar, and OnClosed deactivates it unless a temporary close is waiting to reopen. Timers are
 * coroutines: WaitToClose closes after _duration, and WaitToOpen reopens after a temporary close
 * caused by a mortar hit. Pooled pillars are recycled through PoolableReset and Desactivate, while
 * non-pooled ones take the game reset and reopen through their open interruptor after a break.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Serialization;
using DG.Tweening;

public class PillarGPE : GameplayObjectOwner, IPoolable
{
    public float _minDelay;
    public float _maxDelay;
    public float _minSize;
    public float _maxSize;
    /// <summary>
    /// _speed is _maxSize divided by a time from this range and is used as a speed-based tween
    /// rate, e.g. _maxSize 4 and a rolled time of 2 give 2 units per second.
    /// </summary>
    public float _minTime;
    public float _maxTime;

    [System.Obsolete, HideInInspector] public iTween.EaseType _easeType;
    public Ease _doEase = Ease.InOutQuad;
    public float _duration;

    public Interruptor _closeInterruptor;
    public Interruptor _openIterruptor;
    public Interruptor _lockTriggerInterruptor;

    public bool openAtStart;
    protected UnityEngine.NavMeshObstacle _navMeshObstacle;

    public bool isPoolable = true;

    /// <summary>
    /// Rest height the pillar sinks back to; PhysicalOpen re-reads it only when starting from
    /// Closed.
    /// </summary>
    private float originalY;

    [SerializeField] protected Collider _impulseCollider;

    public float _shootCloseDuration;

    /// <summary>
    /// Non-null means a temporary close will reopen the pillar, which OnClosed checks before
    /// deactivating it.
    /// </summary>
    private System.Collections.IEnumerator _waitToOpenCoroutine;

    private bool _isBreak;
    protected bool _lockTrigger;
    /// <summary>
    /// Lets Open start at most one wait and lets Close stop it.
    /// </summary>
    protected System.Collections.IEnumerator _waitForFreeTrigger;

    /// <summary>
    /// Both are rolled once in Awake, so a pillar keeps the same speed and start delay for its
    /// lifetime.
    /// </summary>
    private float _speed;
    private float _delay;

    public enum State
    {
        Opened, Opening, Closing, Closed
    }

    protected State _currentState = State.Closed;
    public State CurrentState
    {
        get { return _currentState; }
        set
        {
            // The matching event is raised before _currentState changes, so handlers reading
            // CurrentState still see the old state; setting the same state raises nothing.
            if (_currentState != value)
            {
                if (value == State.Opened && Opened != null)
                    Opened();
                else if (value == State.Closed && Closed != null)
                    Closed();
                else if (value == State.Closing && Closing != null)
                    Closing();
                else if (value == State.Opening && Opening != null)
                    Opening();

                _currentState = value;
            }
        }
    }

    public event System.Action Opened;
    public event System.Action Closed;
    public event System.Action Opening;
    public event System.Action Closing;

    private GameEventDelegateSubscriber _onCloseAllPillarsSubscriber = new GameEventDelegateSubscriber();

    public bool readyToUse
    {
        // An inactive pillar counts as free for reuse.
        get { return !gameObject.activeSelf; }
    }

    void Start()
    {
        _onCloseAllPillarsSubscriber.Callback = OnCloseAllPillars;

        if (openAtStart)
        {
            // Awake took originalY as _maxSize below the placed position; lowering by _maxSize
            // minus a random size leaves the top that size above rest, e.g. _maxSize 5 and a roll
            // of 3 lower it by 2, ending 3 above originalY.
            transform.position += Vector3.up * (UnityEngine.Random.Range(_minSize, _maxSize) - _maxSize);
            InstantOpen();
        }
    }

    /// <summary>
    /// A non-pooled pillar stays active at its rest height after this.
    /// </summary>
    public virtual void Desactivate()
    {
        if (UnitySingleton<DelegateManager>.IsAvailable())
        {
            UnitySingleton<DelegateManager>.Instance.UnsubscribeOnCloseAllPillars(_onCloseAllPillarsSubscriber);
        }

        transform.DOKill();
        if (isPoolable)
            gameObject.SetActive(false);
    }

    public virtual void PoolableReset()
    {
        // Subscribes only on the change from inactive to active, so resetting an active pillar
        // adds no second subscription.
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
            UnitySingleton<DelegateManager>.Instance.SubscribeOnCloseAllPillars(_onCloseAllPillarsSubscriber);
        }
    }

    public virtual void OnGameReset()
    {
        HandleOnGameReset();
    }




    public override void Awake()
    {
        base.Awake();
        originalY = openAtStart ? transform.position.y - _maxSize : transform.position.y;

        _speed = _maxSize / UnityEngine.Random.Range(_minTime, _maxTime);
        _delay = UnityEngine.Random.Range(_minDelay, _maxDelay);

        if (_closeInterruptor != null)
            _closeInterruptor.SwitchOn += OnBreak;

        _navMeshObstacle = GetComponent<UnityEngine.NavMeshObstacle>();

        // Only non-pooled pillars reopen through the open interruptor, and OnRegen acts only after
        // a break.
        if(!isPoolable && _openIterruptor != null)
            _openIterruptor.SwitchOn += OnRegen;

        if (_lockTriggerInterruptor != null)
        {
            _lockTriggerInterruptor.SwitchOn += OnEnterLockTrigger;
            _lockTriggerInterruptor.SwitchOff += OnExitLockTrigger;
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        if (_lockTriggerInterruptor != null)
        {
            _lockTriggerInterruptor.SwitchOn -= OnEnterLockTrigger;
            _lockTriggerInterruptor.SwitchOff -= OnExitLockTrigger;
        }

        if (UnitySingleton<DelegateManager>.IsAvailable())
        {
            UnitySingleton<DelegateManager>.Instance.UnsubscribeOnCloseAllPillars(_onCloseAllPillarsSubscriber);
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        // Coroutines do not survive the object being deactivated, so the handles are cleared to
        // keep Open, Close and OnClosed from treating them as pending.
        _waitForFreeTrigger = null;
        _waitToOpenCoroutine = null;
    }

    protected override bool ShouldSubscribeToOnGameReset()
    {
        // Pooled pillars leave the global game reset to the pool.
        return !isPoolable;
    }

    public void Open()
    {
        Open(false);
    }

    public virtual void Open(bool tempClose)
    {
        if (CurrentState != State.Opened && CurrentState != State.Opening)
        {
            // While blocked, one waiting coroutine is started and later calls do not add another.
            if (!CanOpen(true))
            {
                if (_waitForFreeTrigger == null)
                {
                    _waitForFreeTrigger = WaitForTrigger(tempClose);
                    StartCoroutine(_waitForFreeTrigger);
                }
            }
            else
            {
                PhysicalOpen(tempClose);
            }
        }
    }

    protected virtual bool CanOpen(bool deepCheck = false)
    {
        if (_lockTriggerInterruptor == null)
            return true;

        // Blocked while something is inside the lock trigger or the game is in an in-game
        // sequence.
        return !_lockTrigger && UnitySingleton<GameManager>.Instance.gameSubState != GameSubState.InGameSequence;
    }

    private System.Collections.IEnumerator WaitForTrigger(bool tempClose)
    {
        // Polls at the end of each frame until opening is allowed, then opens and clears its
        // handle.
        yield return Yielders.EndOfFrame;
        while (!CanOpen(true))
        {
            yield return Yielders.EndOfFrame;
            if (CanOpen(false))
            {
                float time = 0f;
                // The trigger must stay clear for 0.2 s of frame time; any blocked frame breaks
                // out and the outer loop waits again.
                while (time < 0.2f)
                {
                    yield return Yielders.EndOfFrame;
                    if (!CanOpen(false))
                        break;
                    time += Time.deltaTime;
                }
            }
        }

        PhysicalOpen(tempClose);
        _waitForFreeTrigger = null;
        yield return null;
    }

    protected virtual void PhysicalOpen(bool tempClose)
    {
        if (_impulseCollider != null)
            _impulseCollider.enabled = true;

        // When reopening mid-close the rest height is kept rather than taken from the current
        // partial height.
        if (CurrentState == State.Closed)
            originalY = transform.position.y;

        CurrentState = State.Opening;
        transform.DOKill();
        // Rises by the rolled size minus the current height above rest, so the top always ends the
        // rolled size above originalY, e.g. rest 0, current 1, roll 4 gives a move of 3 to height
        // 4.
        transform.DOMove(transform.position + Vector3.up * (UnityEngine.Random.Range(_minSize, _maxSize) - (transform.position.y - originalY)), _speed).
            SetSpeedBased().
            SetDelay(_delay).
            SetEase(_doEase).
            OnComplete(OnOpened);

        // A reopen after a temporary close starts no new timer, since Close(true) leaves the first
        // WaitToClose running.
        if (_duration > 0f && !tempClose)
            StartCoroutine("WaitToClose");
    }

    /// <summary>
    /// No tween runs here; Start has already placed the pillar at its open height.
    /// </summary>
    private void InstantOpen()
    {
        OnOpened();

        if (_duration > 0f)
            StartCoroutine("WaitToClose");
    }

    /// <summary>
    /// Started by name so Close and InstantClose can stop it by name.
    /// </summary>
    protected System.Collections.IEnumerator WaitToClose()
    {
        yield return Yielders.WaitForSeconds(_duration);
        Close();
    }

    public virtual void Close(bool tempClose = false, bool isBreak = false)
    {
        if (_waitForFreeTrigger != null)
        {
            StopCoroutine(_waitForFreeTrigger);
            _waitForFreeTrigger = null;
        }

        // Any close not flagged as a break clears _isBreak, so the open interruptor reopens only a
        // pillar whose last close was a break.
        if (!isBreak)
            _isBreak = false;

        if (CurrentState != State.Closed && CurrentState != State.Closing)
        {
            CurrentState = State.Closing;

            // A temporary close keeps the auto-close timer and the pending reopen running.
            if (!tempClose)
            {
                if (isActiveAndEnabled)
                    StopCoroutine("WaitToClose");

                if (_waitToOpenCoroutine != null)
                {
                    StopCoroutine(_waitToOpenCoroutine);
                    _waitToOpenCoroutine = null;
                }
            }

            transform.DOKill();
            PhysicalClose();
        }
        else if (!tempClose && _waitToOpenCoroutine != null)
        {
            StopCoroutine(_waitToOpenCoroutine);
            _waitToOpenCoroutine = null;

            // Already at the floor, so OnClosed will not run again to deactivate it.
            if (CurrentState == State.Closed)
                Desactivate();
        }
    }

    protected virtual void PhysicalClose()
    {
        GameEventManager.ClosePillar(this);

        Vector3 closedPos = transform.position;
        // Only the height changes, so x and z stay where the pillar is.
        closedPos.y = originalY;
        transform.DOMove(closedPos, _speed).
            SetSpeedBased().
            SetDelay(_delay).
            SetEase(_doEase).
            OnComplete(OnClosed);
    }

    public void TempClose(float duration = -1)
    {
        if (CurrentState == State.Opened || CurrentState == State.Opening)
        {
            // A negative duration falls back to _shootCloseDuration.
            if (duration < 0)
                duration = _shootCloseDuration;

            Close(true);
            // Set right after the sink tween starts; the tween completes later, so OnClosed sees
            // this handle and keeps the pillar active.
            _waitToOpenCoroutine = WaitToOpen(duration);
            StartCoroutine(_waitToOpenCoroutine);
        }
    }

    public void InstantClose()
    {
        transform.DOKill();
        transform.position = new Vector3(transform.position.x, originalY, transform.position.z);

        StopCoroutine("WaitToClose");
        if (_waitToOpenCoroutine != null)
        {
            StopCoroutine(_waitToOpenCoroutine);
            _waitToOpenCoroutine = null;
        }

        // Passing through Closing makes the setter raise Closing before OnClosed raises Closed,
        // unless the pillar was already Closing.
        CurrentState = State.Closing;
        OnClosed();
    }

    private System.Collections.IEnumerator WaitToOpen(float duration)
    {
        yield return Yielders.WaitForSeconds(duration);

        // Cleared before Open(true) so the handle no longer marks a reopen as pending.
        _waitToOpenCoroutine = null;
        Open(true);
    }

    protected virtual void OnClosed()
    {
        CurrentState = State.Closed;

        if (_navMeshObstacle)
            _navMeshObstacle.enabled = false;

        // Stays active when a reopen is pending.
        if (_waitToOpenCoroutine == null)
            Desactivate();
    }

    protected virtual void OnOpened()
    {
        CurrentState = State.Opened;

        if (_impulseCollider != null)
            _impulseCollider.enabled = false;

        if (_navMeshObstacle)
            _navMeshObstacle.enabled = true;

        GameEventManager.OpenPillar(this);
    }

    private void OnBreak()
    {
        // Only a fully opened pillar breaks; the break flag lets OnRegen reopen it.
        if (CurrentState == State.Opened)
        {
            _isBreak = true;
            Close(false, true);
        }
    }

    private void OnRegen()
    {
        if (_isBreak)
        {
            _isBreak = false;
            Open();
        }
    }

    public static bool OpenPillar(GameObject prefab, Vector3 position)
    {
        UnityEngine.NavMeshHit hit = new UnityEngine.NavMeshHit();
        // Samples the NavMesh within 10 units and spawns only when that succeeds with a zero
        // normal; the pillar is placed at the requested position, not the sampled one.
        if (UnityEngine.NavMesh.SamplePosition(position, out hit, 10, UnityEngine.NavMesh.AllAreas) && hit.normal == Vector3.zero)
        {
            PillarGPE newPillar = UnitySingleton<PoolManager>.Instance.GetNewGameObject<PillarGPE>(prefab);
            newPillar.transform.position = position;
            newPillar.Open();
            return true;
        }
        return false;
    }

    void OnCloseAllPillars()
    {
        Close();
    }

    public override void OnHitAsTarget(HitResolution hitResolution)
    {
        base.OnHitAsTarget(hitResolution);

        // Bit test on the special-property flags: only hits carrying MortarBullet cause a
        // temporary close.
        if (_shootCloseDuration > 0 && (hitResolution.hitProperties.specialProperty & HitProperties.ESpecialProperty.MortarBullet) > 0)
        {
            TempClose(_shootCloseDuration);
        }
    }

    protected virtual void OnEnterLockTrigger()
    {
        // Read by CanOpen, which blocks opening while this is set.
        _lockTrigger = true;
    }

    private void OnExitLockTrigger()
    {
        _lockTrigger = false;
    }
}
