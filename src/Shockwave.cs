/*
 * Expanding ground ring that hits the player when it sweeps over them. Trigger resets state,
 * measures the player's flat distance from the centre and optionally plays a charge warning; while
 * charging, nothing expands. After that, Update grows the radius and ring width each frame. It
 * compares the player's squared distance with the ring's inner and outer squared radii for this
 * frame and the last, and calls OnPlayerHit on overlap or when an edge crossed the player between
 * frames. The effect coroutine deactivates the object once the maximum radius is reached.
 */
using UnityEngine;
using System.Collections;

public class Shockwave : SpecialShoot
{
    // properties exposed in editor
    public float maxRadius = 35.0F;
    public float radiusSpeed = 110.0F;
    public float maxWidth = 5.0F;
    public float startTime = 0.5F;
    public float height = 1.0F;
    public Color color = new Color32(0, 125, 125, 125);
    public float chargeRadius;
    public float chargeDuration;
    public VFXShockwave.WarningType warningType = VFXShockwave.WarningType.Ring;
    public bool showDefaultWarning = true;
    public bool showPlainWarning = false;
    public bool showRingWarning = false;
    public Vector3 startPositionOffset;
    /// <summary>
    /// Fired once, on the first expanding frame; cleared on deactivation so a pooled reuse starts
    /// with no subscribers.
    /// </summary>
    public event System.Action OnShockwaveExplosion;

    private const float resetWaitTime = 0.5f;

    public float currentRadius { get; private set; }
    public float currentWidth { get; private set; }
    public bool charging { get; private set; }

    // internal properties
    protected PlayerPawn player;
    protected bool playerHit;
    /// <summary>
    /// The *SqDistance fields hold squared radii of the ring's inner and outer edges, with old
    /// copies from the previous frame for crossing tests.
    /// </summary>
    protected float oldEndSqDistance;
    protected float endSqDistance;
    protected float playerSqRadius;
    /// <summary>
    /// Width growth per second, chosen so width reaches maxWidth exactly when the radius reaches
    /// maxRadius: 5 × 110 / 35 ≈ 15.7 per second over about 0.32 s.
    /// </summary>
    protected float collisionStep;
    protected float oldPlayerSqRadius;
    protected float startSqDistance;
    protected float oldStartSqDistance;
    protected bool oldPlayerDodging;
    

    private Vector3 _toPlayer;
    private VFXShockwave _vfx;
    private bool _maxRadiusReach;
    private Coroutine _vfxRoutine;
    private bool _triggered;
    private bool _mcCouldBeHit;
    private bool _mcWasHitInside;

    public override void Awake()   
    {
        base.Awake();
        _vfx = GetComponent<VFXShockwave>();
    }

    public override void Init(SpecialShootInfo data, GameplayObjectOwner owner)
    {
        base.Init(data, owner);
        ShockwaveInfo shockwaveInfo = data as ShockwaveInfo;
        radiusSpeed = shockwaveInfo.radiusSpeed;
        maxWidth = shockwaveInfo.maxWidth;
        maxRadius = shockwaveInfo.maxRadius;
        chargeRadius = shockwaveInfo.chargeRadius;
        chargeDuration = shockwaveInfo.chargeDuration;
        color = shockwaveInfo.color;
        height = shockwaveInfo.height;
        startPositionOffset = shockwaveInfo.startPositionOffset;
        warningType = shockwaveInfo.warningType;
        showDefaultWarning = shockwaveInfo.showDefaultWarning;
        showPlainWarning = shockwaveInfo.showPlainWarning;
        showRingWarning = shockwaveInfo.showRingWarning;
        collisionStep = maxWidth * radiusSpeed / maxRadius;
    }

    /// <summary>
    /// Same settings as the info-based Init, for callers that build a shockwave from code.
    /// </summary>
    public void Init(float radiusSpeed, float maxWidth, float maxRadius, float chargeRadius, float chargeDuration, Color color, float height, Vector3 startPositionOffset, VFXShockwave.WarningType warningType,
                     bool showDefaultWarning, bool showPlainWarning, bool showRingWarning, GameplayObjectOwner owner)
    {
        Init(owner);
        this.radiusSpeed = radiusSpeed;
        this.maxWidth = maxWidth;
        this.maxRadius = maxRadius;
        this.chargeRadius = chargeRadius;
        this.chargeDuration = chargeDuration;
        this.color = color;
        this.height = height;
        this.startPositionOffset = startPositionOffset;
        this.warningType = warningType;
        this.showDefaultWarning = showDefaultWarning;
        this.showPlainWarning = showPlainWarning;
        this.showRingWarning = showRingWarning;
        collisionStep = maxWidth * radiusSpeed / maxRadius;
    }

    public override void Trigger()
    {
        // The offset is applied along this object's own axes before the player distance is
        // measured.
        transform.position = transform.position + (transform.right * startPositionOffset.x)
                        + (transform.up * startPositionOffset.y)
                        + (transform.forward * startPositionOffset.z);
        player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);

        currentRadius = 0;
        currentWidth = 0;
        startSqDistance = 0;
        oldStartSqDistance = 0;
        endSqDistance = 0;
        oldEndSqDistance = 0;
        // Charging happens only when a charge duration is set; ChargeFX clears it after that time.
        charging = chargeDuration > 0;
        playerHit = false;
         _maxRadiusReach = false;
         _mcCouldBeHit = false;

        _toPlayer = player.transform.position - transform.position;
        _toPlayer.y = 0;

