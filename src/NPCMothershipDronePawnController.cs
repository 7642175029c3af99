/*
 * Runs a respawning drone whose only health is a shield. ReceiveDamages drains _shieldHp, and Die
 * turns off its colliders and arms respawnTimer. Update counts that timer down and then calls
 * ResetDrone, which warps the drone and refills the shield. Callers queue a named attack with
 * RequestAttackPattern and cancel it with InterruptDronePattern, while the currentPlayedPattern
 * setter clears the request once the drone leaves that pattern. Special patterns are looked up by
 * enum name and passed on as an integer id plus a trigger.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NPCMothershipDronePawnController : AIPawnController
{
	/// <summary>
	/// Members are sent as integers, so positions matter: counting from None = 0, DroneComboB is
	/// 11, and DroneShoot120LR is pinned to 13, so no member is 12. The entries after it run on to
	/// DroneLaserBackAndForth120SlowRL = 28, and inserting a member shifts every later id.
	/// </summary>
	public enum EMothershipDroneSpecialPattern
	{
		None,
		BasicIdle,
		DroneLaserStraight,
		GapCloserForward,
		DroneLaser120LR,
		DroneLaser120RL,
		DroneShootAim,
		DroneShootCluster,
		DroneShoot120RL,
		DroneLaserBackAndForth120LR,
		DroneLaserBackAndForth120RL,
		DroneComboB,
		DroneShoot120LR = 13,
		DroneLaserBackAndForth60LR,
		DroneLaserBackAndForth60RL,
		DroneShootFrenzy,
		DroneShootRifle,
		DroneLaser60LR,
		DroneLaser60RL,
		DroneShootAngularWave,
		DroneShootBoomerang,
		DroneShootSpread,
		DroneShootAngularStay,
		DroneShootShockWave,
		DroneShootChain,
		DroneShootCone,
		DroneLaserBackAndForth120SlowLR,
		DroneLaserBackAndForth120SlowRL
	}

	private NPCMothershipDronePawnController.EMothershipDroneSpecialPattern currentSpecialPattern;

	public override AIBehaviorPattern currentPlayedPattern
	{
		get
		{
			return base.currentPlayedPattern;
		}

		set
		{
			// Leaving the pattern named by attackPatternToPlay consumes the pending request.
			// Re-setting the same pattern, or changing from no pattern, leaves the flag as it is.
			if (value != this._currentPlayedPattern && this._currentPlayedPattern != null && this._currentPlayedPattern.patternName.Equals(this.attackPatternToPlay))
			{
				this.shouldPlayAttackPattern = false;
			}
			base.currentPlayedPattern = value;
		}
	}

	public override float shieldHPMax
	{
		get
		{
			// The shield capacity comes from the public maxHp field, and ResetDrone refills
			// _shieldHp to this value.
			return (float)this.maxHp;
		}
	}

	public Laser builtInLaser { get; set; }

	public VFXLaserRenderer laserRenderer { get; set; }

	public Color defaultLaserColor { get; set; }

	public VFXWeaponCharge weaponChargeVFX { get; set; }

	public bool shouldPlayAttackPattern { get; set; }

	public string attackPatternToPlay { get; set; }

	public bool shouldInterruptAttackPattern { get; set; }

	public override void Awake()
	{
		base.Awake();
		// Needs a VFXLaserRenderer in the hierarchy, since the next line reads its startColor
		// directly.
		this.laserRenderer = (Helper.FindComponent(this, typeof(VFXLaserRenderer), true) as VFXLaserRenderer);
		this.defaultLaserColor = this.laserRenderer.startColor;
		this.builtInLaser = (Laser)Helper.FindComponent(this.laserRenderer.transform, typeof(Laser), true);
		this.weaponChargeVFX = Helper.FindTransform(base.transform, "VFX_MothershipDrone_WeaponCharge").GetComponent<VFXWeaponCharge>();
		this.weaponChargeVFX.SetCharge(false);
		this.physicCastColliderGo = Helper.FindTransform(base.transform, "CastCollider").gameObject;
	}

	public override void Start()
	{
		base.Start();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void OnGameReset()
	{
		// Resets with immediate=true before the base reset runs, so the drone returns to its
		// initial pose with a full shield whether it was alive or dead.
		this.ResetDrone(true);
		base.OnGameReset();
	}

	public override void Update()
	{
		base.Update();
		// A negative timer means no respawn is pending. Die arms it with respawnDuration (10 by
		// default), and ResetDrone(false) runs on the first frame it drops to zero or below.
		if (this.respawnTimer > 0f)
		{
			this.respawnTimer -= Time.deltaTime;
			if (this.respawnTimer <= 0f)
			{
				this.ResetDrone(false);
			}
		}
	}

	public override void PhaseDidChange()
	{
		base.PhaseDidChange();
	}

	public void ResetDrone(bool immediate = false)
	{
		if (immediate)
		{
			base.Warp(this.initialPosition);
			base.transform.rotation = this.initialRotation;
		}
		else
		{
			// A living drone reset this way keeps its position and only gets the refill and flag
			// resets below.
			if (this._shieldHp <= 0f)
			{
				Vector3 from = this.initialPosition;
				// Points from the player's initial position through the drone's, so candidates lie
				// on the far side from where the player started. If both positions coincide,
				// Normalize gives a zero vector and every candidate equals initialPosition.
				Vector3 a = this.initialPosition - UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().pawnController.initialPosition;
				a.Normalize();
				// Tries distances 50, 70, … 330 (15 samples). The first that lands on the NPC nav
				// mesh within 10 units and lies outside the field of view wins; if none does, the
				// drone warps to initialPosition.
				for (int i = 50; i < 350; i += 20)
				{
					Vector3 to = this.initialPosition + (float)i * a;
					NavMeshHit navMeshHit;
					if (NavMesh.SamplePosition(to, out navMeshHit, 10f, UnitySingleton<NavMeshManager>.Instance.GetDefaultWalkableNPCNavMeshLayers(this.aiPawn)) && !Helper.IsPositionInFieldOfView(navMeshHit.position))
					{
						from = navMeshHit.position;
						break;
					}
				}
				base.Warp(from);
			}
		}
		this.respawnTimer = -1f;
		this._shieldHp = this.shieldHPMax;
		this.shouldPlayAttackPattern = false;
		this.shouldInterruptAttackPattern = false;
		this.SetAIPawnColliderActive(true);
		base.SetAnimTrigger(UnitySingleton<HashManager>.Instance.TMinionSpawn);
	}

	public void RequestAttackPattern(string patternName)
	{
		if (this._shieldHp > 0f)
		{
			// Ignored while dead, or while a non-idle pattern is playing.
			if (this.currentPlayedPattern == null || this.currentPlayedPattern.patternType == BossPhase.EPatternType.Idle)
			{
				// Moves the transform directly, unlike ResetDrone, which uses Warp.
				base.transform.position = this.initialPosition;
				this.shouldPlayAttackPattern = true;
				this.attackPatternToPlay = patternName;
			}
		}
	}

	public void InterruptDronePattern()
	{
		if (this.shouldPlayAttackPattern)
		{
			this.shouldPlayAttackPattern = false;
			// If the requested pattern has not started, clearing the flag simply cancels it; if it
			// is already playing, the interrupt flag is raised too.
			if (this.currentPlayedPattern != null && this.currentPlayedPattern.patternName.Equals(this.attackPatternToPlay))
			{
				this.shouldInterruptAttackPattern = true;
			}
		}
	}

	public override bool HasCCM()
	{
		return false;
	}

	public override bool IsMainEnemy()
	{
		return false;
	}

	public override bool ShouldReceiveHPDamages()
	{
		return false;
	}

	public override void ReceiveDamages(float damage, HitResolution hitResolution)
	{
		// hitResolution is not used. With maxHp 30, hits of 12 leave 18, then 6, then -6, which
		// calls Die; further hits are ignored until ResetDrone refills the shield.
		if (this._shieldHp > 0f)
		{
			this._shieldHp -= damage;
			if (this._shieldHp <= 0f)
			{
				this.Die();
			}
		}
	}

	public override void Die()
	{
		// base.Die is not called, so the drone stays in the scene with its colliders off until the
		// countdown resets it.
		base.SetAnimTrigger(UnitySingleton<HashManager>.Instance.TMinionDie);
		this.SetAIPawnColliderActive(false);
		this.respawnTimer = this.respawnDuration;
	}

	public override void SetAIPawnColliderActive(bool active)
	{
		this.physicCastColliderGo.SetActive(active);
		base.SetAIPawnColliderActive(active);
	}

	public void PlaySpecialPattern(NPCMothershipDronePawnController.EMothershipDroneSpecialPattern patternId)
	{
		this.currentSpecialPattern = patternId;
		// The id is set before the trigger so the trigger is raised with the new value already in
		// place.
		base.SetAnimParameter(UnitySingleton<HashManager>.Instance.PSpecialPatternId, (int)this.currentSpecialPattern);
		base.SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
	}

	protected override void CreateMoveEnumsDict()
	{
		this._movesEnums = new Dictionary<string, Enum>();
		// Keys are member names, None included. All members have distinct values here; an alias
		// sharing a value would make Add throw.
		foreach (object obj in Enum.GetValues(typeof(NPCMothershipDronePawnController.EMothershipDroneSpecialPattern)))
		{
			Enum value = (Enum)obj;
			this._movesEnums.Add(value.ToString(), value);
		}
	}

	public override bool PlaySpecialPattern(string enumName)
	{
		NPCMothershipDronePawnController.EMothershipDroneSpecialPattern emothershipDroneSpecialPattern = NPCMothershipDronePawnController.EMothershipDroneSpecialPattern.None;
		try
		{
			// An unknown name lands in the catch and leaves None, so the method returns false, as
			// it also does for "None".
			emothershipDroneSpecialPattern = (NPCMothershipDronePawnController.EMothershipDroneSpecialPattern)this.movesEnums[enumName];
		}
		catch
		{
			Debug.LogWarning("Error while parsing " + enumName);
		}
		if (emothershipDroneSpecialPattern != NPCMothershipDronePawnController.EMothershipDroneSpecialPattern.None)
		{
			// Runs while currentSpecialPattern still holds the previous id.
			this.CheckCurrentSpecialPatternForNextSpecialPattern(enumName);
			this.PlaySpecialPattern(emothershipDroneSpecialPattern);
			return true;
		}
		return false;
	}

	public override void StopSpecialPattern()
	{
		base.StopSpecialPattern();
		this.currentSpecialPattern = NPCMothershipDronePawnController.EMothershipDroneSpecialPattern.None;
	}

	public override bool CanFly()
	{
		return true;
	}

	public float respawnDuration = 10f;

	/// <summary>
	/// Holds -1 whenever no respawn is pending.
	/// </summary>
	private float respawnTimer = -1f;

	public int maxHp;

	private GameObject physicCastColliderGo;
}
