/*
 * Registers the player pawn's states on top of the states the base controller registers. Each
 * state is read from the HashManager singleton and passed to AddState. The calls run in a fixed
 * sequence grouped by activity: idle and walk, gun, sword, dodge, receiving hits, parry, boost
 * charge, ground and falling, and grab sequences.
 */
using UnityEngine;

public class PlayerPawnStateController : PawnStateController
{
    public override void InitPawnStates()
    {
        // The base call runs first, so whatever states it registers come before the
        // player-specific ones below.
        base.InitPawnStates();
        
        // Each call reads Instance again and registers whatever object HashManager exposes under
        // that name.
        AddState(UnitySingleton<HashManager>.Instance.NormalIdle);
        AddState(UnitySingleton<HashManager>.Instance.NormalWalk);

        // The gun has two unsheathe states, a plain one and one that takes over from the sword.
        // The sword block below mirrors this with SwordUnsheatheFromGun.
        AddState(UnitySingleton<HashManager>.Instance.GunUnsheathe);    
        AddState(UnitySingleton<HashManager>.Instance.GunUnsheatheFromSword);

        AddState(UnitySingleton<HashManager>.Instance.GunSheathe);
        AddState(UnitySingleton<HashManager>.Instance.GunIdle);   
        AddState(UnitySingleton<HashManager>.Instance.GunAim);

        // Gun charging is split into start, idle and shoot states. The sword charge further down
        // uses the same three-part pattern.
        AddState(UnitySingleton<HashManager>.Instance.GunChargeStartState);
        AddState(UnitySingleton<HashManager>.Instance.GunChargeIdleState);
        AddState(UnitySingleton<HashManager>.Instance.GunChargeShootState);

        AddState(UnitySingleton<HashManager>.Instance.SwordUnsheathe);
        AddState(UnitySingleton<HashManager>.Instance.SwordUnsheatheFromGun);

        AddState(UnitySingleton<HashManager>.Instance.SwordSheathe);
        AddState(UnitySingleton<HashManager>.Instance.SwordIdle);   

        AddState(UnitySingleton<HashManager>.Instance.SwordAttackPrepare);

        AddState(UnitySingleton<HashManager>.Instance.SwordAttack);

        // The last combo hit has its own start, idle and end states, registered apart from
        // SwordAttack.
        AddState(UnitySingleton<HashManager>.Instance.SwordAttackLastComboHitStart);
        AddState(UnitySingleton<HashManager>.Instance.SwordAttackLastComboHitIdle);
        AddState(UnitySingleton<HashManager>.Instance.SwordAttackLastComboHitEnd);

        AddState(UnitySingleton<HashManager>.Instance.SwordChargeStartState);
        AddState(UnitySingleton<HashManager>.Instance.SwordChargeIdleState);
        AddState(UnitySingleton<HashManager>.Instance.SwordChargeAttackState);

        // The dodge states include instant variants for the gun and for the sword.
        AddState(UnitySingleton<HashManager>.Instance.DodgeCharging);
        AddState(UnitySingleton<HashManager>.Instance.Dodging);
        AddState(UnitySingleton<HashManager>.Instance.DodgeInstantGunState);
        AddState(UnitySingleton<HashManager>.Instance.DodgeInstantSwordState);

        // These are the states for receiving hits. Grilled has start, idle, end and dead entries,
        // and Stun has idle and end.
        AddState(UnitySingleton<HashManager>.Instance.SReceiveHit);
        AddState(UnitySingleton<HashManager>.Instance.SReceiveHitGrilledStart);
        AddState(UnitySingleton<HashManager>.Instance.SReceiveHitGrilledIdle);
        AddState(UnitySingleton<HashManager>.Instance.SReceiveHitGrilledEnd);
        AddState(UnitySingleton<HashManager>.Instance.SReceiveHitGrilledDead);
        AddState(UnitySingleton<HashManager>.Instance.SReceiveHitStunIdle);
        AddState(UnitySingleton<HashManager>.Instance.SReceiveHitStunEnd);
        AddState(UnitySingleton<HashManager>.Instance.SReceiveSoundWaveHit);

        // Parry runs through start, idle, hit and end.
        AddState(UnitySingleton<HashManager>.Instance.ParryStartState);
        AddState(UnitySingleton<HashManager>.Instance.ParryIdleState);   
        AddState(UnitySingleton<HashManager>.Instance.ParryHitState);
        AddState(UnitySingleton<HashManager>.Instance.ParryEndState);

        // These four are single states with no grouped follow-ups in this list.
        AddState(UnitySingleton<HashManager>.Instance.SParriedRecover);
        AddState(UnitySingleton<HashManager>.Instance.SMelee);
        AddState(UnitySingleton<HashManager>.Instance.SChangePhase);
        AddState(UnitySingleton<HashManager>.Instance.SGameOver);

        AddState(UnitySingleton<HashManager>.Instance.SInGameSequence);
        AddState(UnitySingleton<HashManager>.Instance.STaunt);

        // Boost charge has start, idle and end states, and SwordCloseCombat is registered
        // alongside them.
        AddState(UnitySingleton<HashManager>.Instance.SBoostChargeStart);
        AddState(UnitySingleton<HashManager>.Instance.SBoostChargeIdle);
        AddState(UnitySingleton<HashManager>.Instance.SBoostChargeEnd);
        AddState(UnitySingleton<HashManager>.Instance.SwordCloseCombat);

        // The ground states cover the hit, lying idle and standing up, followed by the falling and
        // teleport states.
        AddState(UnitySingleton<HashManager>.Instance.SGroundHit);
        AddState(UnitySingleton<HashManager>.Instance.SGroundIdle);   
        AddState(UnitySingleton<HashManager>.Instance.SGroundStandUp);        
        AddState(UnitySingleton<HashManager>.Instance.SFallingTeleportOut);
        AddState(UnitySingleton<HashManager>.Instance.SFallingTeleportIn);
        AddState(UnitySingleton<HashManager>.Instance.SFallingStart);
        AddState(UnitySingleton<HashManager>.Instance.SFallingIdle);
        
        //攻击
        AddState(UnitySingleton<HashManager>.Instance.SGrab0Hit);
        // SGrab0 comes in Hit and Direct forms, while SGrab1 to SGrab3 are numbered steps.
        AddState(UnitySingleton<HashManager>.Instance.SGrab0Direct);
        
        AddState(UnitySingleton<HashManager>.Instance.SGrab1);
        AddState(UnitySingleton<HashManager>.Instance.SGrab2);
        AddState(UnitySingleton<HashManager>.Instance.SGrab3);

        //玩家成功
        AddState(UnitySingleton<HashManager>.Instance.SGrab1Success);
        AddState(UnitySingleton<HashManager>.Instance.SGrab2Success);

        // Each grab sequence lists numbered steps, and only some steps have a Success state. For
        // example, Rush has Success states for steps 1 and 2 but not for step 3.
        AddState(UnitySingleton<HashManager>.Instance.SGrabNemesisJump1);
        AddState(UnitySingleton<HashManager>.Instance.SGrabNemesisJump1Success);
        AddState(UnitySingleton<HashManager>.Instance.SGrabNemesisJump2);

        AddState(UnitySingleton<HashManager>.Instance.SGrabNemesisRush1);
        AddState(UnitySingleton<HashManager>.Instance.SGrabNemesisRush1Success);
        AddState(UnitySingleton<HashManager>.Instance.SGrabNemesisRush2);
        AddState(UnitySingleton<HashManager>.Instance.SGrabNemesisRush2Success);
        AddState(UnitySingleton<HashManager>.Instance.SGrabNemesisRush3);
        
        // WingDive registers all three steps first, then the Success states for steps 1 and 2.
        AddState(UnitySingleton<HashManager>.Instance.SGrabWingDive1);
        AddState(UnitySingleton<HashManager>.Instance.SGrabWingDive2);
        AddState(UnitySingleton<HashManager>.Instance.SGrabWingDive3);
        AddState(UnitySingleton<HashManager>.Instance.SGrabWingDive1Success);
        AddState(UnitySingleton<HashManager>.Instance.SGrabWingDive2Success);

        //父亲
        AddState(UnitySingleton<HashManager>.Instance.SGrabFather1);
        AddState(UnitySingleton<HashManager>.Instance.SGrabFather1Success);
        AddState(UnitySingleton<HashManager>.Instance.SGrabFather2);
        // The defense sequence has its own two steps, with a Success state only after step 1.
        AddState(UnitySingleton<HashManager>.Instance.SGrabFatherDefense1);
        AddState(UnitySingleton<HashManager>.Instance.SGrabFatherDefense1Success);
        AddState(UnitySingleton<HashManager>.Instance.SGrabFatherDefense2);
    }
}
