/*
 * Attaches a delayed shockwave to a projectile so that the shockwave finishes charging as the
 * projectile's life runs out. After the trigger, a coroutine waits, then takes a shockwave from
 * the pool, configures it and starts it. While it charges, each update keeps it centred on the
 * projectile. On explosion it is snapped to the boss's height and released. If the projectile is
 * deactivated before its end of life, the pending wait and any live shockwave are cancelled.
 */
using UnityEngine;
using System.Collections;

public class ShockwaveClusterProjectileProperty : ProjectileProperty
{
    public ShockwaveClusterPropertyInfo info;

    private bool _endOfProjectileLife;
    private AIPawn _boss;

    public Shockwave shockwave { get; private set; }

    public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
    {
        base.Init(info, shootable, speType);
        ShockwaveClusterPropertyInfo csp = info as ShockwaveClusterPropertyInfo;
        this.info = csp;

        // Fading and lifetime rules are switched off on the projectile, leaving its end to the
        // shockwave timing.
        this.projectileOwner.PlayfadeAtEOL = false;
        this.projectileOwner.applyLifeTimeRules = false;

        _boss = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
    }

    public override void OnProjectileTrigger()
    {
        base.OnProjectileTrigger();
        //wait x seconds and set warning
        float waitTime = projectileOwner.remainingLifeTime - info.chargeDuration;
        if(waitTime > 0)
        {
            StartCoroutine(WaitAndEnableShockwave(waitTime));
        }
        else
        {
            EnableShockwave();
        }
    }

    private IEnumerator WaitAndEnableShockwave(float waitTime)
    {
        yield return Yielders.WaitForSeconds(waitTime);
        EnableShockwave();
    } 

    private void EnableShockwave()
    {
        shockwave = UnitySingleton<PoolManager>.Instance.GetNewGameObject<Shockwave>(info.prefab);
        shockwave.Init(info.radiusSpeed, info.maxWidth, info.maxRadius, info.chargeRadius, info.chargeDuration, info.color, info.height,
            Vector3.zero, info.warningType, info.showDefaultWarning, info.showPlainWarning, info.showRingWarning, 
            projectileOwner.owner);
        // Hit properties are always set, either to the custom ones or back to the defaults,
        // because a pooled shockwave may still carry another user's settings.
        if(info.useCustomHitProperties)
        {
            shockwave.SetHitProperties(info.customProperties);
        }
        else
        {
            shockwave.ResetHitProperties();
        }
        // Without an owner the explosion callback is not hooked, so the shockwave reference is not
        // cleared at explosion.
        if (projectileOwner.owner != null)
        {
            shockwave.OnShockwaveExplosion += OnShockwaveExplosion;
        }
        shockwave.Trigger();
    }

    private void OnShockwaveExplosion()
    {
        // At explosion the shockwave is snapped to the boss's height when there is a boss, then unhooked
        // and released so this projectile stops moving it.
        Vector3 position = shockwave.transform.position;
        position.y = _boss != null ? _boss.transform.position.y : position.y;
        shockwave.transform.position = position;
        shockwave.OnShockwaveExplosion -= OnShockwaveExplosion;
        shockwave = null;
    }

    public override void PropertyUpdate()
    {
        base.PropertyUpdate();

        //center warning holder on projectile
        if(shockwave != null && shockwave.charging)
        {
            shockwave.transform.position = projectileOwner.transform.position;
        }
    }

    public override void OnShootableEndOfLife()
    {
        _endOfProjectileLife = true;
        base.OnShootableEndOfLife();
    }

    public override void Desactivate()
    {
        // Normal end of life leaves the running shockwave to finish on its own. Only an early
        // deactivation cancels the wait and takes the shockwave down.
        if(_endOfProjectileLife == false)
        {
            StopAllCoroutines();

            if (shockwave != null)
            {
                shockwave.Desactivate();
                shockwave = null;
            }
        }
            
        // Cleared here so the next use from the pool starts without the flag.
        _endOfProjectileLife = false;

        base.Desactivate();
    }
}
