/*
 * Collision filter for a projectile. ShouldAddCollider rejects the other collider for any of a
 * series of reasons and only then defers to the base CollisionsHandler check. Awake finds the
 * Projectile component and caches the arena player pawn. It resolves layer indices once into
 * statics shared by every instance.
 */
using UnityEngine;

public class ProjectileCollisionsHandler : CollisionsHandler {

    private Projectile _projectile;
    private Projectile _otherProjectile;
    private GameObject _otherRoot;
    private PlayerPawn _player;

    private static int _layerPlayer = -1;
    private static int _layerNPC = -1;
    private static int _layerDefault = -1;
    private static int _layerBreakableGPE = -1;
    private static int _layerDodgeable = -1;

    protected override void Awake()
    {
        base.Awake();
        _projectile = Helper.FindComponent(this.transform, typeof(Projectile), false) as Projectile;

        _player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
        if( _player == null )
            Debug.LogWarning(_projectile + " : NullReference for \"player\" in ProjectileCollisionHandler");

        // -1 marks the layers as unresolved. The first instance's Awake looks them up, and later
        // instances reuse them.
        if( _layerPlayer == -1 )
        {
            _layerPlayer = LayerMask.NameToLayer(NORRELIAStrings.layerPlayer);
            _layerNPC = LayerMask.NameToLayer(NORRELIAStrings.layerNPC);
            _layerDefault = LayerMask.NameToLayer(NORRELIAStrings.layerDefault);
            _layerBreakableGPE = LayerMask.NameToLayer(NORRELIAStrings.layerBreakableGPE);
            _layerDodgeable = LayerMask.NameToLayer(NORRELIAStrings.layerDodgeable);
        }
    }

    public override bool ShouldAddCollider(Collider other) {
        if( !other.gameObject.activeInHierarchy ) return false;
        if( _projectile.isSleeping ) return false;
        // A destructible projectile with no HP left stops colliding, unless it is currently a heal
        // pickup.
        if( _projectile.isDestructible && _projectile.damageable.hp <= 0 && !_projectile.isCurrentlyHealPickup) return false;

        // The gameplay owner's root is used for the environment layer checks, while the pawn
        // checks use the collider's own layer.
        _otherRoot = Helper.GetGameplayObjectOwner(other.gameObject);
        if( _otherRoot == null) _otherRoot = other.gameObject;

        if( !_projectile.ShouldColliderWithPawn() )
        {
            if( other.gameObject.layer == _layerPlayer || other.gameObject.layer == _layerNPC )
                return false;
        }

        // While the player is in a sword charge attack, player-layer colliders are ignored.
        if( _player != null && _player.pawnStateController.currentState.IsSwordChargeAttack() && other.gameObject.layer == _layerPlayer )
            return false;

        if( !_projectile.collideWithEnvironment )
        {
            if( _otherRoot.layer == _layerDefault || _otherRoot.layer == _layerBreakableGPE || _otherRoot.layer == _layerDodgeable )
                return false;
        }

        // For projectile against projectile, both must collide with projectiles and have different
        // owners.
        if( other.gameObject.layer == CollisionsHandler._layerProjectile || other.gameObject.layer == CollisionsHandler._layerProjectileMC )
        {
            _otherProjectile = Helper.FindComponent(other.gameObject, typeof(Projectile), false) as Projectile;

            if( _otherProjectile == null ) return false; 
            if( !_projectile.collideWithProjectiles || !_otherProjectile.collideWithProjectiles ) return false;
            if( _otherProjectile.owner == _projectile.owner ) return false;
            // Together these reject every case where the other projectile is indestructible, so a
            // pair passes only when the other is destructible. Destructible against destructible
            // passes, and so does indestructible against destructible.
            if( (_projectile.isDestructible && !_otherProjectile.isDestructible) ||
                (!_projectile.isDestructible && !_otherProjectile.isDestructible) ) return false;
        }

        return base.ShouldAddCollider(other);
    }
}
