/*
 * Sweeps a pie-slice attack around the object. Trigger puts both edges at startAngle, and the
 * leading edge then turns toward endAngle at radialSpeed degrees per second. After lifeSpan
 * seconds the trailing edge follows until it reaches endAngle, which deactivates the shot. Each
 * frame the player takes a hit through the hit resolver when inside the slice's radius and angle.
 * Any projectile from activeMCProjectiles found inside the slice destroys the whole list. The
 * radius is a ratio of the close combat radius fixed in Init, and angles are degrees about the up
 * axis from transform.forward.
 */
using UnityEngine;

public class SwipeSlash : SpecialShoot
{
    #region Public Attributs

    public float startAngle = 0f;
    public float endAngle = 0f;
    public float radialSpeed = 0f;
    public float ccmRadiusRatio = 0f;
    public float lifeSpan = 0f;
    public float fireTime = 0f;

    #endregion

    #region Private Attributs

    /// <summary>
    /// Leading edge of the slice; it moves first, from startAngle toward endAngle.
    /// </summary>
    private float _currentAngle = 0f;
    /// <summary>
    /// Trailing edge; it stays at startAngle until lifeSpan has passed.
    /// </summary>
    private float _currentStartAngle = 0f;
    private float _timer = 0f;
    private float _radius = 0f;
    private float _sqrRadius = 0f;
    private bool _drawSwipeSlash = false;
    /// <summary>
    /// Scratch values from the last IsInSlashAngle call: the target's bearing made non-negative,
    /// and the same bearing minus 360.
    /// </summary>
    private float _positiveAngle;
    private float _negativeAngle;
    /// <summary>
    /// +1 when startAngle &lt;= endAngle, else -1; it sets the sweep direction for every angle
    /// update and limit check.
    /// </summary>
    private int _sign;
    private VFXSwipeSlash _vfx = null;
    private PlayerPawn _playerPawn = null;
    private SpecialShotSettings.SwipeSlash _settings = null;
    private IntPawnDelegateSubscriber _onInteruptShootPatternDS = new IntPawnDelegateSubscriber();
    #endregion

    #region Private Functions

    /// <summary>
    /// Trims toleranceDegree off both edges, so a slice narrower than twice the tolerance hits
    /// nothing; e.g. tolerance 5 with edges 0 and 8 gives 8 &lt; 10, so it returns false.
    /// </summary>
    private bool IsInSlashAngle(Vector3 position)
    {
        float startAngle = _currentStartAngle;
        float endAngle = _currentAngle;

        if (Mathf.Abs(endAngle - startAngle) < _settings.toleranceDegree * 2f)
        {
            return false;
        }

        startAngle += _settings.toleranceDegree * _sign;
        startAngle %= 360f;
        endAngle -= _settings.toleranceDegree * _sign;
        endAngle %= 360f;

        Vector3 center = transform.position;
        position.y = 0f;
        center.y = 0f;
        float forwardAngle = Helper.GetOrientedAngleDegrees(transform.forward, position - center);
        // Modulo can leave the trimmed edges out of order: for a rising sweep with edges 350 and
        // 380 at tolerance 5, start 355 and end 15 become start -5, giving the range -5 to 15.
        if (_currentStartAngle < _currentAngle && startAngle >= endAngle)
        {
            startAngle -= 360f;
        }
        else if (_currentStartAngle > _currentAngle && startAngle <= endAngle)
        {
            // For a falling sweep the start moves up a turn, and a non-negative bearing moves with
            // it so both sit in the same turn.
            startAngle += 360f;
            if(forwardAngle >= 0f)
            {
                forwardAngle += 360f;
            }
        }

        // Testing the bearing both as a positive value and minus 360, against the range in either
        // order, lets the slice match whichever turn its edges ended up in.
        _positiveAngle = forwardAngle >= 0f ? forwardAngle : forwardAngle + 360f;
        _negativeAngle = _positiveAngle - 360f;

        return _positiveAngle >= startAngle && _positiveAngle <= endAngle ||
               _positiveAngle <= startAngle && _positiveAngle >= endAngle ||
               _negativeAngle >= startAngle && _negativeAngle <= endAngle ||
               _negativeAngle <= startAngle && _negativeAngle >= endAngle;
    }
    #endregion

    #region Public Functions

