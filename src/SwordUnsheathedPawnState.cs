/*
 * Sword-side pawn states. The abstract base marks the sword as the controller's active weapon on
 * entry and allows parrying. The subclasses add per-phase permissions for unsheathing, sheathing,
 * idle, close combat and slash preparation. Sword idle clears a pending GoToIdle trigger and then
 * checks buffered input on entry; close combat builds on idle and also clears its own entry
 * trigger. In both idle states a shoot request switches weapons by setting the UnsheatheGun
 * trigger, and target locking follows the global close-combat mode flag.
 */
using UnityEngine;

public abstract class SwordUnsheathedPawnState : WeaponUnsheathedPawnState
{
    public SwordUnsheathedPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
    
    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        // Set after the base enter. The gun base writes Gun to the same field, so the field
        // follows whichever weapon family was entered last.
        pawn.pawnController.currentActiveWeapon = PawnController.WeaponType.Sword;
    }

    public override bool CanParry()
    {
        return true;
    }
}
public class SwordUnsheathePawnState : SwordUnsheathedPawnState
{
    public SwordUnsheathePawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
}

public class SwordUnsheatheFromGunPawnState : SwordUnsheathedPawnState
{
    public SwordUnsheatheFromGunPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
}

public class SwordSheathePawnState : SwordUnsheathedPawnState
{
    public SwordSheathePawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
}

public class SwordIdlePawnState : SwordUnsheathedPawnState
{
    public SwordIdlePawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);

        // Clears a GoToIdle trigger that may still be pending so it cannot fire again once idle is
        // reached, then checks buffered input from idle.
        pawn.pawnController.ResetAnimTrigger(HashManager.Instance.GoToIdle);
        pawn.pawnController.CheckBufferedInput();
    }
    
    public override bool CanGoToCloseCombat()
    {
        return true;
    }
    
    public override bool CanLockTarget()
    {
        // Target lock from sword idle depends only on the global close-combat mode flag.
        if (GameManager.Instance.closeCombatModeOn)
        {
            return true;
        }
        
        return false;
    }

    public override bool CanUnsheatheGun()
    {
        return true;
    }
    
    public override bool CanPrepareSlash()
    {
        return true;
    }
    
    public override bool CanSlash()
    {
        return true;
    }
    
    public override void OnShoot()
    {
        // Shooting while the sword is out does not fire; it sets the UnsheatheGun trigger to
        // switch to the gun.
        pawn.pawnController.SetAnimTrigger(HashManager.Instance.UnsheatheGun);
    }
    
    public override bool CanSwordCharge()
    {
        return true;
    }
    public override bool CanDodge()
    {
        return true;
    }
    
    public override bool CanSheatheWeapon()
    {
        return true;
    }
}

public class SwordCloseCombatPawnState : SwordIdlePawnState
{
    public SwordCloseCombatPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
    
    public override void OnEnter(PawnState previousState)
    {
        // Runs the idle entry steps first (the GoToIdle reset and the buffered input check), then
        // clears the trigger that brought the pawn into close combat.
        base.OnEnter(previousState);

        pawn.pawnController.ResetAnimTrigger(HashManager.Instance.TSwordCloseCombatOn);
    }
    
    public override bool CanGoToCloseCombat()
    {
        // The pawn is already in close combat, so it cannot enter it again; leaving it is allowed
        // instead.
        return false;
    }
    
    public override bool CanExitCloseCombat()
    {
        return true;
    }
    
    public override float GetMaxMoveSpeed()
    {
        // With close-combat mode on, the player's close-combat speed applies; otherwise the normal
        // run speed does. This branch reads playerPawn, so the pawn must be a player.
        if (GameManager.Instance.closeCombatModeOn)
        {
            return pawn.playerPawn.maxSwordCloseCombatSpeed;
        }
        
        return pawn.maxRunSpeed;
    }
    
    public override bool CanLockTarget()
    {
        if (GameManager.Instance.closeCombatModeOn)
        {
            return true;
        }
        
        return false;
    }
    
    public override bool CanPrepareSlash()
    {
        return true;
    }
    
    public override bool CanSlash()
    {
        return true;
    }
    
    public override void OnShoot()
    {
        pawn.pawnController.SetAnimTrigger(HashManager.Instance.UnsheatheGun);
    }
    
    public override bool CanSwordCharge()
    {
        return true;
    }
    public override bool CanDodge()
    {
        return true;
    }
    
    public override bool CanShowDodgeIndicator()
    {
        return true;
    }
    
    public override bool CanBoostCharge()
    {
        return true;
    }
}

public class SwordAttackPreparePawnState : SwordUnsheathedPawnState
{
    public SwordAttackPreparePawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
    
    public override bool CanSwordCharge()
    {
        return true;
    }
    
    public override bool CanSlash()
    {
        return true;
    }
    
    public override float GetMaxMoveSpeed()
    {
        // A top speed of zero keeps the pawn in place while the slash is prepared, though it can
        // still charge or slash from here.
        return 0f;
    }
    
    public override bool CanLockTarget()
    {
        if (GameManager.Instance.closeCombatModeOn)
        {
            return true;
        }
        
        return false;
    }
}
