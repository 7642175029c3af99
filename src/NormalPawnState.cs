/*
 * Shared base for the normal idle, walk and run states. Entering clears the active weapon to None,
 * and unsheathing the sword or gun and dodging are all allowed.
 */
using UnityEngine;

public abstract class NormalPawnState : PawnState
{
    public NormalPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) { }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        pawn.pawnController.currentActiveWeapon = PawnController.WeaponType.None;
    }

    public override bool CanUnsheatheSword()
    {
        return true;
    }

    public override bool CanDodge()
    {
        return true;
    }

    public override bool CanUnsheatheGun()
    {
        return true;
    }

    public override void OnShoot()
    {
        // Shooting from a normal state only sets the UnsheatheGun trigger; it does not fire
        // directly.
        pawn.pawnController.SetAnimTrigger(HashManager.Instance.UnsheatheGun);
    }
}
