/*
 * Registers the state identifiers that a mothership-type pawn controller works with, on top of
 * those its AIPawnStateController base registers. InitPawnStates first runs the base setup, then
 * passes 128 values to the inherited AddState, one call per line. Each value is read from the
 * HashManager singleton. The class keeps no fields of its own, so everything it contributes goes
 * through AddState into whatever the base class holds. This class adds these entries only from
 * InitPawnStates, never from its constructor, so they appear only once that method has been
 * called.
 */
using UnityEngine;

/// <summary>
/// Extends the generic AI pawn state controller only by overriding InitPawnStates. All other
/// behaviour, including how registered states are stored and used, comes from the base class.
/// </summary>
public class NPCMothershipPawnStateController : AIPawnStateController {

	/// <summary>
	/// Has no body and no initializer, so C# calls the base class's parameterless constructor and
	/// nothing else. Creating an instance therefore registers none of the states below.
	/// </summary>
	public NPCMothershipPawnStateController(){}


	/// <summary>
	/// Because this is an override, code that calls InitPawnStates through an AIPawnStateController
	/// reference on one of these objects runs this version, not the base one.
	/// </summary>
	public override void InitPawnStates()
	{
		// Runs the base registration before any mothership entry. Removing this call would leave
		// the controller with only the 128 entries below. If AddState keeps insertion order, the
		// base entries come first.
		base.InitPawnStates();
		// Every line reads UnitySingleton<HashManager>.Instance afresh, so the HashManager
		// instance must be reachable through Instance whenever this method runs. The argument on
		// each line is whatever value that field holds at that moment.
		AddState(UnitySingleton<HashManager>.Instance.SMothershipPlaceholderDefensestance1_phDefense);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipPlaceholderAttackstance1_phAttack);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipTestPatternstance1_TestStart);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipTestPatternstance1_TestWait);
		// The three basic idle entries are listed stance3, stance2, stance1, in descending stance
		// order. This list follows no sort by name or number.
		AddState(UnitySingleton<HashManager>.Instance.SMothershipStance3IdleBasicstance3_idle);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipStance2IdleBasicstance2_idle);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipStance1IdleBasicstance1_BasicIdle1);
		// From here the Drone entries come in pairs that share a pattern name and a trailing
		// number. One member of each pair ends in Start and the other in Wait, for example
		// IdleStart5 and IdleWait5. Each pair is registered Start first, then Wait.
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneComboPattern1stance1_IdleStart5);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneComboPattern1stance1_IdleWait5);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneCircleClusterstance2_idleStart1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneCircleClusterstance2_idleWait1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneComboPattern2stance1_IdleStart10);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneComboPattern2stance1_IdleWait10);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneLaserPattern2stance1_IdleStart6);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneLaserPattern2stance1_IdleWait6);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneMixPattern4stance2_idleStart4);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneMixPattern4stance2_idleWait4);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneMixPattern6stance2_idleStart6);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneMixPattern6stance2_idleWait6);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneMixPattern7stance2_idleStart7);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneMixPattern7stance2_idleWait7);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneMixPattern8stance2_idleStart8);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneMixPattern8stance2_idleWait8);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootAimPattern1stance1_IdleStart2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootAimPattern1stance1_IdleWait2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootAimPattern2stance1_IdleStart7);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootAimPattern2stance1_IdleWait7);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootBoomerangPattern1stance1_IdleStart9);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootBoomerangPattern1stance1_IdleWait9);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootChainPattern1stance2_idleStart2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootChainPattern1stance2_idleWait2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootConePattern1stance2_idleStart3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootConePattern1stance2_idleWait3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootSpecialPattern1stance1_IdleStart3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootSpecialPattern1stance1_IdleWait3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootSpecialPattern2stance1_IdleStart8);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootSpecialPattern2stance1_IdleWait8);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootSwipePattern1stance1_IdleStart4);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneShootSwipePattern1stance1_IdleWait4);
		// This run of five shares the HandLaser120BackForthBoth prefix and is numbered 1 to 5 in
		// its names: Start, Load, Start, Loop, End. Each name ends in the digit 1.
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser120BackForthBothstance2_simplelaserSwipe_BackForth_120_1Start1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser120BackForthBothstance2_simplelaserSwipe_BackForth_120_2Load1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser120BackForthBothstance2_simplelaserSwipe_BackForth_120_3Start1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser120BackForthBothstance2_simplelaserSwipe_BackForth_120_4Loop1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser120BackForthBothstance2_simplelaserSwipe_BackForth_120_5End1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneMixPattern9stance2_idleStart9);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneMixPattern9stance2_idleWait9);
		// The shockwave hand runs have four steps each: 1Start, 2Load, 3Loop, 4End. They appear
		// for Both, Left and Right. The trailing digits are 1, 3 and 2 respectively, so the suffix
		// does not follow the listing order of the variants.
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandShockwaveBothstance2_shockwaveAtk_1Start1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandShockwaveBothstance2_shockwaveAtk_2Load1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandShockwaveBothstance2_shockwaveAtk_3Loop1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandShockwaveBothstance2_shockwaveAtk_4End1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandShockwaveLeftstance2_shockwaveAtk_1Start3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandShockwaveLeftstance2_shockwaveAtk_2Load3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandShockwaveLeftstance2_shockwaveAtk_3Loop3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandShockwaveLeftstance2_shockwaveAtk_4End3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandShockwaveRightstance2_shockwaveAtk_1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandShockwaveRightstance2_shockwaveAtk_2Load2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandShockwaveRightstance2_shockwaveAtk_3Loop2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandShockwaveRightstance2_shockwaveAtk_4End2);
		// The stance3 entries from here through the madness-fire, chain-shot and rainfall names
		// are not grouped by pattern number. Entries for one pattern can sit apart from one
		// another, as with Rainfall3 here and Rainfall1 further down.
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMotherShipRainfall3stance3_rainfall_2Shot3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMotherShipRainfall3stance3_rainfall_3End3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipShockwavestance3_shockWave_1Start1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipShockwavestance3_shockWave_2Loop1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipShockwavestance3_shockWave_3End1);
		// Death-taunt entries for stance1, stance2 and stance3 come in that order, followed by a
		// plain stance3 taunt. Each is a single entry, not a Start/Wait pair or a numbered run.
		AddState(UnitySingleton<HashManager>.Instance.SMothershipStance1TauntDeathstance1_deathTaunt);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipStance2DeathTauntstance2_deathTaunt);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipStance3DeathTauntstance3_deathTaunt);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipStance3Tauntstance3_taunt);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipMadnessFire3stance3_madnessFire_60_2Loop5);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMotherShipRainfall2stance3_rainfall_2Shot2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMotherShipRainfall2stance3_rainfall_3End2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipChainShoot3stance3_chainShot_3End3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipChainShoot2stance3_chainShot_2Loop2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipMadnessFire2stance3_madnessFire_60_2Loop6);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipMadnessFire1stance3_madnessFire_60_1Start1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipMadnessFire1stance3_madnessFire_60_2Loop1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipChainShoot1stance3_chainShot_1Start1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipChainShoot1stance3_chainShot_2Loop1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMotherShipRainfall1stance3_rainfall_1Start1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMotherShipRainfall1stance3_rainfall_2Shot1);
		// The wide-shot hand runs follow the same five-step naming as the laser swipe: 1Start,
		// 2Load, 3Start, 4Loop, 5End. They appear in Both, Left and Right variants with trailing
		// digits 1, 3 and 2.
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandWideBothstance2_simpleShots_IN_1Start1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandWideBothstance2_simpleShots_IN_2Load1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandWideBothstance2_simpleShots_IN_3Start1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandWideBothstance2_simpleShots_IN_4Loop1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandWideBothstance2_simpleShots_IN_5End1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandWideLeftstance2_simpleShots_IN_1Start3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandWideLeftstance2_simpleShots_IN_2Load3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandWideLeftstance2_simpleShots_IN_3Start3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandWideLeftstance2_simpleShots_IN_4Loop3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandWideLeftstance2_simpleShots_IN_5End3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandWideRightstance2_simpleShots_IN_1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandWideRightstance2_simpleShots_IN_2Load2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandWideRightstance2_simpleShots_IN_3Start2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandWideRightstance2_simpleShots_IN_4Loop2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandWideRightstance2_simpleShots_IN_5End2);
		// The finger-gun runs have four steps: 1Start, 2Load, 3Loop, 4End. The Both variant has no
		// trailing digit, while Left ends in 3 and Right ends in 2.
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandFingerGunBothstance2_fingerGun_1Start);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandFingerGunBothstance2_fingerGun_2Load);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandFingerGunBothstance2_fingerGun_3Loop);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandFingerGunBothstance2_fingerGun_4End);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandFingerGunLeftstance2_fingerGun_1Start3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandFingerGunLeftstance2_fingerGun_2Load3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandFingerGunLeftstance2_fingerGun_3Loop3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandFingerGunLeftstance2_fingerGun_4End3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandFingerGunRightstance2_fingerGun_1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandFingerGunRightstance2_fingerGun_2Load2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandFingerGunRightstance2_fingerGun_3Loop2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandFingerGunRightstance2_fingerGun_4End2);
		// LaserPattern1's Start/Wait pair is registered here, well after higher-numbered drone
		// pairs such as LaserPattern2. This confirms that listing order is not numeric order.
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneLaserPattern1stance1_IdleStart1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneLaserPattern1stance1_IdleWait1);
		// The blink-fire entries are split across BlinkFire1 and BlinkFire2 names. BlinkFire1
		// supplies the 1Start, 2Load and 3Loop steps, and BlinkFire2 supplies 3Loop2 and 4End2.
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMotherShipBlinkFire1stance3_blinkFire_1Start1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMotherShipBlinkFire1stance3_blinkFire_2Load1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMotherShipBlinkFire1stance3_blinkFire_3Loop1);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMotherShipBlinkFire2stance3_blinkFire_3Loop2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMotherShipBlinkFire2stance3_blinkFire_4End2);
		// The HandLaser60BackForth runs use the same five-step naming as the 120 runs above, in
		// Both, Left and Right variants. Here the Both variant carries no trailing digit, while
		// Left and Right end in 3 and 2.
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser60BackForthBothstance2_simplelaserSwipe_BackForth_60_1Start);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser60BackForthBothstance2_simplelaserSwipe_BackForth_60_2Load);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser60BackForthBothstance2_simplelaserSwipe_BackForth_60_3Start);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser60BackForthBothstance2_simplelaserSwipe_BackForth_60_4Loop);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser60BackForthBothstance2_simplelaserSwipe_BackForth_60_5End);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser60BackForthLeftstance2_simplelaserSwipe_BackForth_60_1Start3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser60BackForthLeftstance2_simplelaserSwipe_BackForth_60_2Load3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser60BackForthLeftstance2_simplelaserSwipe_BackForth_60_3Start3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser60BackForthLeftstance2_simplelaserSwipe_BackForth_60_4Loop3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser60BackForthLeftstance2_simplelaserSwipe_BackForth_60_5End3);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser60BackForthRightstance2_simplelaserSwipe_BackForth_60_1Start2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser60BackForthRightstance2_simplelaserSwipe_BackForth_60_2Load2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser60BackForthRightstance2_simplelaserSwipe_BackForth_60_3Start2);
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser60BackForthRightstance2_simplelaserSwipe_BackForth_60_4Loop2);
		// This is the final AddState call. Once it returns, the controller holds the base entries
		// plus all 128 added in this method, each passed exactly once here.
		AddState(UnitySingleton<HashManager>.Instance.SMothershipMothershipHandLaser60BackForthRightstance2_simplelaserSwipe_BackForth_60_5End2);
	}
}
