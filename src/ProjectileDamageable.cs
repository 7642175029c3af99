using UnityEngine;

public class ProjectileDamageable : Damageable
{
	protected override bool ShouldDestroyOnKill()
	{
		return false;
	}

	protected override bool CanRegen()
	{
		return false;
	}

	public override bool CanBeMCTarget()
	{
		return false;
	}

	public override EDamage ApplyDamage(ref HitResolution hitResolution)
	{
		EDamage damage = EDamage.None;
		// A hit from another projectile is a clash: each loses HP equal to the other's HP from
		// before the clash.
		ProjectileDamageable projectileDamageable = hitResolution.instigatorGOO ? hitResolution.instigatorGOO.damageable as ProjectileDamageable : null;
		if (projectileDamageable)
		{
			// Clash
			damage = Helper.GetDamageEnum(projectileDamageable.hp);

			// Reduce our own hp
			float tempHp = hp;
			ApplyDamageDirect (projectileDamageable.hp, hitResolution);
			// Reduce the damage that the other projectile can deal.
			projectileDamageable.ApplyDamageDirect (tempHp, hitResolution);
		}
		else if (hitResolution.hitProperties.charged)
		{
			// Destroy this projectile with the max damage
			damage = EDamage.Max;
			ApplyDamageDirect(damage, Helper.GetFloatDamageModifier(hitResolution), hitResolution);
		}
		else
		{
			damage = base.ApplyDamage(ref hitResolution);
		}
		return damage;
	}
}
