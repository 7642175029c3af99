/*
 * Collider filter for the player's charged sword attack. It starts inactive. The attack-start
 * event activates it when close combat mode is off and the charge ratio matches this instance's
 * kind, and starts the matching VFX. The attack-end event deactivates it and ends that VFX.
 * ShouldAddCollider accepts only projectile-layer colliders of another pawn's destructible
 * projectiles that collide with projectiles, excluding their hit collider.
 */
using UnityEngine;

public class SwordChargeCollisionsHandler : CollisionsHandler, ICollisionable
{
    public bool forChargeFull = true;
    LayerMask ignoreLayerMask = 0;
    private Pawn pawnOwner
    {
        get;
        set;
    }
    protected override void Awake()
    {

        base.Awake();
        isActive = false;
        pawnOwner = GetComponentInParent<Pawn>();
        // Built from the owner pawn and exposed through GetIgnoreLayerMask for ICollisionable.
        ignoreLayerMask = Helper.GetPawnLayerMask(pawnOwner);
        GameEventManager.OnPlayerSwordChargedAttackStart += OnPlayerSwordChargedAttackStart;
        GameEventManager.OnPlayerSwordChargedAttackEnd += OnPlayerSwordChargedAttackEnd;
    }
    void OnDestroy() {
        GameEventManager.OnPlayerSwordChargedAttackStart -= OnPlayerSwordChargedAttackStart;
        GameEventManager.OnPlayerSwordChargedAttackEnd -= OnPlayerSwordChargedAttackEnd;
    }
    void OnPlayerSwordChargedAttackStart(float chargeRatio)
    {
        if(!UnitySingleton<GameManager>.Instance.closeCombatModeOn)
        {
                // && binds tighter than ||, so the full-charge instance fires only at exactly 1
                // and the other at any ratio below 1. A ratio of 0.6 activates only the instance
                // with forChargeFull false.
                if (forChargeFull && chargeRatio == 1 || !forChargeFull && chargeRatio < 1)
                {
                    isActive = true;
                    if (forChargeFull)
                    {
                        GameEventManager.StartVFX(VFXTrigger.VFXTriggerEvent.PlayerSwordAttackChargeFull, pawnOwner.gameObject);
                    }
                    else {
                        GameEventManager.StartVFX(VFXTrigger.VFXTriggerEvent.PlayerSwordAttackChargeNotFull, pawnOwner.gameObject);
                    }
                }
        }
    }
    void OnPlayerSwordChargedAttackEnd()
    {
        // Only an active instance ends its VFX, so an instance that never started a VFX does not
        // end it.
        if (isActive)
        {
            isActive = false;
            if (forChargeFull)
            {
                GameEventManager.EndVFX(VFXTrigger.VFXTriggerEvent.PlayerSwordAttackChargeFull, pawnOwner.gameObject);
            }
            else {
                GameEventManager.EndVFX(VFXTrigger.VFXTriggerEvent.PlayerSwordAttackChargeNotFull, pawnOwner.gameObject);
            }
        }
    }

    public LayerMask GetIgnoreLayerMask()
    {
        return ignoreLayerMask;
    }

    public override bool ShouldAddCollider(Collider other)
    {
        bool retVal = false;

        // Layer indices are looked up on every call, and the Projectile is found on the collider
        // or a parent.
        if (other.gameObject.layer == LayerMask.NameToLayer(NORRELIAStrings.layerProjectile) || other.gameObject.layer == LayerMask.NameToLayer(NORRELIAStrings.layerProjectileMC))
        {
            Projectile otherProjectile = other.GetComponentInParent<Projectile>();
            if (otherProjectile)
            {
                // A collider named as the projectile's hit collider is refused even when
                // everything else matches.
                if (other.name.Equals(NORRELIAStrings.projectileHitCollider))
                {
                    retVal = false;
                }
                else if (otherProjectile.owner == pawnOwner)
                {
                    retVal = false;
                }
                else if (!otherProjectile.isDestructible || !otherProjectile.collideWithProjectiles)
                {
                    retVal = false;
                }
                else
                {
                    retVal = true;
                }
            }
        } 

        // The base check is never called, so every collider on a non-projectile layer is rejected.
        return retVal;
    }
}
