/*
 * Base for projectile properties. Init stores the shootable as a Projectile, null for any other
 * type. The virtual hooks let subclasses react to projectile events, and by default they do
 * nothing.
 */
using UnityEngine;

public abstract class ProjectileProperty : ShootableProperty
{
    public Projectile projectileOwner;
	public virtual void OnProjectileHit(GameObject other) { }
	public virtual void OnProjectileKilled() { }
	public virtual void OnProjectileTrigger() { }
	public virtual void OnProjectileRepel() { }
	public virtual void OnFlatProjectileHeightReached() { }
    public virtual void OnProjectecileNoLongerValid() { }


    public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
	{
        base.Init(info, shootable, speType);
        projectileOwner = shootable as Projectile;
    }
}
