/*
 * While the pawn is in this special pattern, projectiles are made to home by giving each one a new
 * AimProjectileProperty. This covers the projectiles in activeMCProjectiles when the state is
 * entered, and player-owned projectiles activated later through OnProjectileActivated. Entry also
 * starts a 1.5 sword charge on the pawn. That charge ends either when the pawn's own projectile
 * activates or when the state is left, and stopChargeOnExit records which one is still due. On
 * exit the handler is unsubscribed and the last-added aim property is removed from each active
 * projectile.
 */
using UnityEngine;

public class BulletFeedNemesisPawnState : SpecialPatternPawnState
{
    /// <summary>
    /// True while the charge started in OnEnter still needs SwordChargeEnd on exit; cleared when
    /// the pawn's own projectile ends the charge early, so the end event is not sent a second time.
    /// </summary>
    private bool stopChargeOnExit;

    public BulletFeedNemesisPawnState(int stateHash_, Pawn pawn_, AIMoveClipInfos clipInfos = null) : base(stateHash_, pawn_, clipInfos) { }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);

        // Mark existing projectiles with an Aim Projectile Property script
        foreach (Projectile projectile in UnitySingleton<ActiveProjectilesManager>.Instance.activeMCProjectiles)
        {
            SetTargetingProjectile(projectile, true);
        }
        // Prepare to handle newly activated projectiles
        GameEventManager.OnProjectileActivated += HandleOnProjectileActivated;
        GameEventManager.SwordChargeStart(pawn.gameObject, 1.5f);
        stopChargeOnExit = true;
    }

    public override void OnExit(PawnState nextState)
    {
        // Unsubscribing stops this state from tagging newly activated projectiles once it is left;
        // without it the handler would keep adding aim properties during later states.
        GameEventManager.OnProjectileActivated -= HandleOnProjectileActivated;
        foreach (Projectile projectile in UnitySingleton<ActiveProjectilesManager>.Instance.activeMCProjectiles)
        {
            SetTargetingProjectile(projectile, false);
        }

        if (stopChargeOnExit)
        {
            GameEventManager.SwordChargeEnd(pawn.gameObject);
        }
        base.OnExit(nextState);
    }

    private void HandleOnProjectileActivated(Projectile p, bool boolValue)
    {
        // Only activations (boolValue true) are handled, and owner.isPawn is checked before
        // owner.pawn is read; player-owned projectiles are given an aim property.
        if(boolValue && p.owner.isPawn && p.owner.pawn.IsPlayer())
        {
            SetTargetingProjectile(p, true);
        }
        // if Nemesis's own projectile stop charging
        else if (boolValue && p.owner == pawn)
        {
            GameEventManager.SwordChargeEnd(pawn.gameObject);
            stopChargeOnExit = false;
        }
    }

    public override EDamage ProcessDamageResolution(ref HitResolution hitResolution)
    {
        // Every hit type other than Sword is reported as a parry and returns EDamage.None without
        // going through the base resolution; sword hits resolve normally.
        if (hitResolution.hitProperties.type != HitProperties.EHitType.Sword)
        {
            GameEventManager.ParrySuccess(pawn.gameObject, hitResolution);
            return EDamage.None;
        }
        return base.ProcessDamageResolution(ref hitResolution);
    }

    private void SetTargetingProjectile(Projectile p, bool target)
    {
        if (target)
        {
            AimProjectileProperty prop = new AimProjectileProperty();
            // A fresh info object with rotation speed 250 is created on each call, so each tagged
            // projectile gets its own instance.
            AimProjectilePropertyInfo info = ScriptableObject.CreateInstance<AimProjectilePropertyInfo>();
            info.rotationSpeed = 250f;
            prop.Init(info, p, SPEType.AimProjectileProperty);
            p.properties.Add(prop);
        }
        else
        {
            AimProjectileProperty aimpp = null;
            // Scans from the end and stops at the first match, so only the most recently added
            // AimProjectileProperty is removed; a projectile without one is left untouched.
            for (int i = p.properties.Count - 1; i >= 0 && aimpp == null; i--)
            {
                aimpp = p.properties[i] as AimProjectileProperty;
            }
            if (aimpp != null)
            {
                p.properties.Remove(aimpp);
                aimpp.Desactivate();
            }
        }
    }
}
