/*
 * Runs an expanding wedge-shaped wave. It grows from the object's position at radiusSpeed up to
 * maxRadius and hits the player pawn when the band between currentRadius - width and currentRadius
 * crosses or contains them. Init copies the settings from an AngularWaveInfo. Trigger captures the
 * player, resets the timers and applies the start offsets and rotation. Update then grows the
 * radius, tests for a hit and deactivates once the wave has stayed at full size for stayDuration.
 * Each frame's squared distances are kept, so a band that passes over the player between two
 * frames still counts.
 */
using UnityEngine;
using System.Collections;

public class AngularWave : SpecialShoot {

	/// <summary>
	/// Seconds after a hit before playerHit is cleared and the wave can hit again.
	/// </summary>
	const float resetWaitTime = 0.5f;

	public float maxRadius = 35f;
	public float radiusSpeed = 110f;
	public float width = 3.5f;
	public float fireTime = 0.5f;
	public float angle = 90f;
	public float startAngle;
	public float stayDuration;
	public float startOffset;
	public float startXOffset;
    public float rotationSpeed;
    public float rotationStartTime;

	public bool rotate;
    public bool clockwise;
	public bool useCustomColor;

	public Color customColor = Color.red;
	
	/// <summary>
	/// Seconds since Trigger, compared with rotationStartTime to delay the spin.
	/// </summary>
	private float _rotationTimer;
    /// <summary>
    /// +1 when clockwise, -1 otherwise; multiplies the yaw change applied in Update.
    /// </summary>
    private float _sign;

	/// <summary>
	/// Squared inner edge of the band. It is clamped to 0 before squaring while the radius is still
	/// smaller than width.
	/// </summary>
	protected float startSqDistance;
	protected float endSqDistance;

    /// <summary>
    /// These previous-frame copies let Update detect the player crossing an edge between two
    /// frames.
    /// </summary>
    protected float oldEndSqDistance;
	protected float currentRadius;

	protected float playerSqRadius;
	protected float oldPlayerSqRadius;

	protected float oldStartSqDistance;

	protected bool oldPlayerDodging;

	protected float timer;

	protected PlayerPawn player;

	private Vector3 _toPlayer;

	protected bool playerHit;

    VFXAngularWave _vfx;


    bool _mcCouldBeHit;
    bool _mcWasHitInside;

    public override void Awake()
    {
        base.Awake();
        _vfx = GetComponent<VFXAngularWave>();
    }

    public override void Init(SpecialShootInfo data, GameplayObjectOwner owner)
    {
        base.Init(data, owner);
        AngularWaveInfo info = (AngularWaveInfo)data;
        radiusSpeed = info.radiusSpeed;
        maxRadius = info.maxRadius;
        width = info.width;
        angle = info.angle;

        startAngle = info.startAngle;
        stayDuration = info.stayDuration;
        rotate = info.rotate;
        clockwise = info.clockwise;
        rotationSpeed = info.rotationSpeed;
        rotationStartTime = info.rotationStartTime;

        startOffset = info.startOffset;
        startXOffset = info.startXOffset;

        useCustomColor = info.useCustomColor;
        customColor = info.customColor;

        _sign = clockwise ? 1f : -1f;
    }

    public override void Trigger() {
        player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
        playerHit = false;
        _mcCouldBeHit = false;

        timer = 0f;
		_rotationTimer = 0f;
        startSqDistance = 0f;
        oldStartSqDistance = 0f;
		currentRadius = 0f;

        // Height is dropped so the distance test works on the horizontal plane only.
        _toPlayer = player.transform.position - transform.position;
        _toPlayer.y = 0f;
        playerSqRadius = _toPlayer.sqrMagnitude;
		// Seeding the old value with the current one means the first Update sees no movement, and
		// so no false crossing.
		oldPlayerSqRadius = playerSqRadius;
	
        oldPlayerDodging = player.pawnStateController.currentState.IsDodging();

        // The ring object's active state is made to follow drawGizmos.
        if (drawGizmos && !_vfx.ringController.gameObject.activeSelf) {
			_vfx.ringController.gameObject.SetActive (true);
		} else if (! drawGizmos && _vfx.ringController.gameObject.activeSelf) {
			_vfx.ringController.gameObject.SetActive (false);
		}

		_vfx.angle = angle;
		_vfx.width = width;
		_vfx.size = 0f;

		// The offsets and startAngle are added to the current pose, not assigned, so the result
		// depends on where the object was placed before Trigger.
		transform.position += transform.forward * startOffset + transform.right * startXOffset;
		transform.localEulerAngles += Vector3.up * startAngle;

		if (useCustomColor) {
			_vfx.SetColor (customColor);
		}else {
			_vfx.SetColor (_vfx.defaultColor);
		}
	}
	
