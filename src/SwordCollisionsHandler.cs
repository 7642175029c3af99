/*
 * Melee hit collider for a pawn's weapon or body part. Gameplay events about the owning pawn
 * switch it on and off. Awake starts it inactive with touching-collider processing off and caches
 * the parent pawn and its ignore mask. OnEnable subscribes to boss activation for enemies, or to
 * sword activation otherwise, plus the inactive, did-hit and global hit events. OnDisable removes
 * it from the collisions manager, unsubscribes and deactivates it. Static helpers list which
 * collider types each named pawn has per stance and build the default activation mask.
 */
using UnityEngine;

public class SwordCollisionsHandler : CollisionsHandler, ICollisionable {

    /// <summary>
    /// Ordinals serve as bit positions in activation masks: Default is 0, MainWeapon 2, Shield 8
    /// and RightWing 10. Reordering or inserting values changes every mask.
    /// </summary>
    public enum ESwordColliderHandlerType
    {
        Default,
        GenericFrontHitBox,
        MainWeapon,
        Head,
        LeftHand,
        RightHand,
        LeftFoot,
        RightFoot,
        Shield,
        LeftWing,
        RightWing,
    }

    public SwordCollisionsHandler.ESwordColliderHandlerType colliderType;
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
        processTouchingColliders = false;
        pawnOwner = GetComponentInParent<Pawn>();
        ignoreLayerMask = Helper.GetPawnLayerMask(pawnOwner);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Which event is subscribed depends on IsEnemy at enable time. OnDisable repeats the test,
        // so the owner must answer the same way for the unsubscribe to match.
        if ( pawnOwner.IsEnemy() )
        {
            GameEventManager.OnBossCollisionHandlerActive += OnBossCollisionHandlerActive;
        }
        else
        {
            GameEventManager.OnSwordHitActive += OnSwordHitActive;
        }
        GameEventManager.OnSwordHitInactive += OnSwordHitInactive;
        GameEventManager.OnSwordHitDidHit += OnSwordHitDidHit;
        GameEventManager.OnHit += OnHit;
    }
    protected override void OnDisable()
    {
        // The collisions manager is only touched when its singleton is available.
        if( UnitySingleton<CollisionsHandlerManager>.IsAvailable() )
        {
            UnitySingleton<CollisionsHandlerManager>.Instance.RemoveElement(this);
        }
        if (pawnOwner.IsEnemy())
        {
            GameEventManager.OnBossCollisionHandlerActive -= OnBossCollisionHandlerActive;
        }
        else
        {
            GameEventManager.OnSwordHitActive -= OnSwordHitActive;
        }
        GameEventManager.OnSwordHitInactive -= OnSwordHitInactive;
        GameEventManager.OnSwordHitDidHit -= OnSwordHitDidHit;
        GameEventManager.OnHit -= OnHit;
        isActive = false;
    }

    private void OnSwordHitActive(GameObject go)
    {
        // These events are broadcast for any pawn, so each handler reacts only to its own owner.
        if( go == pawnOwner.gameObject )
        {
            if ( !isActive )
            {
                isActive = true;
            }
        }
    }
    private void OnBossCollisionHandlerActive(GameObject go, int activableCollidersMask)
    {
        if (go == pawnOwner.gameObject)
        {
            // Default reacts to any mask. Other types need their own bit: mask 20 (bits 2 and 4)
            // activates MainWeapon and LeftHand.
            if ((ESwordColliderHandlerType.Default == colliderType)
                || ((activableCollidersMask & (1 << (int)colliderType)) != 0))
            {
                if (!isActive)
                {
                    isActive = true;
                }
            }
        }
    }

    void OnSwordHitInactive(GameObject go)
    {
        if (go == pawnOwner.gameObject)
        {
            if (isActive)
            {
                isActive = false;
            }
        }
    }
    void OnSwordHitDidHit(GameObject go)
    {
        // A landed hit deactivates the handler and turns touching-collider processing off.
        if( go == pawnOwner.gameObject )
        {
            if( isActive )
            {
              isActive = false;
              this.processTouchingColliders = false;
            }
        }
    }

    public LayerMask GetIgnoreLayerMask()
    {
        return ignoreLayerMask;
    }

    void OnHit( HitResolution hitResolution )
    {
        if( isActive )
        {
            // When the owner is hit and its controller says so, SwordHitInactive is raised for the
            // owner. This deactivates all of that pawn's handlers, including this one.
            if (hitResolution.targetGo == pawnOwner.gameObject && pawnOwner.pawnController.ShouldHitDeactivateSwordColliders(hitResolution))
            {
                GameEventManager.SwordHitInactive(pawnOwner.gameObject);
            }
            else if (hitResolution.instigatorPawnOwner && hitResolution.instigatorPawnOwner.gameObject == pawnOwner.gameObject && hitResolution.targetPawnOwner != null)
            {
                GameEventManager.SwordHitDidHit(pawnOwner.gameObject);
            }
        }
    }

    /// <summary>
    /// A stance of -1 means any stance. GenericFrontHitBox is true for every name. Names must match
    /// exactly, and an unknown name logs a warning and returns false. Default is listed for no
    /// pawn.
    /// </summary>
    public static bool HasColliderType(SwordCollisionsHandler.ESwordColliderHandlerType type, string pawnName, int stance = -1)
    {
        if (type == ESwordColliderHandlerType.GenericFrontHitBox)
        {
            return true;
        }
        /* BERNARD HAS ONLY A MAIN WEAPON */
        if (pawnName.Equals("Bernard"))
        {
            return type == ESwordColliderHandlerType.MainWeapon;
        }
        /* FATHER */
        if (pawnName.Equals("Father"))
        {
            return type == ESwordColliderHandlerType.MainWeapon
                   || (type == ESwordColliderHandlerType.Shield && (stance < 0 || stance == 1));
        }
        /* LAW HAS ONLY A MAIN WEAPON */
        if (pawnName.Equals("Law"))
        {
            return type == ESwordColliderHandlerType.MainWeapon;
        }
        /* NEMESIS */
        if (pawnName.Equals("Nemesis"))
        {
            // Stance 2 gives only MainWeapon. Stance 3 gives Head and both hands. Stance -1 gives
            // all three types.
            return (type == ESwordColliderHandlerType.MainWeapon && (stance < 0 || stance == 2))
               || (type == ESwordColliderHandlerType.Head && (stance < 0 || stance == 1 || stance == 3))
               || ((type == ESwordColliderHandlerType.LeftHand || type == ESwordColliderHandlerType.RightHand) && (stance < 0 || stance == 3));
        }
        /* WING */
        if (pawnName.Equals("Wing"))
        {
            return type == ESwordColliderHandlerType.LeftHand
                    || type == ESwordColliderHandlerType.RightHand
                    || type == ESwordColliderHandlerType.LeftFoot
                    || type == ESwordColliderHandlerType.RightFoot
                    || type == ESwordColliderHandlerType.LeftWing
                    || type == ESwordColliderHandlerType.RightWing
                    || type == ESwordColliderHandlerType.Head;
        }
        /* WISE ONE */
        if (pawnName.Equals("Wise"))
        {
            return type == ESwordColliderHandlerType.MainWeapon;
        }
        /* MAZE */
        if (pawnName.Equals("Maze"))
        {
            return type == ESwordColliderHandlerType.LeftHand
                || type == ESwordColliderHandlerType.LeftFoot
                || type == ESwordColliderHandlerType.RightFoot;
        }
        /* HORN */
        if (pawnName.Equals("Horn"))
        {
            return type == ESwordColliderHandlerType.LeftHand
                    || type == ESwordColliderHandlerType.MainWeapon;
        }
        /* SCALE */
        if (pawnName.Equals("Scale"))
        {
            return type == ESwordColliderHandlerType.LeftHand
                || type == ESwordColliderHandlerType.LeftFoot
                || type == ESwordColliderHandlerType.RightHand
                || type == ESwordColliderHandlerType.RightFoot;
        }
        /* MOTHERSHIP */
        if (pawnName.Equals("Mothership"))
        {
            return type == ESwordColliderHandlerType.LeftHand
                || type == ESwordColliderHandlerType.RightHand;
        }
        /* CHALLENGER */
        if (pawnName.Equals("Challenger"))
        {
            // Stance 1 uses both hands. Any other stance, including -1, uses only MainWeapon.
            if ( stance == 1 ) {
                return type == ESwordColliderHandlerType.LeftHand || type == ESwordColliderHandlerType.RightHand;
            }
            return type == ESwordColliderHandlerType.MainWeapon;
        }
        /* AVENGER */
        if (pawnName.Equals("Avenger"))
        {
            // MainWeapon counts only at stance 2, so stance -1 does not include it.
            return type == ESwordColliderHandlerType.LeftHand
                || type == ESwordColliderHandlerType.RightHand
                || (stance == 2 && type == ESwordColliderHandlerType.MainWeapon);
        }
        Debug.LogWarning("Warning: update available collisions handlers for " + pawnName + " in SwordCollisionsHandler.cs");
        return false;
    }

    public static int GetDefaultCollidersMask()
    {
        // Sets bits 2 to 7, 9 and 10, which gives 1788. Default, GenericFrontHitBox and Shield are
        // left out.
        int mask = 0;

        mask |= (1 << (int)ESwordColliderHandlerType.MainWeapon);
        mask |= (1 << (int)ESwordColliderHandlerType.Head);
        mask |= (1 << (int)ESwordColliderHandlerType.LeftHand);
        mask |= (1 << (int)ESwordColliderHandlerType.RightHand);
        mask |= (1 << (int)ESwordColliderHandlerType.LeftFoot);
        mask |= (1 << (int)ESwordColliderHandlerType.RightFoot);
        mask |= (1 << (int)ESwordColliderHandlerType.LeftWing);
        mask |= (1 << (int)ESwordColliderHandlerType.RightWing);

        return mask;
    }
}
