/*
 * Performs a short fan-shaped strike from the object's position. It hits the player pawn if they
 * are within the radius and between startAngle and endAngle relative to forward. It also destroys
 * every entry in activeMCProjectiles if any one of them lies in that slice. Init reads the angles
 * and ccmRadiusRatio from a BurstInfo and derives the radius from closeCombatRadius. Trigger
 * restarts the timer, and Update checks for hits until lifeSpan ends, then waits for the VFX
 * timeline before deactivating. An interrupt of the owner's shoot pattern also deactivates it,
 * through a subscription made in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class Burst : SpecialShoot {

	float _timer;

	public float orientation;
	public float startAngle;
	public float endAngle;
	public float ccmRadiusRatio;
	public float lifeSpan;
	public float fireTime;
	
	private float _radius;
	private float _sqrRadius;
	private bool _drawBurst;

	// This is use to compute the correct angle interval(modulo)
	private float _positiveAngle;
	private float _negativeAngle;
	private int _sign; // keep the sign of the angle that are being used(start and end angles)

	private VFXBurst _vfx;
	private PlayerPawn _playerPawn;

    private SpecialShotSettings.Burst _settings;

    private IntPawnDelegateSubscriber _onInteruptShootPatternDS = new IntPawnDelegateSubscriber();

	/// <summary>
	/// Each end of the slice is pulled inward by toleranceDegree in the direction of _sign, and
	/// slices narrower than twice the tolerance never hit. Example: start -45, end 45, tolerance 5
	/// gives -40 to 40.
	/// </summary>
	private bool IsInBurst(Vector3 position)
    {
        float startA = startAngle;
        float endA = endAngle;

        if (Mathf.Abs(endA - startA) < _settings.toleranceDegree * 2f)
        {
            return false;
        }
        startA += _settings.toleranceDegree * _sign;
        startA %= 360.0f;

        endA -= _settings.toleranceDegree * _sign;
        endA %= 360.0f;

        // Compute the vector from the burst center to the position.
		Vector3 peak = transform.position;
		position.y = 0;
		peak.y = 0;
		float angle = Helper.GetOrientedAngleDegrees(transform.forward, position - peak);
	
		// This snippet correct wrong angle computation
		// When startA is close to 360, endA is close to 0
		if (startAngle < endAngle)
        {
            // Wrap case: start 340, end 370, tolerance 5 give startA 345 and endA 5 after the
            // modulo, so startA becomes -15 and the interval is -15 to 5.
            if (startA >= endA)
            {
				startA -= 360.0f;
			}
		}else if(startAngle > endAngle) {
			// startAngle is close to 0
			// endAngle is close to 360.
			if(startA <= endA) {
				// Example: start 370, end 340 (sign -1), tolerance 5 give startA 5 and endA 345,
				// so startA becomes 365.
				startA += 360.0f;
                // This case is special because angle return the absolute value(angle wise). So if your object is right in front but you turn to the left, the angle that is return is positive(ex. 45 degree) 
                // While what the code is expecting is a negative angle(-45)
                // So this code make sure those cases are correctly simulated
                if (angle >= 0f) {
                    angle += 360f;
                }
			}
		}
		
		// The angle is tested both as a value in 0 to 360 and as that value minus 360. Example:
		// -30 is tried as 330 and as -30, and -30 falls in -40 to 40.
		_positiveAngle = angle >= 0 ? angle : angle + 360;
		_negativeAngle = _positiveAngle - 360;
		
		// Both orderings of startA and endA are accepted, so the test works for either sign of the
		// slice.
		bool isInside = (_positiveAngle >= startA && _positiveAngle <= endA) || (_positiveAngle <= startA && _positiveAngle >= endA) ||
						(_negativeAngle >= startA && _negativeAngle <= endA) || (_negativeAngle <= startA && _negativeAngle >= endA);
		
		return isInside;
	}

    public override void Awake()
    {
        base.Awake();

		_vfx = Helper.FindComponent(this, typeof(VFXBurst), false) as VFXBurst;
        _playerPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
        _settings = Tweakables.instance.specialShotSettings.burst;

        _onInteruptShootPatternDS.Callback = OnInterruptShootPattern;
        // The subscription lets an interrupt of the owner's pattern cut the burst short.
        UnitySingleton<DelegateManager>.Instance.SubscribeOnInterruptShootPattern(_onInteruptShootPatternDS);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // Unsubscribes only while the manager is still available.
        if (UnitySingleton<DelegateManager>.IsAvailable())
        {
            UnitySingleton<DelegateManager>.Instance.UnsubscribeOnInterruptShootPattern(_onInteruptShootPatternDS);
        }
    }

    private void OnInterruptShootPattern(int intValue, Pawn pawn)
    {
        // Interrupts from other pawns are ignored.
        if (pawn == owner)
        {
            Desactivate();
        }
    }

    public override void Init(SpecialShootInfo data, GameplayObjectOwner owner) {
        base.Init(data, owner);

        BurstInfo burstInfo = (BurstInfo)data;
        startAngle = burstInfo.startAngle;
        endAngle = burstInfo.endAngle;
        ccmRadiusRatio = burstInfo.ccmRadiusRatio;
        // lifeSpan is always 0.2 seconds here, whatever the data holds.
        lifeSpan = 0.2f;
        
        // Example: a ratio of 0.5 with closeCombatRadius 10 gives radius 5 and squared radius 25.
        _radius = ccmRadiusRatio * Tweakables.instance.ccmSettings.closeCombatRadius;
        _sqrRadius = _radius * _radius;
        // 1 when the slice runs from a smaller to a larger angle, -1 otherwise; used by the
        // tolerance shift and by drawing.
        _sign = startAngle <= endAngle ? 1 : -1;

        if (_vfx != null)
        { 
            _vfx.Draw(this);
        }
    }

    public override void Trigger() {
        base.Trigger();
		_timer = 0f;
	}

    public override void PoolableReset()
    {
        base.PoolableReset();
        gameObject.SetActive(true);
    }

    public override void Desactivate() {
		base.Desactivate();

		gameObject.SetActive(false);
	}

	public override void OnGameReset() {
		if(gameObject.activeSelf) {
			Desactivate();
		}
	}

	// This is run while the attack is happening.
	private void CheckPlayerHit() {
		
        // The player cannot be hit while dodging, invincible, playing a hit animation or falling.
        if (_playerPawn.pawnStateController.currentState.IsDodging() || _playerPawn.pawnStateController.currentState.IsInvicible() || _playerPawn.pawnStateController.currentState.IsPlayingHitAnimation() || _playerPawn.pawnStateController.currentState.IsFalling())
        {
            return;
        }

        Vector3 playerPos = _playerPawn.transform.position;
        Vector3 pos = transform.position;
        playerPos.y = 0;
        pos.y = 0;

        float sqrMagnitudeToPlayer = (playerPos - pos).sqrMagnitude;
        // In close combat mode the squared distance is capped at closeCombatRadius squared, so
        // with a ccmRadiusRatio of 1 or more, any player in the slice passes the distance test.
        if (UnitySingleton<GameManager>.Instance.closeCombatModeOn)
        {
            float m2 = Tweakables.instance.ccmSettings.closeCombatRadius * Tweakables.instance.ccmSettings.closeCombatRadius;
            sqrMagnitudeToPlayer = Mathf.Min(sqrMagnitudeToPlayer, m2);
        }

        if (sqrMagnitudeToPlayer <= _sqrRadius && IsInBurst(playerPos))
        {
			hitResolver.ProcessGameObject(_playerPawn.gameObject);
		}
	}
		
	private void CheckProjectilesPlayerHit() {
		bool projectilesHitPlayer = false;

		// We need to check if at least one projectile is affected.
		// If that's the case, we need to destroy all of them.
		for (int i = 0; i < UnitySingleton<ActiveProjectilesManager>.Instance.activeMCProjectiles.Count; i++) {
			Vector3 pos = UnitySingleton<ActiveProjectilesManager>.Instance.activeMCProjectiles[i].transform.position;
			float sqrMagnitude = (pos - transform.position).sqrMagnitude;
			if (sqrMagnitude <= _sqrRadius && IsInBurst(pos)) {
				projectilesHitPlayer = true;
				break;
			}
		}

		if(projectilesHitPlayer) {
			// Iterate on all projectile and destroys them.
			for (int i = 0; i < UnitySingleton<ActiveProjectilesManager>.Instance.activeMCProjectiles.Count; i++) {
				UnitySingleton<ActiveProjectilesManager>.Instance.activeMCProjectiles[i].Destroy();
			}
		}
	}

	// Returns true if the burst has finished
	private bool UpdateBurst(float deltaTime) {
		// The check comes before the increment, so the frame that reaches lifeSpan still ran hit
		// checks; the next call returns true.
		if(_timer >= lifeSpan) {
			return true;
		}

		_timer += deltaTime;
		return false;
	}
		
	private void DrawWithGizmos() {
        // The smaller angle is passed first, so the slice width given to DrawArc is positive.
        if (_sign == 1)
        {
			DrawArc(startAngle, endAngle);
		}else {
			DrawArc(endAngle, startAngle);
		}
	}

    private void DrawWithGizmosNow()
    {
        if (_sign == 1)
        {
            DrawArcNow(startAngle, endAngle);
        }else
        {
            DrawArcNow(endAngle, startAngle);
        }
    }

    private void DrawArc(float startAngle, float endAngle)
    {
        // Example: angles -30 and 60 give a 90-degree slice centred 15 degrees from forward.
        VFXGizmos.DrawRingSlice(transform.position, 0f, Tweakables.instance.ccmSettings.closeCombatRadius * ccmRadiusRatio, endAngle - startAngle, Quaternion.AngleAxis(startAngle + (endAngle - startAngle) * 0.5f, Vector3.up) * transform.forward, Color.red);
	}
	
	private void DrawArcNow(float startAngle, float endAngle)
	{
		DrawArcNow(startAngle, endAngle, Color.red);
	}
	
	private void DrawArcNow(float startAngle, float endAngle, Color color)
	{
        VFXGizmos.DrawRingSliceNow(transform.position, 0f, Tweakables.instance.ccmSettings.closeCombatRadius * ccmRadiusRatio, endAngle - startAngle, Quaternion.AngleAxis(startAngle + (endAngle - startAngle) * 0.5f, Vector3.up) * transform.forward, color);
	}

    private void OnDrawGizmos() {
        // _settings is only set in Awake; until then nothing is drawn.
        if(_settings == null)
            return;

		float startA = startAngle;
		float endA = endAngle;

        if (Mathf.Abs(endA - startA) < _settings.toleranceDegree * 2f)
        {
            return;
        }
        startA += _settings.toleranceDegree * _sign;
        endA -= _settings.toleranceDegree * _sign;

		Gizmos.color = Color.green;
		Gizmos.DrawLine(transform.position, transform.position + Quaternion.AngleAxis(startA, Vector3.up) * transform.forward * _radius);
        Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position, transform.position + Quaternion.AngleAxis(endA, Vector3.up) * transform.forward * _radius);
		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(transform.position, 0.1f);
		Gizmos.DrawLine(transform.position, transform.position + transform.forward * _radius);
	}



	private void Update() {
		if(UpdateBurst(Time.deltaTime)) {
			if(_vfx != null) {
				// While the timeline plays, each frame returns here without hit checks until it
				// stops.
				if(_vfx.vfxTimeline.isPlaying) {return;}
			}

			Desactivate();
		}else {
			CheckPlayerHit();
			CheckProjectilesPlayerHit();

			if(drawGizmos) {
				DrawWithGizmos();
			}
		}
	}
}