    public override void Awake()
    {
        base.Awake();

        _vfx = Helper.FindComponent(this, typeof(VFXSwipeSlash), false) as VFXSwipeSlash;
        _playerPawn = PawnManager.Instance.GetPlayerPawn(GameState.Arena);
        _settings = Tweakables.instance.specialShotSettings.swipeSlash;
        
        // Subscribed in Awake and removed only in OnDestroy, so this handler stays active across
        // pool cycles.
        _onInteruptShootPatternDS.Callback = new GameEventManager.IntPawnEvent(OnInterruptShootPattern);
        DelegateManager.Instance.SubscribeOnInterruptShootPattern(_onInteruptShootPatternDS);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        if (DelegateManager.IsAvailable())
        {
            DelegateManager.Instance.UnsubscribeOnInterruptShootPattern(_onInteruptShootPatternDS);
        }
    }

    private void OnInterruptShootPattern(int intValue, Pawn pawn)
    {
        // Only an interrupt aimed at this shot's owner ends it.
        if (pawn == owner)
        {
            Desactivate();
        }
    }

    public override void Init(SpecialShootInfo data, GameplayObjectOwner owner)
    {
        base.Init(data, owner);

        SwipeSlashInfo swipeSlashData = data as SwipeSlashInfo;
        startAngle = swipeSlashData.startAngle;
        endAngle = swipeSlashData.endAngle;
        radialSpeed = swipeSlashData.radialSpeed;
        ccmRadiusRatio = swipeSlashData.ccmRadiusRatio;
        lifeSpan = swipeSlashData.lifeSpan;
        // E.g. ratio 0.5 with a close combat radius of 10 gives radius 5 and squared radius 25,
        // which is compared against squared distances.
        _radius = ccmRadiusRatio * Tweakables.instance.ccmSettings.closeCombatRadius;
        _sqrRadius = _radius * _radius;
        _sign = startAngle <= endAngle ? 1 : -1;
        
        // Called last, so the effect gets a slash that already holds the new angles and radius.
        if (_vfx != null)
        {
            _vfx.Draw(this);
        }
    }

    public override void Trigger()
    {
        base.Trigger();

        // Resetting both edges and the timer restarts the sweep, so a pooled slash replays from
        // startAngle.
        _currentAngle = startAngle;
        _currentStartAngle = startAngle;
        _timer = 0f;
    }

    public override void PoolableReset()
    {
        base.PoolableReset();
        // Activation makes readyToUse false, which takes the object out of the pool.
        gameObject.SetActive(true);
    }

    public override void Desactivate()
    {
        base.Desactivate();
        gameObject.SetActive(false);
    }

    public override void OnGameReset()
    {
        // Skipped when already inactive, so Desactivate does not run twice.
        if (gameObject.activeSelf)
            Desactivate();
    }

    private void CheckPlayerHit()
    {
        // No hit lands while the player dodges, is invincible or plays a hit animation.
        if (_playerPawn.pawnStateController.currentState.IsDodging() ||
            _playerPawn.pawnStateController.currentState.IsInvicible() ||
            _playerPawn.pawnStateController.currentState.IsPlayingHitAnimation())
        {
            return;
        }

        Vector3 playerPosition = _playerPawn.transform.position;
        Vector3 projectilePosition = transform.position;

        // Heights are dropped so only horizontal distance counts.
        playerPosition.y = 0f;
        projectilePosition.y = 0f;
        float sqrDistance = (playerPosition - projectilePosition).sqrMagnitude;

        if (GameManager.Instance.closeCombatModeOn)
        {
            // In close combat mode the distance is capped at the squared close combat radius, so
            // with ccmRadiusRatio of 1 or more the player is always in range and only the angle
            // decides.
            float maxCCMDistance = Tweakables.instance.ccmSettings.closeCombatRadius * Tweakables.instance.ccmSettings.closeCombatRadius;
            sqrDistance = Mathf.Min(sqrDistance, maxCCMDistance);
        }

        if (sqrDistance <= _sqrRadius &&
            IsInSlashAngle(playerPosition))
        {
            hitResolver.ProcessGameObject(_playerPawn.gameObject);
        }
    }

    private void CheckProjectilesPlayerHit()
    {
        bool projectileHit = false;
        Vector3 projectilePosition;
        for (int i = 0; i < ActiveProjectilesManager.Instance.activeMCProjectiles.Count; i++)
        {
            projectilePosition = ActiveProjectilesManager.Instance.activeMCProjectiles[i].transform.position;
            // Distance here keeps height, and a single projectile inside the slice is enough.
            if ((projectilePosition - transform.position).sqrMagnitude <= _sqrRadius &&
                IsInSlashAngle(projectilePosition))
            {
                projectileHit = true;
                break;
            }
        }

        if (projectileHit)
        {
            // One hit clears all active projectiles, not only the one inside the slice.
            for (int i = 0; i < ActiveProjectilesManager.Instance.activeMCProjectiles.Count; i++)
            {
                ActiveProjectilesManager.Instance.activeMCProjectiles[i].Destroy();
            }
        }
    }

