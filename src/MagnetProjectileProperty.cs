/*
 * Drags a projectile along with a pawn's movement. Each FixedUpdate adds the target's displacement
 * since the last step to the rigidbody position, horizontally only when the projectile is
 * flattened. The target is the player pawn when magnetMC is set and the boss pawn otherwise. A
 * non-positive duration or a missing pawn deactivates the property during Init.
 */
using UnityEngine;

public class MagnetProjectileProperty : ProjectileProperty
{
	public float duration;
	public bool magnetMC;

	private float _timer;
	private Transform _target;
	private Vector3 _lastPosition;

	public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
	{
		base.Init(info, shootable, speType);
		duration = (info as MagnetPropertyInfo).duration;
		magnetMC = (info as MagnetPropertyInfo).magnetMC;

		if (duration > 0f)
		{
			Pawn pawn = magnetMC ? (Pawn)PawnManager.Instance.GetPlayerPawn(GameState.Arena) : PawnManager.Instance.GetBossPawn(GameState.Arena);
			if (pawn == null)
			{
				Debug.LogWarning((magnetMC ? "MC" : "Boss") + " pawn not found, Disabling Magnet property on " + projectileOwner.name);
				Desactivate();
				return;
			}
			_target = pawn.transform;
			_lastPosition = _target.position;
			// The timer counts down once per physics step, and the property deactivates when it
			// reaches zero or below.
			_timer = duration;
		}
		else
		{
			Debug.LogWarning("Magnet property active on \"" + projectileOwner.name + "\" with a magnet time of 0 seconde. Magnet property disable");
			Desactivate();
			return;
		}
	}

	private void FixedUpdate()
	{
		Vector3 moving = _target.position - _lastPosition;
		if (projectileOwner.flattened)
		{
			projectileOwner.mRigidbody.position += new Vector3(moving.x, 0, moving.z);
		}
		else
		{
			projectileOwner.mRigidbody.position += moving;
		}

		_lastPosition = _target.position;

		// A duration of positive infinity is never decremented, so the drag lasts as long as the
		// property.
		if (_timer != float.PositiveInfinity)
		{
			_timer -= Time.fixedDeltaTime;
			if (_timer <= 0) Desactivate();
		}
	}
}
