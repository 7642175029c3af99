/*
 * Keeps the registry of live arena projectiles and drives their per-frame update. Projectiles
 * enter and leave activeProjectiles through the activation event. Player-owned ones are also
 * tracked as active or, while projectiles are frozen, in a capped frozen list; intro-animation and
 * heal-pickup projectiles have lists of their own. Update runs only in the arena state: it sweeps
 * heal pickups against the player, advances a shared validity-check schedule and calls
 * ShootableUpdate on every active projectile. Other code queries it for imminent hits on the boss,
 * nearby projectiles and overlaps, and several game events destroy all active projectiles.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActiveProjectilesManager : UnitySingleton<ActiveProjectilesManager>
{
	/// <summary>
	/// Seconds between validity-check ticks; Update raises projectileValidityTestEnable for one
	/// frame each time this much time has built up.
	/// </summary>
	public const float ProjectileValidtyCheckRateTime = 0.25f;

	public List<Projectile> activeProjectiles { get; private set; }
	public List<Projectile> frozenMCProjectiles { get; private set; }
	public List<Projectile> projectilesPlayingIntroAnimation { get; private set; }

	public List<Projectile> activeMCProjectiles { get; private set; } // Set of projectile owned by player 

	//cache for the imminent hit casts
	int layerMask = -1;

	bool debugLog;
	/// <summary>
	/// Per-target cached results of GetImminentHitsOnBoss for the boss body, left and right side
	/// colliders, reused until that target's time in noTestTimers has passed.
	/// </summary>
	Dictionary<AIPawn, ImminentHit> currentTargetHits;
	Dictionary<AIPawn, ImminentHit> currentRightHits;
	Dictionary<AIPawn, ImminentHit> currentLeftHits;
	/// <summary>
	/// Per-target time after which imminent hits are recomputed; a value of -1 forces a recompute
	/// on the next query.
	/// </summary>
	Dictionary<AIPawn, float> noTestTimers;
	float noTestDuration = 0.05f;
	PlayerPawn player;
	/// <summary>
	/// Player position at the previous arena frame, used as the start of the heal-pickup sweep.
	/// </summary>
	Vector3 oldPlayerPos;
	Vector3 oldStart = new Vector3();
	ProjectileSettings projSettings;
	/// <summary>
	/// Projectiles currently acting as heal pickups, added by HealPickupStart and removed by
	/// HealPickupOver.
	/// </summary>
	List<Projectile> healPickups = new List<Projectile>();

	//projectile validity check frame update optimisation variables
	float validityCheckTimer;
	/// <summary>
	/// True only during the frame in which a validity-check tick fires.
	/// </summary>
	public static bool projectileValidityTestEnable = false;
	public static int projectileValidityTestDestroyCount = 0;

	public override void Init()
	{
		currentTargetHits = new Dictionary<AIPawn, ImminentHit>();
		currentRightHits = new Dictionary<AIPawn, ImminentHit>();
		currentLeftHits = new Dictionary<AIPawn, ImminentHit>();
		noTestTimers = new Dictionary<AIPawn, float>();
		// The difficulty enum value indexes the pool profile's per-difficulty projectile cap,
		// which becomes the initial list capacity; a cap of 0 falls back to 1024.
		int index = (int)GameManager.Instance.CurrentDifficulty;
		int maxSize = PoolSceneProfile.Instance.GetMaxProjectileCount(index);
		if (maxSize == 0)
		{
			maxSize = 1024;
		}
		activeProjectiles = new List<Projectile>(maxSize);
		activeMCProjectiles = new List<Projectile>(128);
		frozenMCProjectiles = new List<Projectile>(128);
		projectilesPlayingIntroAnimation = new List<Projectile>();

		// Each handler subscribed here is unsubscribed in OnDestroy, so both lists must be changed
		// together.
		GameEventManager.OnProjectileActivated += HandleOnProjectileActivated;
		GameEventManager.OnProjectileIntroAnimation += OnProjectileIntroAnimation;
		GameEventManager.OnCloseCombatModeChange += OnCloseCombatModeChange;
		GameEventManager.OnInGameSequenceStart += OnInGameSequenceStart;
		GameEventManager.OnRegenFullHP += OnRegenFullHP;
		GameEventManager.OnProjectilesFrozen += HandleOnProjectilesFrozen;
		GameEventManager.OnGameReset += HandleOnGameReset;
		GameEventManager.OnChangeGameState += OnChangeGameState;

		player = PawnManager.Instance.GetPlayerPawn(GameState.Arena);
		projSettings = Tweakables.instance.projectileSettings;

		// Starting at -1 makes the first tick advance the shared frame counter to 0.
		Projectile.validityCheckCurrentFrame = -1;
		Projectile.validityCheckCurrentGroupIndex = 0;
		validityCheckTimer = 0;
		projectileValidityTestDestroyCount = 0;

		base.Init();
	}

	private void Start()
	{
		if (!ProjectileArenaCenter.IsAvailable())
		{
			Debug.LogWarning("The projectile validity optimization is not available in this game (the projectile arena center is not set)", null);
		}
	}

	void OnDestroy()
	{
		GameEventManager.OnProjectileActivated -= HandleOnProjectileActivated;
		GameEventManager.OnProjectileIntroAnimation -= OnProjectileIntroAnimation;
		GameEventManager.OnCloseCombatModeChange -= OnCloseCombatModeChange;
		GameEventManager.OnInGameSequenceStart -= OnInGameSequenceStart;
		GameEventManager.OnRegenFullHP -= OnRegenFullHP;
		GameEventManager.OnProjectilesFrozen -= HandleOnProjectilesFrozen;
		GameEventManager.OnGameReset -= HandleOnGameReset;
		GameEventManager.OnChangeGameState -= OnChangeGameState;
	}

	private void HandleOnGameReset()
	{
		noTestTimers.Clear();
		currentTargetHits.Clear();
		currentRightHits.Clear();
		currentLeftHits.Clear();
	}

	void Update()
	{
		// Outside the arena nothing is updated, oldPlayerPos included.
		if (GameManager.Instance.gameState != GameState.Arena) { return; }

		// Must run before oldPlayerPos is overwritten, because the sweep covers the movement since
		// the previous arena frame.
		CheckHealPickupsPlayerCollision();
		oldPlayerPos = player.transform.position;

		// Update projectile damage efficiently
		validityCheckTimer += Time.deltaTime;
		if (validityCheckTimer >= ProjectileValidtyCheckRateTime)
		{
			projectileValidityTestEnable = true;
			// Cycles through 0 to 9, one step per tick, so a counter at 9 wraps to 0 on the next
			// tick.
			Projectile.validityCheckCurrentFrame++;
			Projectile.validityCheckCurrentFrame %= 10;
			validityCheckTimer = 0;
		}
		else
		{
			projectileValidityTestEnable = false;
		}

		for (int i = 0; i < activeProjectiles.Count; i++)
		{
			activeProjectiles[i].ShootableUpdate();
		}

	}

	void CheckHealPickupsPlayerCollision()
	{
		// Pickups are only collected while the player is dodging or doing a sword charge attack.
		if (healPickups.Count <= 0 || !(player.pawnStateController.currentState.IsDodging() || player.pawnStateController.currentState.IsSwordChargeAttack())) { return; }

		Vector3 from, to, delta;
		Projectile proj;
		RaycastHit[] hits;

		// The sweep uses a capsule eight times wider than the character controller.
		float radius = player.characterController.radius * 8f;
		delta = player.transform.position - oldPlayerPos;
		// from and to are the bottom and top sphere centres of the controller capsule at the old
		// position; with height 2, radius 0.5 and centre (0,1,0) they sit 0.5 and 1.5 above it.
		from = oldPlayerPos + player.characterController.center + Vector3.up * (-player.characterController.height * 0.5f + player.characterController.radius);
		to = from + Vector3.up * (player.characterController.height - player.characterController.radius * 2f);

		// Sweeps along this frame's movement and returns only colliders on the projectile layer.
		hits = Physics.CapsuleCastAll(from, to, radius, delta.normalized, delta.magnitude, 1 << LayerMask.NameToLayer(NORRELIAStrings.layerProjectile));

		for (int i = 0; i < hits.Length; i++)
		{
			proj = hits[i].transform.GetComponent<Projectile>();
			if (proj != null
			&& proj.isCurrentlyHealPickup)
			{
				// Running the pickup's hit resolver on the player object is what applies the
				// pickup.
				proj.hitResolver.ProcessGameObject(player.gameObject);
			}
		}
	}

	public void HealPickupStart(Projectile proj)
	{
		healPickups.Add(proj);
	}

	public void HealPickupOver(Projectile proj)
	{
		healPickups.Remove(proj);
	}

	private void HandleOnProjectileActivated(Projectile p, bool active)
	{
		// Deactivation removes the projectile from each list it may be in; Remove does nothing for
		// a list that does not hold it.
		if (!active)
		{
			activeProjectiles.Remove(p);
			if (p.ownedByMC)
			{
				activeMCProjectiles.Remove(p);
				// A change in player projectiles resets the boss's imminent-hit timer, so the next
				// query recomputes instead of returning cached hits.
				if (noTestTimers.ContainsKey(PawnManager.Instance.GetBossPawn(GameState.Arena)))
				{
					noTestTimers[PawnManager.Instance.GetBossPawn(GameState.Arena)] = -1.0f;
				}
			}
			if (p.isFrozen)
			{
				frozenMCProjectiles.Remove(p);
			}
		}
		else if (active)
		{
			activeProjectiles.Add(p);
			if (p.ownedByMC)
			{
				if (noTestTimers.ContainsKey(PawnManager.Instance.GetBossPawn(GameState.Arena)))
				{
					noTestTimers[PawnManager.Instance.GetBossPawn(GameState.Arena)] = -1.0f;
				}
				// While projectiles are frozen, a new player projectile is frozen with pawn
				// collision off for 0.2 s and goes to the frozen list instead of
				// activeMCProjectiles.
				if (GameManager.Instance.frozenProjectiles)
				{
					p.DisablePawnCollision(0.2f);
					p.Freeze();
					frozenMCProjectiles.Add(p);
					// Past the cap, Destroy is called on the oldest frozen projectile, the first
					// entry.
					if (frozenMCProjectiles.Count > projSettings.maxFrozenMCProjectiles)
					{
						frozenMCProjectiles[0].Destroy();
					}
				}
				else
				{
					activeMCProjectiles.Add(p);
				}
			}
		}
	}

	private void OnProjectileIntroAnimation(Projectile p, bool start)
	{
		if (start)
		{
			projectilesPlayingIntroAnimation.Add(p);
		}
		else
		{
			projectilesPlayingIntroAnimation.Remove(p);
		}
	}

	/// <summary>
	/// Keeps activeMCProjectiles in step when a projectile changes side.
	/// </summary>
	public void OnMCProjectileOwnerChanged(Projectile p, bool ownedByMC)
	{
		if (ownedByMC)
		{
			activeMCProjectiles.Add(p);
		}
		else
		{
			activeMCProjectiles.Remove(p);
		}
	}

	/// <summary>
	/// Computes the closest incoming projectiles for the given characters, with the intent to predict which MC attack is playing
	/// </summary>
	public void GetImminentHitsOnBoss(AIPawn target, ref ImminentHit nextTargetHit, ref ImminentHit nextLeftHit, ref ImminentHit nextRightHit)
	{
		//Init variables
		float time = -1; //Time at which we need to update

		//Get currents variables
		if (noTestTimers.ContainsKey(target))
		{
			// A known target reads its next recompute time; a new target gets a timer but keeps
			// time at -1, so it is computed now.
			time = noTestTimers[target];
		}
		else
		{
			noTestTimers.Add(target, Time.time + noTestDuration);
		}

		if (!currentTargetHits.ContainsKey(target))
		{
			// The three per-target caches are created together, so checking one key covers all of
			// them.
			currentTargetHits.Add(target, ImminentHit.GetEmptyImminentHit());
			currentRightHits.Add(target, ImminentHit.GetEmptyImminentHit());
			currentLeftHits.Add(target, ImminentHit.GetEmptyImminentHit());
		}

		ImminentHit currentTargetHit = currentTargetHits[target];
		ImminentHit currentRightHit = currentRightHits[target];
		ImminentHit currentLeftHit = currentLeftHits[target];

		//If we don't need to update, pass some values and return
		if (time >= Time.time)
		{
			// Before the timer expires, the cached projectile and delay are copied into the
			// caller's objects and no casts run.
			nextTargetHit.projectile = currentTargetHit.projectile;
			nextTargetHit.sqrDelay = currentTargetHit.sqrDelay;

			nextLeftHit.projectile = currentLeftHit.projectile;
			nextLeftHit.sqrDelay = currentLeftHit.sqrDelay;

			nextRightHit.projectile = currentRightHit.projectile;
			nextRightHit.sqrDelay = currentRightHit.sqrDelay;
			return;
		}


		//Reset imminentHit before update
		currentTargetHit.Reset();
		currentLeftHit.Reset();
		currentRightHit.Reset();
		//Manually set the no test timer here in order to discard any early exit
		noTestTimers[target] = Time.time + noTestDuration;
		///////////////////////////////////////////////////////////////////////
		///COMPUTATION ////////////////////////////////////////////////////////
		///////////////////////////////////////////////////////////////////////

		if (layerMask < 0)
		{
			// The NPC-side layer mask is looked up on the first computation and kept in layerMask.
			layerMask = LayerMask.GetMask(NORRELIAStrings.layerNPCSide);
		}

		RaycastHit hitInfo = default(RaycastHit);
		for (int i = 0; i < activeProjectiles.Count; i++)
		{
			Projectile proj = activeProjectiles[i];

			// Test only the player's ones
			if (proj.owner != null && proj.ownedByMC)
			{
				// Projectiles with a sphere collider cast a sphere 1.2 times their radius along
				// their velocity; others cast a ray; both reach up to 100 units against the
				// NPC-side layer.
				bool isSphere = proj.sphereColliderRadius > 0;
				bool raycastRes = isSphere && Physics.SphereCast(proj.transform.position, proj.sphereColliderRadius * 1.2f, proj.mRigidbody.velocity, out hitInfo, 100f, layerMask)
					|| !isSphere && Physics.Raycast(proj.transform.position, proj.mRigidbody.velocity, out hitInfo, 100f, layerMask);

				if (raycastRes)
				{
					ImminentHit currentHit = null;
					ImminentHit currentHitSide = null;

					// The collider that was hit picks the slot to update (boss body, left side or
					// right side); hits on other colliders are ignored.
					if (hitInfo.collider.transform == target.sideColliders.bossColliderTransform)
					{
						// currentHit is the caller's object and currentHitSide the cached one;
						// both receive the same projectile and delay.
						currentHit = nextTargetHit;
						currentHitSide = currentTargetHit;
					}
					else if (hitInfo.collider.transform == target.sideColliders.leftColliderTransform)
					{
						currentHit = nextLeftHit;
						currentHitSide = currentLeftHit;
					}
					else if (hitInfo.collider.transform == target.sideColliders.rightColliderTransform)
					{
						currentHit = nextRightHit;
						currentHitSide = currentRightHit;
					}

					// Test if there is a hit and nearest
					if (currentHit != null)
					{
						float sqrSpeed = proj.mRigidbody.velocity.sqrMagnitude;
						// sqrDelay is the squared time to reach the target, (distance - 0.5)^2 /
						// speed^2, with squared speed floored at 0.01; at distance 10.5 and speed
						// 5 it is 100/25 = 4, that is 2 seconds.
						float sqrDelay = Helper.Square((proj.transform.position - target.transform.position).magnitude - 0.5f) / (sqrSpeed > 0.01f ? sqrSpeed : 0.01f);
						// The caller's objects are not reset here, so their incoming values take
						// part in this nearest-hit comparison.
						if (currentHit.projectile == null || currentHit.sqrDelay > sqrDelay)
						{
							currentHit.projectile = proj;
							currentHit.sqrDelay = sqrDelay;
							currentHitSide.projectile = proj;
							currentHitSide.sqrDelay = sqrDelay;
						}
					}
				}
				//Else, if don't hit any collider, check if we are overlapping
				else if (target.sideColliders.bossBoxCollider.bounds.Contains(proj.transform.position))
				{
					// A projectile that misses every cast but lies inside the boss box counts as
					// an immediate hit with delay 0, replacing any earlier choice.
					nextTargetHit.projectile = proj;
					nextTargetHit.sqrDelay = 0.0f;
					currentTargetHit.projectile = proj;
					currentTargetHit.sqrDelay = 0.0f;
				}
			}
		}
	}

	/// <summary>
	/// Shared result buffer for GetCloseProjectiles, reused and cleared on every call.
	/// </summary>
	List<Projectile> closeProjectiles;

	/// <summary>
	/// Returns all the projectiles which are currently close to the given Pawn.
	/// </summary>
	public List<Projectile> GetCloseProjectiles(AIPawn pawn, float maxDistance, List<Projectile> excludedProjectiles = null)
	{
		// The returned list is this buffer, so its contents change on the next call.
		if (closeProjectiles == null)
		{
			closeProjectiles = new List<Projectile>();
		}
		else
		{
			closeProjectiles.Clear();
		}
		// Distances are compared squared to avoid square roots.
		float sqrMaxDistance = maxDistance * maxDistance;
		for (int i = 0; i < activeProjectiles.Count; ++i)
		{
			Projectile proj = activeProjectiles[i];
			/// Skip if we have the projectile in our blacklist
			if (excludedProjectiles != null &&
				excludedProjectiles.Contains(proj))
			{
				continue;
			}
			if ((proj.transform.position - pawn.transform.position).sqrMagnitude <= sqrMaxDistance)
			{
				closeProjectiles.Add(proj);
			}
		}
		return closeProjectiles;
	}

	/// <summary>
	/// Leaving the arena destroys every active and intro-animation projectile.
	/// </summary>
	private void OnChangeGameState(GameState previous, GameState current)
	{
		if (previous == GameState.Arena)
		{
			DestroyAllActiveProjectiles(false, false);
		}
	}

	private void OnCloseCombatModeChange(bool bOn)
	{
		DestroyAllActiveProjectiles(false, false);
	}
	private void OnInGameSequenceStart(GameSequenceType sequenceType)
	{
		// The start of an in-game sequence keeps frozen projectiles and destroys the others.
		DestroyAllActiveProjectiles(true, false);
	}
	void OnRegenFullHP(float floatValue)
	{
		var bossAI = PawnManager.Instance.GetBossPawn(GameState.Arena).aiPawnController;
		// Projectiles are cleared on a full HP regen only when the boss AI asks for it.
		if (bossAI.ShouldProjectilesBeDestroyedAtMCDeath())
		{
			DestroyAllActiveProjectiles(false, false);
		}
	}

	void HandleOnProjectilesFrozen(bool boolValue)
	{
		if (boolValue)
		{
			// Every active projectile is frozen, but only player-owned ones enter
			// frozenMCProjectiles.
			for (int i = activeProjectiles.Count - 1; i >= 0; i--)
			{
				if (activeProjectiles[i].ownedByMC)
				{
					frozenMCProjectiles.Add(activeProjectiles[i]);
				}
				activeProjectiles[i].Freeze();
			}
			//Make space : Remove the oldest one
			if (frozenMCProjectiles.Count > projSettings.maxFrozenMCProjectiles)
			{
				// The oldest entries sit at the front; with a cap of 10 and 13 entries, the first
				// 3 are destroyed. GetRange copies them, so the loop is unaffected if Destroy
				// changes frozenMCProjectiles.
				int numProjToDestroy = frozenMCProjectiles.Count - projSettings.maxFrozenMCProjectiles;
				List<Projectile> projToDestroy = frozenMCProjectiles.GetRange(0, numProjToDestroy);
				for (int j = 0; j < numProjToDestroy; j++)
				{
					projToDestroy[j].Destroy();
				}
			}
		}
	}

	public void DestroyAllActiveProjectiles(bool ignoreFrozen = false, bool ignoreMCProjectiles = false)
	{
		// Iterating from the end keeps the loop valid if destroying a projectile removes it from
		// this list.
		for (int i = activeProjectiles.Count - 1; i >= 0; i--)
		{
			if (activeProjectiles[i].isFrozen && ignoreFrozen) { continue; }
			if (ignoreMCProjectiles && activeMCProjectiles.Contains(activeProjectiles[i])) { continue; }
			activeProjectiles[i].Destroy();
		}
		// Intro-animation projectiles are destroyed whatever the flags say.
		for (int i = projectilesPlayingIntroAnimation.Count - 1; i >= 0; i--)
		{
			projectilesPlayingIntroAnimation[i].Destroy();
		}
		GameEventManager.RemoveProjectileTrails();
	}

	/// <summary>
	/// Checks whether a projectile attacks overlaps with a projectiles.
	/// </summary>
	public bool IsOverlappingProjectile(Projectile proj)
	{
		/// Computes the square minimum distance before overlapping
		/// WARNING: We do not take into consideration the SphereColliders's centers
		{
			float sqrDist;
			float sqrOverlapDistance;

			for (int i = 0; i < activeProjectiles.Count; i++)
			{
				if (activeProjectiles[i] == proj)
				{
					continue;
				}
				// Projectiles with collision detection turned off are never counted as
				// overlapping.
				if (activeProjectiles[i].mRigidbody.detectCollisions)
				{
					sqrDist = (proj.transform.position - activeProjectiles[i].transform.position).sqrMagnitude;
					// The overlap distance is the sum of both radii scaled by
					// overlapSystemRadiusRatio, then squared; radii 1 and 0.5 with ratio 0.8 give
					// 1.2, so 1.44, and a squared distance of 1 overlaps.
					sqrOverlapDistance = (proj.radiusSize + activeProjectiles[i].radiusSize) * projSettings.overlapSystemRadiusRatio;
					sqrOverlapDistance *= sqrOverlapDistance;
					if (sqrDist < sqrOverlapDistance)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
}
