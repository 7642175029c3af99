/*
 * Keeps a fast projectile from skipping past targets within one physics step. Each FixedUpdate
 * raycasts ahead over the distance the projectile will cover in that step. If the collision
 * handler accepts the hit, the rigidbody snaps to the hit point. The exception is a non-player
 * projectile reaching a dodging player, which is left alone. For trigger hits, the hit is stored
 * and LateUpdate sends OnTriggerEnter both ways. If references are missing, the property logs a
 * warning and deactivates itself.
 */
using UnityEngine;

public class HighVelocityProjectileProperty : ProjectileProperty
{
	private SphereCollider sphereCollider;
	private LayerMask mask;
	private PlayerPawn _player;
	private ProjectileCollisionsHandler collisionsHandler;

	private RaycastHit _hit;
	private bool _needToSendMessage;

	public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
	{
		base.Init(info, shootable, speType);

		// The hit collider comes from the VFX object when there is one. Otherwise a
		// ProjectileCollisionsHandler is searched for on the projectile, and its SphereCollider is
		// used.
		if (projectileOwner.vfxProjectile != null)
		{
			sphereCollider = projectileOwner.vfxProjectile.hitCollider;
			collisionsHandler = projectileOwner.vfxProjectile.hitCollider.GetComponent<ProjectileCollisionsHandler>();
		}
		else
		{
			collisionsHandler = Helper.FindComponent(projectileOwner, typeof(ProjectileCollisionsHandler), true) as ProjectileCollisionsHandler;
			sphereCollider = collisionsHandler.GetComponent<SphereCollider>();
		}

		// Projectiles owned by the player character and by NPCs cast against different layer
		// masks.
		if (projectileOwner.ownedByMC)
		{
			mask = Tweakables.instance.projectileSettings.highVelocityCastLayerMaskMC;
		}
		else
		{
			mask = Tweakables.instance.projectileSettings.highVelocityCastLayerMaskNPC;
		}
		
		_player = PawnManager.Instance.GetPlayerPawn(GameState.Arena);
	}

	/// <summary>
	/// Overload for code-driven setup, with no property info.
	/// </summary>
	public void Init(Shootable shootable)
	{
		Init(null, shootable, SPEType.HighVelocityProjectileProperty);
	}

	private void FixedUpdate()
	{
		if (projectileOwner != null && sphereCollider != null && collisionsHandler != null)
		{
			// The world-space radius uses only the x scale.
			float colSize = sphereCollider.transform.lossyScale.x * sphereCollider.radius;
			Vector3 pos = projectileOwner.transform.position;
			Vector3 dir = projectileOwner.transform.forward;

			RaycastHit hit;
			// The ray starts one radius ahead and spans the step distance minus the diameter. For
			// example, speed 50 with fixedDeltaTime 0.02 covers 1.0. With radius 0.1 the ray
			// starts 0.1 ahead and is 0.8 long.
			if (Physics.Raycast(pos + dir * colSize, dir, out hit, projectileOwner.currentSpeed * Time.fixedDeltaTime - colSize * 2, mask, QueryTriggerInteraction.Collide))
			{
				if (hit.collider != null)
				{
					if (collisionsHandler.ShouldAddCollider(hit.collider))
					{
						// Check dodging
						if (!projectileOwner.ownedByMC && hit.transform.parent == _player.transform && _player.pawnStateController.currentState.IsDodging())
						{
							return;
						}

						projectileOwner.mRigidbody.MovePosition(hit.point);
						
						// Trigger contacts are stored in _hit and _needToSendMessage instead of
						// being delivered here, and LateUpdate sends them.
						if (hit.collider.isTrigger || sphereCollider.isTrigger)
						{
							_needToSendMessage = true;
							_hit = hit;
						}
					}
				}
			}
		}
		else
		{
            Debug.LogWarning("Can't use \"High Velocity\" projectile property : missing references.\n" +
                "- projectile owner is null ? " + (projectileOwner == null) + "\n" +
                "- sphere collider is null  ? " + (sphereCollider == null) + "\n" +
                "- collision handler is null? " + (collisionsHandler == null));
			Desactivate();
		}
	}

	// HACK. Because of the setting of the "Ignore character controller" things is
	// better to send the OnTriggerEnter by hand instead of moving the projectile instantly.
	private void LateUpdate()
	{
		if (_needToSendMessage)
		{
			_hit.collider.SendMessageUpwards("OnTriggerEnter", sphereCollider, SendMessageOptions.DontRequireReceiver);
			sphereCollider.SendMessageUpwards("OnTriggerEnter", _hit.collider, SendMessageOptions.DontRequireReceiver);
			_needToSendMessage = false;
		}
	}

	public override void PoolableReset()
	{
		base.PoolableReset();
		// The pending flag is cleared so that a pooled instance reused later does not deliver an
		// old hit.
		_needToSendMessage = false;
	}
}
