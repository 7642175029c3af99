/*
 * On trigger, turns the projectile's heading by a random whole-degree yaw between startAngle and
 * endAngle inclusive, keeping its current speed.
 */
using UnityEngine;

public class RandomStartDirectionProjectileProperty : ProjectileProperty 
{
    public int startAngle;
    public int endAngle;

    public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
    {
        // The angles are read before base.Init runs.
        RandomStartDirectionInfo rdi = info as RandomStartDirectionInfo;
        this.startAngle = rdi.startAngle;
        this.endAngle = rdi.endAngle;

        base.Init(info, shootable, speType);
    }

    public override void OnProjectileTrigger()
    {
        base.OnProjectileTrigger();
        this.projectileOwner.SetVelocity(Quaternion.AngleAxis(Random.Range(startAngle, endAngle + 1), Vector3.up) * this.projectileOwner.transform.forward, projectileOwner.currentSpeed);
    }
}
