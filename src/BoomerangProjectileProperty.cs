/*
 * Flies a projectile around a horizontal circle that starts at its launch point. It can also bend
 * that circle toward the player, or widen or shrink it back to the boss. Init sizes the circle
 * from the lifetime, or from the player's distance, and turns off the owner's own lifetime rules.
 * After that, each FixedUpdate stores the previous angle, measures the signed angle travelled, and
 * aims the velocity at the next point on the circle. Radius changes reset the remaining lifetime
 * to the time left on the arc. The angle properties read state that FixedUpdate updates, so their
 * results change from step to step.
 */
using UnityEngine;

public class BoomerangProjectileProperty : ProjectileProperty
{
	/// <summary>
	/// Once the travelled angle first reaches this many degrees, the projectile counts as having
	/// done one round.
	/// </summary>
	public const float roundAngle = 345;

	public bool clockwise;
	public bool targetPlayer;
	public bool goBackToPawn;
	public float circumferenceChangeSpeed;

	private Vector3 _target;
	private Vector3 _center;
	private float _radius;
	private float _circularTotalDistance;
	private float _circularSpeed;

	/// <summary>
	/// Equals +1 when clockwise and -1 otherwise, and it signs both angle rotation and angle
	/// comparisons.
	/// </summary>
	private float _sign;
	private float _distanceCounter;
	private bool _hasAlrealdyPassPlayer;

	private AIPawn bossPawn;
	private PlayerPawn playerPawn;

	private bool _hasDoneOneRound;

	public float currentAngle { get; private set; }
	public float oldAngle { get; private set; }
	public float playerAngle
	{
		get
		{
			// The angle is wrapped to the travel direction. For example, with _sign +1 a raw angle
			// of -30 becomes 330, so the comparison in hasPassedPlayer treats the player as still
			// ahead.
			float angle = Helper.GetOrientedAngleDegrees(projectileOwner.originalPosition - _center, playerPawn.transform.position - _center);
			if (Helper.SameSign(angle, _sign) || angle == 0f) return angle;
			return angle < 0 ? angle + 360 : angle - 360;
		}
	}
	public float angleLeft
	{
		get
		{
			return 360f - Mathf.Abs(currentAngle);
		}
	}

	public bool hasPassedPlayer
	{
		get
		{
			// Once _hasAlrealdyPassPlayer is latched, this stays true even if the angle test would
			// fail later.
			return _hasAlrealdyPassPlayer || (_sign > 0f ? currentAngle > playerAngle : currentAngle < playerAngle);
		}
	}

	public bool hasPassedHalfWay
	{
		get { return Mathf.Abs(currentAngle) >= 180f; }
	}

	/// <summary>
	/// This is the remaining arc length divided by speed, shortened by 10%. For example, 180° left
	/// at radius 5 and speed 10 gives 3.1416 × 5 / 10 = 1.571 s, times 0.9 is about 1.41 s.
	/// </summary>
	public float timeLeft { get { return angleLeft * Mathf.Deg2Rad * _radius / projectileOwner.currentSpeed * 0.9f; } }

	public bool hasDoneOneRound
	{
		get
		{
			if (_hasDoneOneRound) return true;
			// It latches only on the step where |currentAngle| crosses 345, so it depends on
			// FixedUpdate setting oldAngle before currentAngle.
			_hasDoneOneRound = Mathf.Abs(currentAngle) >= roundAngle && Mathf.Abs(oldAngle) < roundAngle;
			return _hasDoneOneRound;
		}
	}

	public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
	{
		base.Init(info, shootable, speType);

		BoomerangPropertyInfo bpInfo = info as BoomerangPropertyInfo;
		clockwise = bpInfo.clockwise;
		targetPlayer = bpInfo.targetPlayer;
		goBackToPawn = bpInfo.goBackToPawn;

		circumferenceChangeSpeed = bpInfo.circumferenceChangeSpeed;

		CalculateCirclePath();

		if (goBackToPawn)
		{
			bossPawn = PawnManager.Instance.GetBossPawn(GameState.Arena);
		}
		if (targetPlayer)
		{
			playerPawn = PawnManager.Instance.GetPlayerPawn(GameState.Arena);
		}

		currentAngle = 0;
		_distanceCounter = 0;
		_hasAlrealdyPassPlayer = false;
		_hasDoneOneRound = false;

		// Only non-destructible projectiles raise the start event, and Desactivate raises the
		// matching end event under the same test.
		if (projectileOwner != null && !projectileOwner.isDestructible)
			GameEventManager.BoomerangProjectileStart(this);

		// The circle itself now decides the flight time, through SetNewLifeTime calls.
		projectileOwner.enableValidityCheck = false;
		projectileOwner.applyLifeTimeRules = false;
	}

