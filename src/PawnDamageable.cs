using UnityEngine;

public class PawnDamageable : Damageable
{
	private bool hasAlreadyBeenHit = false;

	public Pawn pawn
	{
		get;
		set;
	}

	private bool ignoreSwordHitOnMCIfNotInStrongside = true;

	public override void Awake ()
	{
		base.Awake ();
		pawn = Helper.FindComponent (transform, typeof(Pawn), false) as Pawn;
	}

	public override bool CanBeMCTarget ()
	{
		return pawn.IsEnemy() && pawn.pawnController.CanBeAutoAimed();
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
	}

	public override void OnDisable ()
	{
		base.OnDisable ();
	}

	void LateUpdate()
	{
		// Reset every frame, so only hits landing in the same frame count as already hit.
		hasAlreadyBeenHit = false;
	}
	
	public override EDamage ApplyDamage(ref HitResolution hitResolution)
	{
		EDamage damage = hitResolution.hitProperties.hitDamage;
		if (pawn && pawn.pawnController)
		{
			damage = pawn.pawnController.ProcessDamageResolution(ref hitResolution);

			// Making this a special case for player pawn
			// Player pawn should be able to receive multiple hits while beeing invincible
			if (pawn.IsPlayer())
			{
				// Skip bullet from the sword (case when a sword hit, and a bullet comes right after and should be ignored)
				if (hasAlreadyBeenHit && !hitResolution.parried && (hitResolution.hitProperties.type == HitProperties.EHitType.Bullet || hitResolution.hitProperties.type == HitProperties.EHitType.AoE))
				{
					// A bullet or AoE arriving in the same frame as an earlier hit on the player
					// is dropped, unless it was parried.
					hitResolution.ignore = true;
					damage = EDamage.None;
				}
			}

			// A hit is ignored when the pawn recovers from a hit and it was not parried, when the
			// player is in fury or dodge, when an enemy sword hits a non-enemy outside that
			// enemy's strongside, or when ignore-hits mode is on.
			if (pawn.pawnController.hitRecoverMode && !hitResolution.parried || (pawn.IsPlayer() && (pawn.playerPawn.playerPawnController.furyMode || pawn.playerPawn.playerPawnController.dodgeStateOn))
			    || ( ignoreSwordHitOnMCIfNotInStrongside && !pawn.IsEnemy() && hitResolution.hitProperties.type == HitProperties.EHitType.Sword
			        && hitResolution.instigatorPawnOwner.IsEnemy() 
			        && !(hitResolution.instigatorPawnOwner.pawnController as AIPawnController).IsPlayerInStrongside(true) )
			    || pawn.ignoreHitsMode)
			{
				hitResolution.ignore = true;
				damage = EDamage.None;
			}
		}

		if (damage > 0)
		{
			ApplyDamageDirect(damage, Helper.GetFloatDamageModifier(hitResolution), hitResolution);
		}

		// Hit VFX only plays on enemies that actually took damage; bullets show red, other hits
		// yellow.
		if (pawn.IsEnemy() && damage > 0)
		{
			GameEventManager.StartVFX((hitResolution.hitProperties.type == HitProperties.EHitType.Bullet) ? VFXTrigger.VFXTriggerEvent.ReceiveHitBullet : VFXTrigger.VFXTriggerEvent.ReceiveHitSlash, pawn.gameObject);
		}

		// Set even on ignored hits, so a following bullet in the same frame is still skipped.
		hasAlreadyBeenHit = true;
		return damage;
	}
	
	public override void ApplyDamageDirect(float damage, HitResolution hitResolution)
	{
		if (damage > 0f)
		{
			// The controller gets the damage even in god mode or when an enemy refuses HP loss.
			pawn.pawnController.ReceiveDamages(damage,hitResolution);
		}

		if (!pawn.godMode)
		{
			// Enemies only lose HP when their AI controller allows it.
			if (!pawn.IsEnemy() || pawn.aiPawn.aiPawnController.ShouldReceiveHPDamages())
			{
				base.ApplyDamageDirect(damage, hitResolution);
			}
		}

	}

	protected override bool ShouldDestroyOnKill ()
	{
		// Not destroying Pawn object on kill, it's just that PawnController receive the death event and should manage the lifetime of the pawn
		return false;
	}
}
