/*
 * Registers every animator state the horn turret can play, on top of the states the base
 * controller adds, so that the state controller recognizes each of them when the Animator enters
 * it. The names group into idle states, a defense placeholder, and start/idle/end stages for the
 * shoot and laser swipe patterns.
 */
using UnityEngine;

/// <summary>
/// A state controller for the horn empty bodies with turrets
/// </summary>
public class NPCHornTurretPawnStateController : AIPawnStateController
{
    /// <summary>
    /// Adds all the states
    /// </summary>
    public override void InitPawnStates()
    {
        // The base states go in first and the turret-specific states are added after them.
        base.InitPawnStates();
        // These hashes must match the states in the turret's animator controller. A state that is
        // not listed here is not registered with this controller.
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretDefensePlaceholderDefensePlaceholder);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretBasicIdle1Idle);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretBasicIdle2Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretFaceIdleIdle3);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretAimShootShoot_Start2);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretAimShootShoot_Idle2);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretCircularShootShoot_Start3);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretCircularShootShoot_Idle3);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretCircularShootShoot_End3);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretClusterShootShoot_Start4);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretClusterShootShoot_Idle4);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretClusterShootShoot_End4);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretBasicShootRunShoot_Start);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretBasicShootRunShoot_Idle);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretLaserLRSwipeAttack_LeftToRight_Start);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretLaserLRSwipeAttack_LeftToRight_Attack);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretLaserLRSwipeAttack_LeftToRight_End);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretLaserRLSwipeAttack_RightToLeft_Start);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretLaserRLSwipeAttack_RightToLeft_Attack);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretLaserRLSwipeAttack_RightToLeft_End);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretBasicShootArenaShoot_Start5);
        AddState(UnitySingleton<HashManager>.Instance.SHornTurretBasicShootArenaShoot_Idle5);
    }
}
