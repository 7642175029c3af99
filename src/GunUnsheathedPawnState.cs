/*
 * Gun-side pawn states. The abstract base marks the gun as the controller's active weapon on entry
 * and allows aiming, parrying, slash preparation and close combat. Each subclass narrows or widens
 * those permissions for one animation phase. Aiming opens continuous fire in OnEnter and closes it
 * in OnExit. The charge states play charge sounds, raise GameEventManager charge events and switch
 * the player's laser aim on and off around the charge loop. Callers query the Can, Should and Is
 * overrides to decide which input or transition the current state allows.
 */
using UnityEngine;

public abstract class GunUnsheathedPawnState : WeaponUnsheathedPawnState
{
    public GunUnsheathedPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
    
    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        // Runs after the base enter, so every gun state, including the sheathe state, records the
        // gun in the same field that the sword base sets to Sword.
        pawn.pawnController.currentActiveWeapon = PawnController.WeaponType.Gun;
    }
    
    public override bool CanAimGun()
    {
        return true;
    }
    
    public override bool CanParry()
    {
        return true;
    }
    
    public override bool CanPrepareSlash()
    {
        return true;
    }
    
    public override bool CanGoToCloseCombat()
    {
        return true;
    }
}
public class GunUnsheathePawnState : GunUnsheathedPawnState
{
    public GunUnsheathePawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
}

public class GunUnsheatheFromSwordPawnState : GunUnsheathedPawnState
{
    public GunUnsheatheFromSwordPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
}

public class GunSheathePawnState : GunUnsheathedPawnState
{
    public GunSheathePawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
}

public class GunIdlePawnState : GunUnsheathedPawnState
{
    public GunIdlePawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }

    public override bool CanGunCharge()
    {
        return true;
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
    
    public override bool CanSlash()
    {
        // Slashing from gun idle is allowed only while pawn.playerPawn.isFlyingSuit is set.
        return pawn.playerPawn.isFlyingSuit;
    }
    
    public override bool CanAimGun()
    {
        // Players may aim only while their controller reports that a continuous bullet can be
        // shot. Any non-player pawn may always aim from idle.
        if (pawn.IsPlayer() && !pawn.playerPawn.playerPawnController.CanShootContinuousBullet())
        {
            return false;
        }
        
        return true;
    }
}

public class GunAimPawnState : GunUnsheathedPawnState
{
    public GunAimPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
    
    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);

        // Continuous fire starts on entry and ShootContinuousEnd in OnExit closes it, so firing
        // lasts for the time spent in this state.
        pawn.pawnController.ShootContinuousStart();
    }
    
    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
        
        pawn.pawnController.ShootContinuousEnd();
        // Clears the IsAiming animator flag when the pawn leaves aim.
        pawn.pawnController.SetAnimParameter(HashManager.Instance.IsAiming, false);
    }
    
    public override bool IsGunShootContinuous()
    {
        return true;
    }
    
    public override float GetMaxMoveSpeed()
    {
        return pawn.maxAimWalkSpeed;
    }
    
    public override bool CanGunCharge()
    {
        // A charge can start from aiming only while the laser is off.
        return !pawn.pawnController.IsLaserEnabled();
    }
    
    public override bool ShouldOrientOnMoveInput()
    {
        return false;
    }
    
    public override bool CanDodge()
    {
        return true;
    }
}

public class GunChargeStartPawnState : GunUnsheathedPawnState
{
    public GunChargeStartPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
    
    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        // This is the one-shot start sound; GunChargeIdlePawnState then plays the loop sound.
        pawn.PlaySound(SoundEvent.ShootChargeStart);
    }
    
    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
    }
    
    public override bool ShouldMoveOnInput()
    {
        // Only a player pawn wearing the flying suit moves during the charge windup. A pawn with
        // no playerPawn stays put.
        if (pawn.playerPawn != null && pawn.playerPawn.isFlyingSuit)
        {
            return true;
        }
        
        return false;
    }
    
    public override bool ShouldOrientOnMoveInput()
    {
        return false;
    }
    
    public override bool IsGunCharging()
    {
        return true;
    }
    
    public override bool IsGunChargingStart()
    {
        return true;
    }
    
    public override bool CanPrepareSlash()
    {
        return false;
    }
}

public class GunChargeIdlePawnState : GunUnsheathedPawnState
{
    public GunChargeIdlePawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
    
    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);

        pawn.PlaySound(SoundEvent.ShootChargeLoop);
        
        if (!pawn.IsEnemy())
        {
            // Remaining charge time for the GunChargeStart event, floored at zero. With
            // shootChargeTimeMax 2 and gunChargeTimer 0.5 it sends 1.5, and with a timer of 2.5 it
            // sends 0.
            float gunChargeEstimatedTime = Mathf.Max(0, pawn.playerPawn.shootChargeTimeMax - pawn.pawnController.gunChargeTimer);
            GameEventManager.GunChargeStart(pawn.gameObject, gunChargeEstimatedTime);
        }
        
        pawn.playerPawn.playerPawnController.EnableLaserAim(true);
    }
    
    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
        
        // Each exit step undoes an enter step: it stops the loop sound, clears the charge-aim
        // animator flag, ends the charge event and turns off the laser.
        pawn.StopSound(SoundEvent.ShootChargeLoop);
        pawn.pawnController.SetAnimParameter(HashManager.Instance.IsChargeAiming, false);
        
        GameEventManager.GunChargeEnd(pawn.gameObject);
        pawn.playerPawn.playerPawnController.EnableLaserAim(false);
    }
    
    public override void OnSetAnimTrigger(int hashId)
    {
        base.OnSetAnimTrigger(hashId);
        
        // Any animator trigger fired while charging turns the laser off at once, rather than
        // waiting for OnExit.
        pawn.playerPawn.playerPawnController.EnableLaserAim(false);
    }
    
    public override void Update()
    {
        base.Update();
        
        // Recolours the laser on every frame while the charge loop runs.
        pawn.playerPawn.playerPawnController.UpdateLaserColor();
    }
    
    public override float GetMaxMoveSpeed()
    {
        return pawn.maxAimChargeWalkSpeed;
    }
    
    public override bool ShouldMoveOnInput()
    {
        return true;
    }
    
    public override bool ShouldOrientOnMoveInput()
    {
        return false;
    }
    
    public override bool IsGunCharging()
    {
        return true;
    }
    
    public override bool IsGunChargingIdle()
    {
        return true;
    }
    
    public override bool CanPrepareSlash()
    {
        return false;
    }
}

public class GunChargeShootPawnState : GunUnsheathedPawnState
{
    public GunChargeShootPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }

    /// <summary>
    /// While the charged shot fires, the pawn cannot aim, move, turn or enter close combat, but it
    /// can still dodge.
    /// </summary>
    public override bool CanAimGun()
    {
        return false;
    }
    
    public override bool ShouldMoveOnInput()
    {
        return false;
    }
    
    public override bool ShouldOrientOnMoveInput()
    {
        return false;
    }
    
    public override bool CanGoToCloseCombat()
    {
        return false;
    }
    
    public override bool CanDodge()
    {
        return true;
    }
}
