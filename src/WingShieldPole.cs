/*
 * A damageable shield pole that only player hits can hurt. At zero HP it plays its destruction
 * VFX, raises WingShieldPoleDestroyed and deactivates. WingShield counts that event, and every
 * other pole that is still alive and active refills to full HP on it. Game resets and regens
 * restore HP and the VFX.
 */
using System;
using UnityEngine;

public class WingShieldPole : DontDestroyOnKillDamageable
{
	#region Events

	public event Action OnPoleDamaged;

	#endregion


	public bool shieldDestroyed;

	public WingShieldPoleVFX vfx;

	public override void Awake()
	{
		base.Awake();
		// Runs after base.Awake, so on Easy difficulty it replaces the maxHP set there.
		if (GameManager.Instance.CurrentDifficulty == GameDifficulty.Easy)
			maxHP = Tweakables.instance.npcSettings.wingPoleEasyMaxHP;

		GameEventManager.OnWingShieldPoleDestroyed += OnWingShieldPoleDestroyed;
	}

	public override void OnDestroy()
	{
		base.OnDestroy ();
		GameEventManager.OnWingShieldPoleDestroyed -= OnWingShieldPoleDestroyed;
	}
	

	public void OnShieldDestroy()
	{
	}

	protected override void OnGameReset()
	{
		base.OnGameReset();
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}

		GiveFullHP();
		vfx.Regen(maxHP);
	}

	void HandleOnRegenFullHP(float floatValue)
	{
		GiveFullHP();
		vfx.Regen(maxHP);
	}

	public void OnRegenGiveFullHP()
	{
		GiveFullHP();
		vfx.Regen(maxHP);
	}

	void OnWingShieldPoleDestroyed(GameObject go)
	{
		if (go != gameObject && hp > 0 && gameObject.activeInHierarchy)
		{
			GiveFullHP();
			vfx.TriggerHit(hp);
		}
	}


	public override EDamage ApplyDamage(ref HitResolution hitResolution)
	{
		if (hitResolution.instigatorPawnOwner != null)
		{

			// A hit whose instigator pawn is not the player is ignored. Otherwise sword hits
			// always apply, and other hits apply only from a projectile whose owner is the player
			// pawn.
			if (!hitResolution.instigatorPawnOwner.IsPlayer())
			{
				return EDamage.None;
			}
		}

		if (hitResolution.hitProperties.type == HitProperties.EHitType.Sword)
		{
			return ApplyDamageDirect (hitResolution.hitProperties.hitDamage, Helper.GetFloatDamageModifier(hitResolution), hitResolution);
		}
		else
		{
			Projectile projectile = hitResolution.instigatorGOO as Projectile;

			if (projectile != null)
			{
				if (projectile.owner.isPawn && projectile.owner.pawn.IsPlayer())
				{
					return ApplyDamageDirect (hitResolution.hitProperties.hitDamage, Helper.GetFloatDamageModifier(hitResolution), hitResolution);
				}
			}
		}
		return EDamage.None;
	}

	public override void ApplyDamageDirect(float damage, HitResolution hitResolution)
	{
		// HP can go below zero. The VFX is updated before the damage listeners and the destroyed
		// event run.
		hp -= damage;
		vfx.TriggerHit(hp);

		if (OnPoleDamaged != null)
			OnPoleDamaged();

		if (hp <= 0)
		{
			vfx.TriggerDestruction();
			GameEventManager.WingShieldPoleDestroyed(gameObject);
			gameObject.SetActive(false);
		}
	}
	
	
	public override void OnEnable()
	{
		base.OnEnable ();
		// Each enable replays the spawn VFX at full HP.
		vfx.TriggerSpawn(maxHP);
	}
}
