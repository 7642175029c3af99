/*
 * Heals instead of hitting while the projectile is a heal pickup. A hit object with a Pawn whose
 * HP is above zero gets healPickupHpRegen, an event is raised and the projectile is deactivated. A
 * Pawn at zero HP gets nothing, and when there is no Pawn or the projectile is not a pickup, the
 * base resolution runs.
 */
using UnityEngine;

public class HealProjectileHitResolver : HitResolver
{
	public float healPickupHpRegen;
	private Projectile _projectile;

	public override void Awake()
	{
		base.Awake();
		
		_projectile = Helper.FindComponent(this, typeof(Projectile)) as Projectile;
	}

	public override void ProcessGameObject(GameObject other)
	{	
		if (_projectile.isCurrentlyHealPickup)
		{
			hitResolution.targetPawnOwner = Helper.FindComponent(other.transform, typeof(Pawn)) as Pawn;
	        if (hitResolution.targetPawnOwner)
	        {
				Damageable damageable = hitResolution.targetPawnOwner.damageable;

				if (damageable.hp > 0)
				{
					GameEventManager.HealProjectilePickedup(Helper.GetGameplayObjectOwner(other), hitResolution.hitProperties);
			 		
					damageable.GiveHP(healPickupHpRegen);
					_projectile.Desactivate();
				}
	        }
	        else
	        {
	            base.ProcessGameObject(other);
	        }
		}
		else
		{
	        base.ProcessGameObject(other);
		}
	}
}
