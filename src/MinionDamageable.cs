using UnityEngine;

/// <summary>
/// Extends behavior: minion only takes damage from a player melee hit or a player projectile.
/// A projectile that hits is consumed.
/// </summary>
public class MinionDamageable : DontDestroyOnKillDamageable
{ 
	public override EDamage ApplyDamage(ref HitResolution hitResolution)
    {
        // Check if it's from a player melee hit
        if (hitResolution.instigatorPawnOwner != null 
            && hitResolution.hitProperties.type == HitProperties.EHitType.Sword
            && hitResolution.instigatorPawnOwner.IsPlayer())
        {
            return base.ApplyDamage(ref hitResolution);
        }

        // Check if it's from a player projectile
        Projectile projectile = hitResolution.instigatorGOO as Projectile;
        // Any hit from a player projectile uses it up by dealing all of its remaining hp.
        if (projectile != null && projectile.owner.isPawn && projectile.owner.pawn.IsPlayer())
        {
            ProjectileDamageable projectileDam = projectile.GetComponent<ProjectileDamageable>();
            projectileDam.ApplyDamageDirect(projectileDam.hp, hitResolution);
            return base.ApplyDamage(ref hitResolution);
        }

        // Anything else, including enemy fire, does no damage.
        return EDamage.None;
    }
}
