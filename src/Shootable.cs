/*
 * Base for fired objects: Trigger resets remaining life to maxLifeTime, and each ShootableUpdate
 * counts it down by frame time unless it is positive infinity. SetOwner takes the ignore layer
 * mask from a pawn owner, puts the object on the MC projectile layer for a PlayerPawn owner or on
 * the NPC projectile layer otherwise, and records an AI owner's current move name as the pattern.
 * That pattern and the owner pawn are written into hit resolutions.
 */
using System.Collections.Generic;
using UnityEngine;

public class Shootable : GameplayObjectOwner, ICollisionable
{
	public GameplayObjectOwner owner;
	public float maxLifeTime;
	public float remainingLifeTime
	{
		get;
		protected set;
	}

	private string ownerPattern;
	public string OwnerPattern
	{
		get { return ownerPattern; }
		set { ownerPattern = value; }
	}

	public HitResolver hitResolver
	{
		get;
		set;
	}
	public List<ShootableProperty> properties = new List<ShootableProperty>();
	protected LayerMask ignoreLayerMask = 0;

	public LayerMask GetIgnoreLayerMask()
	{
		return ignoreLayerMask;
	}

	protected static int _layerProjectileNPC = -1;
	protected static int _layerProjectileMC = -1;

	public override void Awake()
	{
		base.Awake();
		hitResolver = Helper.FindComponent(this, typeof(HitResolver), false) as HitResolver;

		// Layer ids are static and looked up once, by the first Awake of any Shootable.
		if (_layerProjectileNPC == -1)
		{
			_layerProjectileNPC = LayerMask.NameToLayer(NORRELIAStrings.layerProjectile);
		}
		if (_layerProjectileMC == -1)
		{
			_layerProjectileMC = LayerMask.NameToLayer(NORRELIAStrings.layerProjectileMC);
		}
	}

	public virtual void ShootableUpdate()
	{
		// Positive infinity marks an endless lifetime that never decreases.
		if (remainingLifeTime != float.PositiveInfinity)
		{
			remainingLifeTime -= Time.deltaTime;
		}
	}

	public virtual void Trigger()
	{
		remainingLifeTime = maxLifeTime;
	}

	public virtual void SetOwner(GameplayObjectOwner newOwner, bool init = false)
	{
		// A null owner leaves the previous owner, mask, layer and pattern unchanged.
		if (newOwner == null)
		{
			return;
		}
		owner = newOwner;
		if (owner.isPawn)
		{
			ignoreLayerMask = Helper.GetPawnLayerMask(owner.pawn);
		}
		else
		{
			ignoreLayerMask = 0;
		}
		if (newOwner as PlayerPawn)
		{
			if (gameObject.layer != _layerProjectileMC)
			{
				Helper.SetLayers(gameObject, _layerProjectileMC);
			}
		}
		else
		{
			if (gameObject.layer != _layerProjectileNPC)
			{
				Helper.SetLayers(gameObject, _layerProjectileNPC);
			}

			// Owners that are not AI pawns, or AI pawns with no controller or no playing move, get
			// UNKNOWN.
			if (newOwner as AIPawn && (newOwner as AIPawn).aiPawnController != null && (newOwner as AIPawn).aiPawnController.currentPlayedMove != null)
			{
				ownerPattern = (newOwner as AIPawn).aiPawnController.currentPlayedMove.moveName;
			}
			else
			{
				ownerPattern = "UNKNOWN";
			}
		}
    }

	public override void FillHitResolutionInstigatorInfo(ref HitResolution hitResolution)
	{
		base.FillHitResolutionInstigatorInfo(ref hitResolution);

		if (owner)
		{
			hitResolution.instigatorPawnOwner = owner.pawn;
		}
		hitResolution.instigatorMove = OwnerPattern;
	}
}