	protected virtual void Update()
    {
        // Example: radiusSpeed 110 at deltaTime 0.02 adds 2.2 per frame, so a maxRadius of 35 is
        // reached in 16 frames.
        currentRadius += radiusSpeed * Time.deltaTime;

        if (currentRadius > maxRadius)
        { 
			currentRadius = maxRadius;
		}

		_vfx.size = currentRadius;

        _toPlayer = player.transform.position - transform.position;
        _toPlayer.y = 0f;
        playerSqRadius = _toPlayer.sqrMagnitude;

        // Example: currentRadius 10 and width 3.5 give an inner squared edge of 42.25 and an outer
        // one of 100, so a player at squared distance 50 is inside the band.
        startSqDistance = currentRadius - width;
        startSqDistance = startSqDistance > 0f ? startSqDistance * startSqDistance : 0f;
        endSqDistance = currentRadius * currentRadius;

        // Cone test: angle 90 accepts up to 45 degrees on either side of forward. It uses the
        // unflattened offset, unlike the distance test.
        if (Vector3.Angle(player.transform.position - transform.position, transform.forward) <= angle * 0.5f) {
			_mcCouldBeHit = !player.pawnStateController.currentState.IsDodging () &&
				!player.pawnStateController.currentState.IsFalling () &&
				!player.playerPawnController.dodgeStateOn;
			
			if (!playerHit && _mcCouldBeHit) {
			
				// An inside crossing is from nearer than the inner edge to at or past it. An
				// outside crossing is from beyond the outer edge to within it. Crossings only
				// count if the player was not dodging last frame; standing strictly inside the
				// band always counts.
				_mcWasHitInside = oldPlayerSqRadius < oldStartSqDistance && playerSqRadius >= startSqDistance;
				bool wasHitOutside = oldPlayerSqRadius > oldEndSqDistance && playerSqRadius <= endSqDistance;

				if ((!oldPlayerDodging && (wasHitOutside || _mcWasHitInside)) || (playerSqRadius > startSqDistance && playerSqRadius < endSqDistance))
				{
					OnPlayerHit();
				}
			}
			
			_vfx.size = currentRadius;
		}
		
		// The stay timer only runs once the radius is at maximum. A stayDuration of 0 deactivates
		// on the first frame at full size.
		if (currentRadius >= maxRadius) {
			timer += Time.deltaTime;

			if (timer >= stayDuration)
				Desactivate ();
		}

		// The yaw turns at rotationSpeed degrees per second, and only after rotationStartTime has
		// passed.
		if (rotate) {
            if(_rotationTimer >= rotationStartTime)
                transform.localEulerAngles += Vector3.up * rotationSpeed * _sign * Time.deltaTime;

			_rotationTimer += Time.deltaTime;
		}
		
		oldStartSqDistance = startSqDistance;
		oldEndSqDistance = endSqDistance;
		oldPlayerSqRadius = playerSqRadius;
		// The dodge flag for the next frame also includes dodgeStateOn, matching the conditions
		// used for _mcCouldBeHit.
		oldPlayerDodging = player.pawnStateController.currentState.IsDodging() || player.playerPawnController.dodgeStateOn;
	}
	
	protected virtual void OnPlayerHit()
    {
		hitResolver.ProcessGameObject(player.gameObject);
        
		playerHit = true;
		// While playerHit is true, Update skips the hit tests; the coroutine clears it after
		// resetWaitTime.
		StartCoroutine(WaitAndResetPlayerHit());
	}

    public override Vector3 GetHitResolutionHitOrigin() {
        // After an inside crossing, the origin is one unit beyond the player, directly away from
        // the wave centre; otherwise it is the wave centre. The flag is only refreshed while the
        // player is in the cone and not already hit.
        if (_mcWasHitInside) {
            return player.transform.position + (player.transform.position - transform.position).normalized;
        }else
            return transform.position;
    }

    IEnumerator WaitAndResetPlayerHit()
    {
		yield return Yielders.WaitForSeconds(resetWaitTime);
		
		playerHit = false;
	}

	public override void Desactivate()
    {
		base.Desactivate ();
		
		gameObject.SetActive(false);
	}

    public override void PoolableReset()
    {
		base.PoolableReset();

        // Re-enables the object that Desactivate turned off, so the pooled instance can run again.
        gameObject.SetActive(true);
	}
	
	public override void OnGameReset()
    {
        // Only active instances are deactivated on a game reset.
        if (gameObject.activeSelf)
        {
            Desactivate();
        }
    }
}
