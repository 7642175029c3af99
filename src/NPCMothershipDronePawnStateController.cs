/// <summary>
/// Registers, after the base class's own states, the drone's death state and one group of state
/// hashes for each special pattern. Every name in EMothershipDroneSpecialPattern except None
/// appears inside at least one hash name here. Most patterns are split into a start step, one or
/// two middle steps and an end step.
/// </summary>
public class NPCMothershipDronePawnStateController : AIPawnStateController
{
	/// <summary>
	/// The base call comes first, so its states are added before the drone's. Every hash is read
	/// from the HashManager singleton, which must be available when this runs.
	/// </summary>
	public override void InitPawnStates()
	{
		base.InitPawnStates();
		// The death state is the only entry not tied to a special pattern name.
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDeath);
		// GapCloserForward registers only a start and an idle step, with no end step.
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneGapCloserForwardgapCloser1Forward1Start);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneGapCloserForwardgapCloser1Forward2Idle);
		// BasicIdle and DroneComboB each register a single state.
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneBasicIdleidle);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneComboBcomboB);
		// Laser sweeps register three steps each: start, the laser step and end. The 120 and 60
		// sweeps each come in LR and RL directions.
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaser120LRlaserSwipeLR_120_1Start1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaser120LRlaserSwipeLR_120_2Laser1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaser120LRlaserSwipeLR_120_3End1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaser120RLlaserSwipeRL_120_1Start1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaser120RLlaserSwipeRL_120_2Laser1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaser120RLlaserSwipeRL_120_3End1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaser60LRlaserSwipeLR_60_1Start1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaser60LRlaserSwipeLR_60_2Laser1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaser60LRlaserSwipeLR_60_3End1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaser60RLlaserSwipeRL_60_1Start);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaser60RLlaserSwipeRL_60_2Laser);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaser60RLlaserSwipeRL_60_3End);
		// DroneLaserStraight uses Start, Idle and End steps, not a laser-named middle step.
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserStraightsimpleLaser1Start1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserStraightsimpleLaser2Idle1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserStraightsimpleLaser3End1);
		// Shot sweeps follow the laser sweep layout, with a Shots middle step.
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShoot120LRShotsSwipeLR_120_1Start1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShoot120LRShotsSwipeLR_120_2Shots1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShoot120LRShotsSwipeLR_120_3End1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShoot120RLShotsSwipeRL_120_1Start1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShoot120RLShotsSwipeRL_120_2Shots1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShoot120RLShotsSwipeRL_120_3End1);
		// Names containing chargedShot add a Load step after Start. AngularStay, AngularWave,
		// Cluster and Spread register all four steps: Start, Load, Shot and End.
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootAngularStaychargedShot1Start4);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootAngularStaychargedShot2Load4);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootAngularStaychargedShot3Shot4);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootAngularStaychargedShot4End4);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootAngularWavechargedShot1Start2);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootAngularWavechargedShot2Load2);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootAngularWavechargedShot3Shot2);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootAngularWavechargedShot4End2);
		// Names containing simpleShot register Start, Shot and End.
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootBoomerangsimpleShot1Start5);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootBoomerangsimpleShot2Shot5);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootBoomerangsimpleShot3End5);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootChainsimpleShot1Start7);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootChainsimpleShot2Shot7);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootChainsimpleShot3End7);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootClusterchargedShot1Start1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootClusterchargedShot2Load1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootClusterchargedShot3Shot1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootClusterchargedShot4End1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootConechargedShot1Start5);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootConechargedShot2Load5);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootConechargedShot4End5);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootFrenzysimpleShot1Start4);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootFrenzysimpleShot2Shot4);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootFrenzysimpleShot3End4);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootShockWavesimpleShot1Start6);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootShockWavesimpleShot2Shot6);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootShockWavesimpleShot3End6);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootSpreadchargedShot1Start3);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootSpreadchargedShot2Load3);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootSpreadchargedShot3Shot3);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootSpreadchargedShot4End3);
		// Back-and-forth lasers use Start, Idle and End steps, and the RL variants carry Reverse
		// in their names.
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth120LRlaserBackandForth_120_1Start1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth120LRlaserBackandForth_120_2Idle1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth120LRlaserBackandForth_120_3End1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth120RLlaserBackandForthReverse_120_1Start1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth120RLlaserBackandForthReverse_120_2Idle1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth120RLlaserBackandForthReverse_120_3End1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootAimsimpleShot1Start1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootAimsimpleShot2Shot1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootAimsimpleShot3End1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootRiflesimpleShot1Start3);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootRiflesimpleShot2Shot3);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneShootRiflesimpleShot3End3);
		// The Slow variants reuse the laserBackandForth step names, ending in 2 where the normal
		// 120 pair ends in 1, so each gets its own hash.
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth120SlowLRlaserBackandForth_120_1Start2);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth120SlowLRlaserBackandForth_120_2Idle2);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth120SlowLRlaserBackandForth_120_3End2);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth120SlowRLlaserBackandForthReverse_120_1Start2);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth120SlowRLlaserBackandForthReverse_120_2Idle2);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth120SlowRLlaserBackandForthReverse_120_3End2);
		// The 60 back-and-forth pair follows the same three-step LR and RL layout as the 120 pair.
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth60LRlaserBackandForth_60_1Start1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth60LRlaserBackandForth_60_2Idle1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth60LRlaserBackandForth_60_3End1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth60RLlaserBackandForthReverse_60_1Start1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth60RLlaserBackandForthReverse_60_2Idle1);
		base.AddState(UnitySingleton<HashManager>.Instance.SMothershipDroneDroneLaserBackAndForth60RLlaserBackandForthReverse_60_3End1);
	}
}