	private void FixedUpdate()
	{
		oldAngle = currentAngle;
		currentAngle = GetCurrentAngle();

		float s = projectileOwner.currentSpeed;
		// The next point lies one fixed step of arc further along the circle. The velocity points
		// at it, but the speed applied is the owner's current speed.
		Vector3 dir = GetNextPosition(_circularSpeed * Time.fixedDeltaTime);
		dir = (dir - projectileOwner.transform.position).normalized;
		// When returning to a pawn, the turn-back point is passing the player in player mode, or
		// half a circle otherwise. Before that point, player mode keeps pulling the radius toward
		// the player.
		if (goBackToPawn && ((targetPlayer && hasPassedPlayer) || (!targetPlayer && hasPassedHalfWay)))
		{
			_hasAlrealdyPassPlayer = true;
			GoBackToPawn();
		}
		else if (targetPlayer && !hasPassedPlayer)
		{
			RecalculateRadius(playerPawn.transform.position, circumferenceChangeSpeed);
		}
		projectileOwner.SetVelocity(dir, s);

		_distanceCounter += _circularSpeed * Time.fixedDeltaTime;
	}

	private void CalculateCirclePath()
	{
		_circularSpeed = projectileOwner.initialSpeed;
		if (!targetPlayer)
		{
			CalculateNormalPath();
		}
		else
		{
			CalculateMagnetizedPath();
		}

		_sign = clockwise ? 1 : -1;
	}

	private void CalculateNormalPath()
	{
		// The circumference equals the distance flown during the lifetime. For example, speed 10
		// and lifetime 3.14 s give 31.4, so the radius is 5, and the centre is 5 units ahead along
		// forward.
		_circularTotalDistance = projectileOwner.initialSpeed * projectileOwner.maxLifeTime;
		_radius = _circularTotalDistance / (2 * Mathf.PI);
		_center = projectileOwner.transform.position + projectileOwner.transform.forward * _radius;
		_target = projectileOwner.transform.position + projectileOwner.transform.forward * _radius * 2;
	}

	private void CalculateMagnetizedPath()
	{
		// The player's position is flattened to the projectile's height. The launch point and
		// player then form a diameter, and the lifetime becomes one full circle at the current
		// speed.
		_target = PawnManager.Instance.GetPlayerPawn(GameState.Arena).transform.position;
		_target.y = projectileOwner.transform.position.y;
		_center = (projectileOwner.transform.position + _target) * 0.5f;
		_radius = (projectileOwner.transform.position - _center).magnitude;
		_circularTotalDistance = 2 * Mathf.PI * _radius;

		float lifeTime = _circularTotalDistance / _circularSpeed;
		projectileOwner.SetNewLifeTime(lifeTime);
	}

	private void RecalculateRadius(Vector3 targetPosition, float circumChangeSpeed)
	{
		float playerDist = (targetPosition - _center).magnitude;
		RecalculateRadius(playerDist, circumChangeSpeed);
	}

	private void RecalculateRadius(float targetRadius, float circumChangeSpeed)
	{
		// The radius moves at most circumChangeSpeed × fixedDeltaTime per step and never
		// overshoots the target radius.
		_radius = Mathf.MoveTowards(_radius, targetRadius, circumChangeSpeed * Time.fixedDeltaTime);
		if (!hasDoneOneRound)
		{
			projectileOwner.SetNewLifeTime(timeLeft);
		}
	}

	private void GoBackToPawn()
	{
		if (hasDoneOneRound)
		{
			projectileOwner.Destroy();
		}
		float dist = (bossPawn.transform.position - _center).magnitude;
		// The speed is chosen so the radius reaches the boss's distance from the centre just as
		// timeLeft runs out.
		float circumChangeSpeed = Mathf.Abs(_radius - dist) / timeLeft;
		RecalculateRadius(dist, circumChangeSpeed);
	}

	private Vector3 GetNextPosition(float distance)
	{
		Vector3 dirToEnd = Helper.GetFlatVectorBetweenPoints(_center, projectileOwner.transform.position);

        // get rot
        float arcLenghtRatio = distance / _radius;
        // The arc length divided by the radius gives radians. For example, a distance of 0.2 at
        // radius 5 gives 0.04 rad, about 2.29°, turned about the world up axis.
        float angle = Mathf.Rad2Deg * arcLenghtRatio;
        angle *= _sign;

        Vector3 next = Quaternion.AngleAxis(angle, Vector3.up) * (dirToEnd.normalized * _radius);
		// Keeping the centre at the projectile's height keeps the path in a horizontal plane.
		_center.y = projectileOwner.transform.position.y;
		next += _center;
		return next;
	}

	public float GetCurrentAngle()
	{
		// Before the first step completes, the angle is 0. This keeps the launch point from being
		// read as a wrapped ±360.
		if (_distanceCounter == 0) return 0;
		float angle = Helper.GetOrientedAngleDegrees(projectileOwner.originalPosition - _center, projectileOwner.transform.position - _center);
		if (Helper.SameSign(angle, _sign) || angle == 0f) return angle;
		return angle < 0 ? angle + 360 : angle - 360;
	}

	public override void Desactivate()
	{
		if (projectileOwner != null && !projectileOwner.isDestructible)
			GameEventManager.BoomerangProjectileEnd(this);
		base.Desactivate();
	}
}