        playerSqRadius = _toPlayer.sqrMagnitude;
        oldPlayerSqRadius = playerSqRadius; // set the old distances to the current distance
        oldPlayerDodging = player.pawnStateController.currentState.IsDodging();

        _vfx.Init(0, 0, height, maxWidth, color);

        if (charging)
            StartCoroutine(ChargeFX());

        base.Trigger();
         // Set after base.Trigger, so Update starts the effect routine only after a full trigger.
         _triggered = true;
    }

    private IEnumerator ChargeFX()
    {
        if (showDefaultWarning) _vfx.StartCharge(chargeRadius, chargeDuration);
        if (showPlainWarning) _vfx.ShockwaveWarning(VFXShockwave.WarningType.Plain, color, chargeRadius, chargeDuration);
        if (showRingWarning) _vfx.ShockwaveWarning(VFXShockwave.WarningType.Ring, color, chargeRadius, chargeDuration);
        yield return Yielders.WaitForSeconds(chargeDuration);
        charging = false;
    }

    private IEnumerator ShockwaveFX()
    {
        _vfx.TriggerGroundImpact();
        _vfx.StartShockwave();
        while (!_maxRadiusReach)
            yield return Yielders.EndOfFrame;
        _vfx.StopShockwave(0.1f);
        yield return Yielders.WaitForSeconds(0.1f);
        Desactivate();
    }

    protected virtual void Update()
    {
        // While charging or finished, only the player's distance and dodge state are refreshed.
        // This way the first crossing test compares against a recent position rather than the one
        // from Trigger.
        if (this.charging || _maxRadiusReach)
        {
            _toPlayer = player.transform.position - transform.position;
            _toPlayer.y = 0;

            playerSqRadius = _toPlayer.sqrMagnitude;
            oldPlayerSqRadius = playerSqRadius; // set the old distances to the current distance
            oldPlayerDodging = player.pawnStateController.currentState.IsDodging() || player.playerPawnController.dodgeStateOn;

            return;
        }

        if (_triggered && _vfxRoutine == null)
        {
            if (OnShockwaveExplosion != null)
                OnShockwaveExplosion.Invoke();
            _vfxRoutine = StartCoroutine(ShockwaveFX());
        }

        // update the widht
        currentWidth += collisionStep * Time.deltaTime;

        if (currentWidth > maxWidth)
            currentWidth = maxWidth;

        currentRadius += radiusSpeed * Time.deltaTime;

        if (currentRadius >= maxRadius)
        {
            currentRadius = maxRadius;
            _maxRadiusReach = true;
        }

        // calculate distance
        startSqDistance = currentRadius - currentWidth;
        // The inner edge is clamped at 0 while the width exceeds the radius, before squaring.
        startSqDistance = startSqDistance > 0 ? startSqDistance * startSqDistance : 0;
        endSqDistance = currentRadius * currentRadius;

        _toPlayer = player.transform.position - transform.position;
        _toPlayer.y = 0;

        playerSqRadius = _toPlayer.sqrMagnitude;

        _mcCouldBeHit = !player.pawnStateController.currentState.IsDodging() 
                                && !player.pawnStateController.currentState.IsFalling() 
                                && !player.playerPawnController.dodgeStateOn;

        // check if player collides
        if (!playerHit && _mcCouldBeHit)
        {
            // Crossing tests catch a player the ring passed over between frames: from inside the
            // inner edge to beyond it, or from outside the outer edge to within it.
            _mcWasHitInside = oldPlayerSqRadius < oldStartSqDistance && playerSqRadius >= startSqDistance;
            var mcHitOutside = oldPlayerSqRadius > oldEndSqDistance && playerSqRadius <= endSqDistance;

            // && binds tighter than ||, so crossings count only if the player was not dodging last
            // frame, while standing inside the band always counts.
            if (!oldPlayerDodging && (mcHitOutside || _mcWasHitInside)
                || playerSqRadius > startSqDistance && playerSqRadius < endSqDistance)
                OnPlayerHit();
        }

        // save distance
        oldStartSqDistance = startSqDistance;
        oldEndSqDistance = endSqDistance;
        oldPlayerSqRadius = playerSqRadius;
        oldPlayerDodging = player.pawnStateController.currentState.IsDodging() || player.playerPawnController.dodgeStateOn;
    }

    protected virtual void OnPlayerHit()
    {
		hitResolver.ProcessGameObject(player.gameObject);
		// playerHit blocks further hits until WaitAndResetPlayerHit clears it 0.5 s later.
		playerHit = true;
		StartCoroutine(WaitAndResetPlayerHit());
	}

    public override Vector3 GetHitResolutionHitOrigin()
    {
        // After a hit from the inside, the origin is placed one unit beyond the player, away from
        // the centre; otherwise the centre is the origin.
        return _mcWasHitInside ? player.transform.position + (player.transform.position - transform.position).normalized : transform.position;
    }

    IEnumerator WaitAndResetPlayerHit()
    {
		yield return Yielders.WaitForSeconds(resetWaitTime);
		playerHit = false;
    }

	public override void Desactivate()
	{
		base.Desactivate();
		gameObject.SetActive(false);
        // Coroutines are stopped so no pending hit reset or effect routine runs on the pooled
        // object.
        StopAllCoroutines();
        _vfxRoutine = null;
        _triggered = false;
        OnShockwaveExplosion = null;
	}

	public override void PoolableReset()
	{
		base.PoolableReset();
		gameObject.SetActive(true);
	}

	public override void OnGameReset()
	{
		if (this.gameObject.activeSelf)
			Desactivate();
	}
}