    private bool LimitReached(float angle)
    {
        // Direction aware: with _sign 1, reaching means at or above endAngle; with -1, at or below
        // it.
        return _sign == 1 && angle >= endAngle ||
               _sign == -1 && angle <= endAngle;
    }

    /// <summary>
    /// Returns true on the frame the trailing edge reaches endAngle. Example: start -90, end 90,
    /// speed 360, lifeSpan 0.25: the leading edge clamps at 90 after 0.5 s, and the trailing edge
    /// starts at 0.25 s and arrives at about 0.75 s.
    /// </summary>
    private bool UpdateSwipeSlash(float deltaTime)
    {
        if (!LimitReached(_currentAngle))
        {
            _currentAngle += radialSpeed * deltaTime * _sign;

            // Clamping stops the edge from overshooting endAngle on a large frame step.
            if (LimitReached(_currentAngle))
            {
                _currentAngle = endAngle;
            }
        }

        if (_timer >= lifeSpan)
        {
            _currentStartAngle += radialSpeed * deltaTime * _sign;

            if (LimitReached(_currentStartAngle))
            {
                _currentStartAngle = endAngle;
                return true;
            }
        }
        else
        {
            _timer += deltaTime;
        }

        return false;
    }

    /// <summary>
    /// Orders the edges so the arc width passed on is never negative.
    /// </summary>
    private void DrawWithGizmos()
    {
        if (_sign == 1)
        {
            DrawArc(_currentStartAngle, _currentAngle);
        }
        else
        {
            DrawArc(_currentAngle, _currentStartAngle);
        }
    }

    private void DrawWithGizmosNow()
    {
        if (_sign == 1)
        {
            DrawArcNow(_currentStartAngle, _currentAngle);
        }
        else
        {
            DrawArcNow(_currentAngle, _currentStartAngle);
        }
    }

    private void DrawArc(float startAngle, float endAngle)
    {
        // The slice has width endAngle - startAngle and is centered on the mid angle; e.g. 30 to
        // 90 gives width 60, centered 60 degrees from forward.
        VFXGizmos.DrawRingSlice(transform.position, 0f, Tweakables.instance.ccmSettings.closeCombatRadius * ccmRadiusRatio,
            endAngle - startAngle, Quaternion.AngleAxis(startAngle + (endAngle - startAngle) * 0.5f, Vector3.up) * transform.forward, Color.red);
    }

    private void DrawArcNow(float startAngle, float endAngle)
    {
        DrawArcNow(startAngle, endAngle, Color.red);
    }

    private void DrawArcNow(float startAngle, float endAngle, Color color)
    {
        VFXGizmos.DrawRingSliceNow(transform.position, 0f, Tweakables.instance.ccmSettings.closeCombatRadius * ccmRadiusRatio,
            endAngle - startAngle, Quaternion.AngleAxis(startAngle + (endAngle - startAngle) * 0.5f, Vector3.up) * transform.forward, color);
    }

    private void OnDrawGizmos()
    {
        if (_settings == null)
        {
            return;
        }

        float startAngle = _currentStartAngle;
        float endAngle = _currentAngle;

        if (Mathf.Abs(endAngle - startAngle) < _settings.toleranceDegree * 2f)
        {
            return;
        }

        // Same tolerance trimming as IsInSlashAngle, so the green and red lines show the edges
        // that actually hit.
        startAngle += _settings.toleranceDegree * _sign;
        endAngle -= _settings.toleranceDegree * _sign;

        Gizmos.color = Color.green;
        Gizmos.DrawLine(transform.position, transform.position + Quaternion.AngleAxis(startAngle, Vector3.up) * transform.forward * _radius);
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + Quaternion.AngleAxis(endAngle, Vector3.up) * transform.forward * _radius);
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(transform.position, 0.1f);
        Gizmos.DrawLine(transform.position, transform.position + transform.forward * _radius);
    }

    private void Update()
    {
        // The finishing frame deactivates before the hit checks, so no hit lands on it.
        if (UpdateSwipeSlash(Time.deltaTime))
        {
            Desactivate();
            return;
        }

        CheckPlayerHit();
        CheckProjectilesPlayerHit();

        if (drawGizmos)
        {
            DrawWithGizmos();
        }
    }

    #endregion
}
