/*
 * Drives a boss's minions: ambient spawning toward per-level target counts, timed swarms, scripted
 * placement at named waypoints, an attack cycle that hands attacks to one minion at a time, and
 * synchronized clone patterns. Update is the single driver. A running synchronized pattern
 * suppresses everything else; otherwise Update reshuffles offscreen minions, drains the swarm
 * queue, toggles attack and rest modes, fires attacks and, unless paused, runs the ambient spawn
 * timer. Every spawn goes through SpawnPreciseMinion, which picks a position from ten angular
 * zones around the player when none is given and records the minion in currentMinions and the
 * per-level counts. The destroyed-minion event undoes that bookkeeping, and subclasses change
 * pooling and initialisation through three virtual hooks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCMinionsManager : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// One of ten 36-degree sectors around the player, used to spread minions out.
	/// FillZonesAroundMC rebuilds minionsAmount and hasRoom, and GetBestEmptyPositionAroundMC also
	/// clears hasRoom when it finds no usable point in the sector.
	/// </summary>
	private class AroundMCZone
	{
		public Vector3 absoluteDirection;

		public float angle;

		public int minionsAmount;

		public bool hasRoom;
	}

	private float swarmSpawnTimer = -1f;

	/// <summary>
	/// Delay before the next ambient spawn. It only counts down while it is positive and
	/// spawningAmbiantMinions is set, and it is set back to -1 when it fires.
	/// </summary>
	private float minionSpawnTimer = -1f;

	/// <summary>
	/// Countdown that starts when a minion is destroyed while ambient spawning is off. When it
	/// crosses below zero, ambient spawning is switched back on; its initial -1 keeps it inactive.
	/// </summary>
	private float noAmbiantSpawnTimer = -1f;

	/// <summary>
	/// Length of the current attack or rest mode. Starting at -1 makes the first Update switch
	/// attackMode to true.
	/// </summary>
	private float modeTimer = -1f;

	/// <summary>
	/// Countdown to the next minion attack. It only runs while it is positive and attackMode is
	/// set, and it stays at or below zero while the last attacker has not released its turn.
	/// </summary>
	private float minionAttackTimer = -1f;

	private const float minionsFormationCheckDelay = 0.5f;

	/// <summary>
	/// Time of the last zone refresh. Both the 0.5 s formation check in Update and the 0.2 s
	/// staleness check in GetSpawnPosition read it, so a refresh by either one delays the other.
	/// </summary>
	private float lastZonesAroundMCUpdateDate = -1f;

	/// <summary>
	/// Kept as a float so the angle arithmetic divides in floating point; int loop counters are
	/// compared against it.
	/// </summary>
	private const float zonesAmount = 10f;

	/// <summary>
	/// Number of angles tried inside a zone when searching for a spawn point. With 5, the ratios
	/// are -0.9, -0.45, 0, 0.45 and 0.9 of the zone's half-width.
	/// </summary>
	private const int angleTestAmount = 5;

	public GameObject[] minionPrefabs;

	[HideInInspector]
	public List<BossMinion> currentMinions;

	/// <summary>
	/// Living minions per level, indexed by level and sized to GetMaxLevel()+1 in Start. A spawn
	/// increments the entry and the destroyed-minion event decrements it.
	/// </summary>
	private List<int> currentMinionsAmount = null;

	protected AIPawnController controller;

	/// <summary>
	/// Pending swarm spawns, one entry per minion holding its level. Update spawns one random entry
	/// every swarmSpawnDelay.
	/// </summary>
	private List<int> swarmToSpawn = null;

	/// <summary>
	/// Target count per level for ambient spawning. When it is empty, pause and resume skip their
	/// kill and timer work.
	/// </summary>
	private List<int> assignedMinionsAmount = null;

	private bool spawningAmbiantMinions = false;

	private bool attackMode = false;

	private BossMinion lastAttackingMinion = null;

	private bool paused = false;

	/// <summary>
	/// Minions that FillZonesAroundMC found far away, out of view and movable.
	/// CheckMinionsFormation warps them back near the player.
	/// </summary>
	private List<BossMinion> offscreenMinions = null;

	private List<AroundMCZone> zonesAroundMC = null;

	/// <summary>
	/// Working copy of the teleport destinations. Each use removes an entry, so no two minions in
	/// one call share a waypoint.
	/// </summary>
	private List<string> copiedDestinations = null;

	/// <summary>
	/// Scratch lists reused by several methods to avoid allocations. Each user clears the list
	/// first and is done with it before returning.
	/// </summary>
	private List<int> bufferIntList = null;

	private List<BossMinion> bufferBossMinionList = null;

	private bool isDoingSynchronizedPattern;

	/// <summary>
	/// Seconds between successive clone launches during a synchronized pattern.
	/// </summary>
	private float patternDelay;

	private float patternTimer;

	/// <summary>
	/// Subscribes to minion destruction and builds the zone ring: zone i points 36*i degrees about
	/// the up axis from forward, so the ten zones cover the full circle. Because GetMaxLevel is
	/// virtual, a subclass's override sizes the per-level counts.
	/// </summary>
	protected virtual void Start()
	{
		GameEventManager.OnBossMinionDestroyed += HandleOnBossMinionDestroyed;
		currentMinions = new List<BossMinion>(30);
		currentMinionsAmount = new List<int>(30);
		for (int level = 0; level <= GetMaxLevel(); level++)
		{
			currentMinionsAmount.Add(0);
		}
		assignedMinionsAmount = new List<int>(30);
		swarmToSpawn = new List<int>(30);
		controller = GetComponent<AIPawnController>();
		copiedDestinations = new List<string>(10);
		offscreenMinions = new List<BossMinion>(30);
		zonesAroundMC = new List<AroundMCZone>(10);
		float zoneAngle = 360f / zonesAmount;
		for (int zoneIndex = 0; zoneIndex < zonesAmount; zoneIndex++)
		{
			AroundMCZone zone = new AroundMCZone();
			zone.absoluteDirection = Quaternion.AngleAxis(360f * zoneIndex / zonesAmount, Vector3.up) * Vector3.forward;
			zone.angle = zoneAngle;
			zonesAroundMC.Add(zone);
		}
		bufferIntList = new List<int>(100);
		bufferBossMinionList = new List<BossMinion>(30);
	}

	/// <summary>
	/// Unsubscribes so the static event stops calling into a destroyed manager.
	/// </summary>
	private void OnDestroy()
	{
		GameEventManager.OnBossMinionDestroyed -= HandleOnBossMinionDestroyed;
	}

	/// <summary>
	/// Drops pending swarm spawns, kills every current minion, and clears the ambient targets and
	/// timers. The kill loop runs over a copy, so a removal from currentMinions triggered during
	/// Kill cannot make it skip entries. The per-level counts are not reset here.
	/// </summary>
	public void StopAndKillMinions(bool immediate = false)
	{
		swarmToSpawn.Clear();
		if (currentMinions != null)
		{
			bufferBossMinionList.Clear();
			bufferBossMinionList.AddRange(currentMinions);
			for (int i = 0; i < bufferBossMinionList.Count; i++)
			{
				bufferBossMinionList[i].Kill(immediate);
			}
		}
		assignedMinionsAmount.Clear();
		minionSpawnTimer = -1f;
		minionAttackTimer = -1f;
		paused = false;
		spawningAmbiantMinions = false;
		lastAttackingMinion = null;
	}

	/// <summary>
	/// prefabsLevels holds a target count per level; for example, [3,1] asks for three level-0
	/// minions and one level-1 minion. The first spawn waits a random phase spawn delay, and the
	/// first attack waits that delay plus a random attack delay. With _paused, the targets are
	/// stored but spawning waits for ResumeAmbiantMinions.
	/// </summary>
	public void StartAmbiantMinions(List<int> prefabsLevels, bool _paused = false)
	{
		StopAndKillMinions(false);
		assignedMinionsAmount.Clear();
		assignedMinionsAmount.AddRange(prefabsLevels);
		minionSpawnTimer = Random.Range(controller.currentPhase.minionSpawnMinDelay, controller.currentPhase.minionSpawnMaxDelay);
		minionAttackTimer = minionSpawnTimer + Random.Range(controller.currentPhase.minionAttackMinDelay, controller.currentPhase.minionAttackMaxDelay);
		paused = _paused;
		spawningAmbiantMinions = !_paused;
	}

	/// <summary>
	/// Stops ambient spawning. When targets exist, it also kills all minions and resets the counts
	/// and the list directly instead of waiting for destruction events, so a later resume starts
	/// from zero.
	/// </summary>
	public void PauseAmbiantMinions()
	{
		paused = true;
		spawningAmbiantMinions = false;
		if (assignedMinionsAmount.Count > 0)
		{
			bufferBossMinionList.Clear();
			bufferBossMinionList.AddRange(currentMinions);
			for (int i = 0; i < bufferBossMinionList.Count; i++)
			{
				bufferBossMinionList[i].Kill(false);
			}
			for (int level = 0; level < currentMinionsAmount.Count; level++)
			{
				currentMinionsAmount[level] = 0;
			}
			currentMinions.Clear();
			minionSpawnTimer = -1f;
			minionAttackTimer = -1f;
		}
	}

	/// <summary>
	/// Restarts ambient spawning from zeroed counts with fresh spawn and attack delays. Without
	/// assigned targets, it only clears the paused flag.
	/// </summary>
	public void ResumeAmbiantMinions()
	{
		if (assignedMinionsAmount.Count > 0)
		{
			for (int level = 0; level < currentMinionsAmount.Count; level++)
			{
				currentMinionsAmount[level] = 0;
			}
			minionSpawnTimer = Random.Range(controller.currentPhase.minionSpawnMinDelay, controller.currentPhase.minionSpawnMaxDelay);
			minionAttackTimer = Mathf.Max(0f, minionSpawnTimer) + Random.Range(controller.currentPhase.minionAttackMinDelay, controller.currentPhase.minionAttackMaxDelay);
			spawningAmbiantMinions = true;
		}
		paused = false;
	}

	/// <summary>
	/// Expands per-level counts into a queue of levels; for example, [2,1] becomes [0,0,1]. The
	/// attack timer is only started if it was idle.
	/// </summary>
	public void StartSwarm(List<int> prefabsLevels)
	{
		swarmToSpawn.Clear();
		for (int level = 0; level < prefabsLevels.Count; level++)
		{
			for (int count = 0; count < prefabsLevels[level]; count++)
			{
				swarmToSpawn.Add(level);
			}
		}
		swarmSpawnTimer = controller.currentPhase.swarmSpawnDelay;
		if (minionAttackTimer <= 0f)
		{
			minionAttackTimer = Mathf.Max(0f, minionSpawnTimer) + Random.Range(controller.currentPhase.minionAttackMinDelay, controller.currentPhase.minionAttackMaxDelay);
		}
	}

	/// <summary>
	/// Coroutine that makes each level match prefabsLevels at the given waypoints. It kills surplus
	/// living minions, sends each remaining living minion of the level to an unused random
	/// waypoint, then spawns the shortfall at further unused waypoints, one per frame. Each
	/// placement consumes a destination even when the waypoint is missing or off the navmesh, so
	/// teleportDestinations must hold at least as many entries as minions placed across all levels.
	/// Every living minion of a level is cast to ScaleClone.
	/// </summary>
	public IEnumerator AdjustMinionsAmount(List<int> prefabsLevels, List<string> teleportDestinations)
	{
		int testLayer = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();
		copiedDestinations.Clear();
		copiedDestinations.AddRange(teleportDestinations);
		NavMeshHit hit;
		for (int level = 0; level < prefabsLevels.Count; level++)
		{
			int currentLevelMinionsAmount = 0;
			foreach (BossMinion minion in currentMinions)
			{
				if (minion.prefabId == level && !minion.IsDying())
				{
					currentLevelMinionsAmount++;
				}
			}

			// Each pass kills the first living minion of this level until the count matches the
			// target.
			while (currentLevelMinionsAmount > prefabsLevels[level])
			{
				foreach (BossMinion minion in currentMinions)
				{
					if (minion.prefabId == level && !minion.IsDying())
					{
						minion.Kill(false);
						currentLevelMinionsAmount--;
						break;
					}
				}
			}

			for (int i = 0; i < currentMinions.Count; i++)
			{
				if (currentMinions[i].prefabId != level || currentMinions[i].IsDying())
				{
					continue;
				}
				// Living minions are moved rather than respawned. The chosen destination is
				// removed afterwards whether or not the move happened.
				int spawnPositionRandomIndex = Random.Range(0, copiedDestinations.Count);
				string destination = copiedDestinations[spawnPositionRandomIndex];
				GameObject waypoint = UnitySingleton<WaypointsManager>.Instance.GetWaypoint(destination);
				if (waypoint == null)
				{
					Debug.LogWarning("Warning: spawn position " + destination + " could not be found in scene.");
				}
				else if (!NavMesh.SamplePosition(waypoint.transform.position, out hit, 2f, testLayer))
				{
					Debug.LogWarning("Warning: spawn position " + destination + " is not close enough from navmesh.");
				}
				else
				{
					((ScaleClone)currentMinions[i]).SynchronizedGoToWaypoint(waypoint);
				}
				copiedDestinations.RemoveAt(spawnPositionRandomIndex);
			}

			// The count goes up even when a spawn fails, so the loop always ends once the
			// shortfall is covered. It yields between spawns but not after the last one.
			while (currentLevelMinionsAmount < prefabsLevels[level])
			{
				int spawnPositionRandomIndex = Random.Range(0, copiedDestinations.Count);
				string destination = copiedDestinations[spawnPositionRandomIndex];
				GameObject waypoint = UnitySingleton<WaypointsManager>.Instance.GetWaypoint(destination);
				if (waypoint == null)
				{
					Debug.LogWarning("Warning: spawn position " + destination + " could not be found in scene.");
				}
				else if (!NavMesh.SamplePosition(waypoint.transform.position, out hit, 2f, testLayer))
				{
					Debug.LogWarning("Warning: spawn position " + destination + " is not close enough from navmesh.");
				}
				else
				{
					BossMinion newMinion = SpawnPreciseMinion(level, hit.position);
					if (newMinion != null)
					{
						newMinion.transform.rotation = waypoint.transform.rotation;
					}
					else
					{
						Debug.LogWarning("Warning: for some reason, a minion of level " + level + " could not be spawned... Warn Sam (with repro, pliz).");
					}
				}
				copiedDestinations.RemoveAt(spawnPositionRandomIndex);
				currentLevelMinionsAmount++;
				if (currentLevelMinionsAmount < prefabsLevels[level])
				{
					yield return Yielders.EndOfFrame;
				}
			}
		}
		// Starts the attack cycle if it was idle, after any pending ambient spawn delay.
		if (minionAttackTimer <= 0f)
		{
			minionAttackTimer = Mathf.Max(0f, minionSpawnTimer) + Random.Range(controller.currentPhase.minionAttackMinDelay, controller.currentPhase.minionAttackMaxDelay);
		}
	}

	/// <summary>
	/// Spawns the requested counts at once at random unused waypoints and puts each new clone
	/// straight into the given synchronized pattern, skipping its spawn idle. Like
	/// AdjustMinionsAmount, it consumes one destination per requested minion, whether or not the
	/// spawn succeeds.
	/// </summary>
	public void SpawnMinionsWithPattern(List<int> prefabsLevels, List<string> teleportDestinations, string patternToPlay)
	{
		int testLayer = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();
		copiedDestinations.Clear();
		NavMeshHit hit;
		for (int i = 0; i < teleportDestinations.Count; i++)
		{
			copiedDestinations.Add(teleportDestinations[i]);
		}
		for (int level = 0; level < prefabsLevels.Count; level++)
		{
			for (int count = 0; count < prefabsLevels[level]; count++)
			{
				int spawnPositionRandomIndex = Random.Range(0, copiedDestinations.Count);
				GameObject waypoint = UnitySingleton<WaypointsManager>.Instance.GetWaypoint(copiedDestinations[spawnPositionRandomIndex]);
				if (waypoint != null)
				{
					if (NavMesh.SamplePosition(waypoint.transform.position, out hit, 2f, testLayer))
					{
						BossMinion newMinion = SpawnPreciseMinion(level, hit.position);
						if (newMinion != null)
						{
							newMinion.transform.rotation = waypoint.transform.rotation;
							ScaleClone clone = (ScaleClone)newMinion;
							clone.IgnoreSpawnIdle();
							clone.PrepareForSynchronizedPattern(patternToPlay);
							clone.SetSynchronizedPatternState(true);
							clone.Attack();
						}
						else
						{
							Debug.LogWarning("Warning: for some reason, a minion of level " + level + " could not be spawned... Warn Sam (with repro, pliz).");
						}
					}
					else
					{
						Debug.LogWarning("Warning: spawn position " + copiedDestinations[spawnPositionRandomIndex] + " is not close enough from navmesh.");
					}
				}
				else
				{
					Debug.LogWarning("Warning: spawn position " + copiedDestinations[spawnPositionRandomIndex] + " could not be found in scene.");
				}
				copiedDestinations.RemoveAt(spawnPositionRandomIndex);
			}
		}
		if (minionAttackTimer <= 0f)
		{
			minionAttackTimer = Mathf.Max(0f, minionSpawnTimer) + Random.Range(controller.currentPhase.minionAttackMinDelay, controller.currentPhase.minionAttackMaxDelay);
		}
	}

	/// <summary>
	/// Keeps the arena locked while swarm spawns are still queued or while any current minion
	/// reports that it counts as a robot.
	/// </summary>
	public bool ShouldKeepMazeArenaLockedForRobots()
	{
		if (swarmToSpawn != null && swarmToSpawn.Count > 0)
		{
			return true;
		}
		for (int i = 0; i < currentMinions.Count; i++)
		{
			if (currentMinions[i].CountAsRobotForLockedArena())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Counts queued swarm spawns plus current minions that are not dying. Ambient targets not yet
	/// spawned are not counted.
	/// </summary>
	public int GetLivingOrAboutToLiveMinionsAmount()
	{
		int amount = swarmToSpawn == null ? 0 : swarmToSpawn.Count;
		if (currentMinions != null)
		{
			for (int i = 0; i < currentMinions.Count; i++)
			{
				if (!currentMinions[i].IsDying())
				{
					amount++;
				}
			}
		}
		return amount;
	}

	private void Update()
	{
		// A running synchronized pattern takes over the whole frame, so no formation check, swarm,
		// attack or ambient spawning happens.
		if (UpdateSynchronizedPattern())
		{
			return;
		}
		// Every 0.5 s, and only when minions exist, rebuilds the zones and pulls offscreen minions
		// back near the player.
		if (currentMinions.Count > 0 && Time.time - lastZonesAroundMCUpdateDate > minionsFormationCheckDelay)
		{
			CheckMinionsFormation();
		}
		if (swarmToSpawn != null && swarmToSpawn.Count > 0)
		{
			swarmSpawnTimer -= Time.deltaTime;
			// A failed spawn leaves its level in the queue, so it is retried after the next delay.
			if (swarmSpawnTimer <= 0f)
			{
				int swarmIndex = Random.Range(0, swarmToSpawn.Count);
				if (SpawnPreciseMinion(swarmToSpawn[swarmIndex]) != null)
				{
					swarmToSpawn.RemoveAt(swarmIndex);
				}
				swarmSpawnTimer = controller.currentPhase.swarmSpawnDelay;
			}
		}
		modeTimer -= Time.deltaTime;
		// Alternates between attack and rest modes. The attack timer below only counts down in
		// attack mode.
		if (modeTimer < 0f && controller != null && controller.currentPhase != null)
		{
			attackMode = !attackMode;
			modeTimer = attackMode ? controller.currentPhase.minionsAttackModeDuration : controller.currentPhase.minionsRestModeDuration;
		}
		// Once the timer has run out and the previous attacker allows a successor, a new attack
		// delay is drawn. This restarts the cycle after an attacker that was not ready to hand
		// over.
		if (lastAttackingMinion != null && minionAttackTimer <= 0f && lastAttackingMinion.CanGoToNextAttackingMinion())
		{
			minionAttackTimer = Random.Range(controller.currentPhase.minionAttackMinDelay, controller.currentPhase.minionAttackMaxDelay);
		}
		if (minionAttackTimer > 0f && attackMode)
		{
			minionAttackTimer -= Time.deltaTime;
			if (minionAttackTimer <= 0f)
			{
				// An attacker is only chosen while the player's current state reports not being on
				// the ground. Otherwise the attack is postponed by a fresh delay.
				if (!UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).pawnStateController.currentState.IsOnGround(false))
				{
					BossMinion attackingMinion = GetReadyToAttackMinion();
					if (attackingMinion == null)
					{
						// No minion is ready, so the check retries in 0.2 s.
						minionAttackTimer = 0.2f;
					}
					else
					{
						attackingMinion.Attack();
						// If the attacker is not ready to hand over, the timer stays at or below
						// zero until the check above restarts it.
						if (attackingMinion.CanGoToNextAttackingMinion())
						{
							minionAttackTimer = Random.Range(controller.currentPhase.minionAttackMinDelay, controller.currentPhase.minionAttackMaxDelay);
						}
					}
				}
				else
				{
					minionAttackTimer = Random.Range(controller.currentPhase.minionAttackMinDelay, controller.currentPhase.minionAttackMaxDelay);
				}
			}
		}
		// Pausing only stops ambient spawning; swarms and attacks above still run.
		if (paused)
		{
			return;
		}
		// Re-enables ambient spawning once the wait after a destruction has elapsed.
		if (noAmbiantSpawnTimer >= 0f)
		{
			noAmbiantSpawnTimer -= Time.deltaTime;
			if (noAmbiantSpawnTimer < 0f)
			{
				spawningAmbiantMinions = true;
			}
		}
		if (minionSpawnTimer > 0f && spawningAmbiantMinions)
		{
			minionSpawnTimer -= Time.deltaTime;
			if (minionSpawnTimer <= 0f)
			{
				minionSpawnTimer = -1f;
				SpawnAmbiantMinion();
			}
		}
	}

	/// <summary>
	/// Spawns one minion of a random level that is still under its target. For example, targets
	/// [2,0,1] and counts [1,0,1] leave level 0 missing; after it spawns, its count is 2, nothing
	/// is missing, and spawning stops. The timer is rearmed when the spawn failed, when other
	/// levels were missing, or when the chosen level is still short.
	/// </summary>
	private void SpawnAmbiantMinion()
	{
		bufferIntList.Clear();
		List<int> missingLevels = bufferIntList;
		for (int level = 0; level < assignedMinionsAmount.Count; level++)
		{
			if (assignedMinionsAmount[level] > 0 && assignedMinionsAmount[level] > currentMinionsAmount[level])
			{
				missingLevels.Add(level);
			}
		}
		bool keepSpawning = missingLevels.Count > 1;
		if (missingLevels.Count > 0)
		{
			int chosenLevel = missingLevels[Random.Range(0, missingLevels.Count)];
			bool spawned = SpawnPreciseMinion(chosenLevel) != null;
			if (!spawned || missingLevels.Count > 1 || assignedMinionsAmount[chosenLevel] > currentMinionsAmount[chosenLevel])
			{
				minionSpawnTimer = Random.Range(controller.currentPhase.minionSpawnMinDelay, controller.currentPhase.minionSpawnMaxDelay);
				keepSpawning = true;
			}
		}
		if (!keepSpawning)
		{
			spawningAmbiantMinions = false;
		}
	}

	/// <summary>
	/// Vector3.zero asks for an automatic position around the player.
	/// </summary>
	private BossMinion SpawnPreciseMinion(int minionLevel)
	{
		return SpawnPreciseMinion(minionLevel, Vector3.zero);
	}

	/// <summary>
	/// Takes a minion from the pool, finds a position if none was given, and registers the minion
	/// on success. A zero position after the search means no zone had room, so a minion can never
	/// be placed at the exact world origin. On failure the pooled object is deactivated and null is
	/// returned, and a level above GetMaxLevel only logs an error.
	/// </summary>
	private BossMinion SpawnPreciseMinion(int minionLevel, Vector3 spawnPosition)
	{
		if (minionLevel <= GetMaxLevel())
		{
			BossMinion newMinion = GetNewPooledMinion(minionLevel);
			if (Helper.IsZero(spawnPosition))
			{
				spawnPosition = GetSpawnPosition(newMinion);
			}
			if (!Helper.IsZero(spawnPosition) && InitMinion(newMinion, minionLevel, spawnPosition))
			{
				currentMinions.Add(newMinion);
				currentMinionsAmount[minionLevel]++;
				return newMinion;
			}
			newMinion.Desactivate();
			return null;
		}
		Debug.LogError("Error: you are asking in phase or in single event to spawn level " + minionLevel + " minions but the settings allow minions from level 0 to " + GetMaxLevel());
		return null;
	}

	/// <summary>
	/// Highest valid level; the base class uses one prefab per level.
	/// </summary>
	protected virtual int GetMaxLevel()
	{
		return minionPrefabs.Length - 1;
	}

	protected virtual BossMinion GetNewPooledMinion(int minionLevel)
	{
		return UnitySingleton<PoolManager>.Instance.GetNewGameObject<BossMinion>(minionPrefabs[minionLevel]);
	}

	/// <summary>
	/// Hook that lets a subclass reject a minion; the base version always accepts.
	/// </summary>
	protected virtual bool InitMinion(BossMinion newMinion, int minionLevel, Vector3 spawnPosition)
	{
		newMinion.Init(minionLevel, spawnPosition);
		return true;
	}

	/// <summary>
	/// Refreshes zone occupancy when it is older than 0.2 s, then reserves a slot in the best zone.
	/// </summary>
	private Vector3 GetSpawnPosition(BossMinion minion)
	{
		if (Time.time - lastZonesAroundMCUpdateDate > 0.2f)
		{
			FillZonesAroundMC();
		}
		return GetBestEmptyPositionAroundMC(minion, true);
	}

	/// <summary>
	/// Tries current minions in random order and returns the first one that should attack and was
	/// not the last attacker, recording it as the new last attacker. Only when none qualifies can
	/// the last attacker attack again, and only if it is still present and willing.
	/// </summary>
	private BossMinion GetReadyToAttackMinion()
	{
		if (currentMinions.Count > 0)
		{
			bufferIntList.Clear();
			List<int> candidateIndices = bufferIntList;
			for (int i = 0; i < currentMinions.Count; i++)
			{
				candidateIndices.Add(i);
			}
			while (candidateIndices.Count > 0)
			{
				int randomIndex = Random.Range(0, candidateIndices.Count);
				BossMinion candidate = currentMinions[candidateIndices[randomIndex]];
				if (candidate.ShouldAttack() && candidate != lastAttackingMinion)
				{
					lastAttackingMinion = candidate;
					return lastAttackingMinion;
				}
				candidateIndices.RemoveAt(randomIndex);
			}
		}
		if (currentMinions.Contains(lastAttackingMinion) && lastAttackingMinion.ShouldAttack())
		{
			return lastAttackingMinion;
		}
		return null;
	}

	/// <summary>
	/// Undoes the spawn bookkeeping for the destroyed minion and rearms the ambient spawn timer if
	/// it was idle. When ambient spawning was off, it also starts the respawn wait that will switch
	/// spawning back on. Objects not in currentMinions are ignored.
	/// </summary>
	private void HandleOnBossMinionDestroyed(GameObject go)
	{
		for (int i = 0; i < currentMinions.Count; i++)
		{
			if (currentMinions[i].gameObject == go)
			{
				currentMinionsAmount[currentMinions[i].prefabId]--;
				currentMinions.RemoveAt(i);
				if (minionSpawnTimer < 0f)
				{
					minionSpawnTimer = Random.Range(controller.currentPhase.minionSpawnMinDelay, controller.currentPhase.minionSpawnMaxDelay);
				}
				if (!spawningAmbiantMinions)
				{
					noAmbiantSpawnTimer = controller.currentPhase.minionsRespawnAfterDestructionWaitDuration;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Warps each offscreen minion to the best free spot that GetBestEmptyPositionAroundMC finds,
	/// which also counts the minion into that zone. A minion stays where it is when no spot is
	/// found.
	/// </summary>
	private void CheckMinionsFormation()
	{
		FillZonesAroundMC();
		for (int i = 0; i < offscreenMinions.Count; i++)
		{
			Vector3 newPosition = GetBestEmptyPositionAroundMC(offscreenMinions[i], true);
			if (!Helper.IsZero(newPosition))
			{
				offscreenMinions[i].navmeshAgent.Warp(newPosition);
			}
		}
	}

	/// <summary>
	/// Resets each zone's count and marks the zone as having room if a 15-unit path from the player
	/// along its direction is not blocked. Minions that are out of view, farther than about 12.6
	/// units (squared distance 160) and movable are set aside as offscreen and not counted. Every
	/// other minion is counted in the zone of its angle.
	/// </summary>
	private void FillZonesAroundMC()
	{
		lastZonesAroundMCUpdateDate = Time.time;
		Vector3 playerPosition = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position;
		// Distances and angles are measured at the boss's height.
		playerPosition.y = controller.transform.position.y;
		Vector3 blockPosition = Vector3.zero;
		for (int zoneIndex = 0; zoneIndex < zonesAroundMC.Count; zoneIndex++)
		{
			AroundMCZone zone = zonesAroundMC[zoneIndex];
			zone.minionsAmount = 0;
			zone.hasRoom = !Helper.IsPathPhysicallyBlocked(playerPosition, playerPosition + zone.absoluteDirection * 15f, out blockPosition, null, null, false);
		}
		offscreenMinions.Clear();
		for (int i = 0; i < currentMinions.Count; i++)
		{
			BossMinion minion = currentMinions[i];
			if (!Helper.IsTransformInFieldOfView(minion.transform) && (playerPosition - minion.transform.position).sqrMagnitude > 160f && minion.CanBeMovedWhileOffscreen())
			{
				offscreenMinions.Add(minion);
				continue;
			}
			float angle = Helper.GetOrientedAngleDegrees(Vector3.forward, minion.transform.position - playerPosition);
			// Wraps the angle into 0..360 so the zone index is 0..9; for example, 95 degrees gives
			// (int)(95*10/360) = 2.
			if (angle < 0f)
			{
				angle += 360f;
			}
			zonesAroundMC[(int)(angle * zonesAmount / 360f)].minionsAmount++;
		}
	}

	/// <summary>
	/// Chooses the lowest-scoring zone among those with room, then probes points inside it. Returns
	/// Vector3.zero when no zone has room.
	/// </summary>
	private Vector3 GetBestEmptyPositionAroundMC(BossMinion minion, bool addMinionInBestZone = true)
	{
		Vector3 playerPosition = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position;
		playerPosition.y = controller.transform.position.y;
		int groundMask = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();
		NavMeshHit hit;
		Vector3 blockPosition = Vector3.zero;
		AroundMCZone bestZone = null;
		float bestScore = -1f;
		for (int zoneIndex = 0; zoneIndex < zonesAmount; zoneIndex++)
		{
			AroundMCZone zone = zonesAroundMC[zoneIndex];
			if (!zone.hasRoom)
			{
				continue;
			}
			// Lower scores are better. Each minion in the zone adds 100, each minion in the
			// opposite zone (index plus 5, modulo 10) subtracts 3, and each minion in that zone's
			// two neighbours subtracts 1. For zone 4, the opposite zone is 9 and its neighbours
			// are 0 and 8, so empty zones win first, then zones across from occupied ones.
			float score = 500 + zone.minionsAmount * 100;
			score -= zonesAroundMC[zoneIndex >= 5 ? zoneIndex - 5 : zoneIndex + 5].minionsAmount * 3;
			score -= zonesAroundMC[zoneIndex >= 4 ? zoneIndex + 1 - 5 : zoneIndex + 1 + 5].minionsAmount;
			score -= zonesAroundMC[zoneIndex >= 6 ? zoneIndex - 1 - 5 : zoneIndex - 1 + 5].minionsAmount;
			// A bestScore of -1 means no zone has been chosen yet. On a tie, the later zone wins
			// with a one-in-three chance.
			if (bestScore < 0f || score < bestScore || (score == bestScore && Random.Range(0, 3) == 0))
			{
				bestZone = zone;
				bestScore = score;
			}
		}
		if (bestScore < 0f)
		{
			return Vector3.zero;
		}
		// Tries five angles across the zone at six distances: 10, 17, 24, 31, 38 and 45. For a
		// 36-degree zone, the angle offsets from its centre are -16.2, -8.1, 0, 8.1 and 16.2
		// degrees.
		for (int angleTest = 0; angleTest < angleTestAmount; angleTest++)
		{
			float angleRatio = -0.9f + angleTest * 1.8f / (angleTestAmount - 1);
			for (float distance = 10f; distance < 50f; distance += 7f)
			{
				Vector3 testPosition = playerPosition + Quaternion.AngleAxis(bestZone.angle * angleRatio / 2f, Vector3.up) * bestZone.absoluteDirection * distance;
				// Minions that must appear offscreen reject points in view, both before and after
				// snapping to the navmesh.
				if (minion.ShouldSpawnOffscreen() && Helper.IsPositionInFieldOfView(testPosition))
				{
					continue;
				}
				if (!NavMesh.SamplePosition(testPosition, out hit, 2f, groundMask))
				{
					continue;
				}
				if (minion.ShouldSpawnOffscreen() && Helper.IsPositionInFieldOfView(hit.position))
				{
					continue;
				}
				// Once the straight path from the player is blocked, farther points at this angle
				// are skipped.
				if (Helper.IsPathPhysicallyBlocked(playerPosition, hit.position, out blockPosition, null, null, false))
				{
					break;
				}
				bool farEnough = true;
				for (int i = 0; i < currentMinions.Count; i++)
				{
					if (!minion.IsSpawnPositionFarEnoughFromOtherMinion(hit.position, currentMinions[i]))
					{
						farEnough = false;
						break;
					}
				}
				// Reserving the slot lets consecutive calls spread minions out instead of stacking
				// them in one zone.
				if (farEnough)
				{
					if (addMinionInBestZone)
					{
						bestZone.minionsAmount++;
					}
					return hit.position;
				}
			}
		}
		// Closing the zone makes the recursion end: each call closes one zone, until either a
		// point is found or no zone remains and zero is returned.
		bestZone.hasRoom = false;
		return GetBestEmptyPositionAroundMC(minion, addMinionInBestZone);
	}

	/// <summary>
	/// Prepares every current minion for the named pattern and arms the launch timer at zero.
	/// ChangeSynchronizedPatternState sets the timer to -1, so this must be called after enabling
	/// the pattern, or no clone is launched.
	/// </summary>
	public void PlaySynchronizedPattern(string patternName, float _patternDelay)
	{
		patternDelay = _patternDelay;
		patternTimer = 0f;
		for (int i = 0; i < currentMinions.Count; i++)
		{
			ScaleClone clone = (ScaleClone)currentMinions[i];
			clone.PrepareForSynchronizedPattern(patternName);
		}
	}

	public void ChangeSynchronizedPatternState(bool synchronized)
	{
		isDoingSynchronizedPattern = synchronized;
		patternTimer = -1f;
	}

	/// <summary>
	/// While a pattern is active, launches one ready clone that is not already next to attack every
	/// patternDelay; a long frame can launch several. For example, with a delay of 0.3 and a timer
	/// at 0, a 0.016 s frame gives -0.016, one launch, then 0.284. If no clone can start, the timer
	/// stays negative and the next frame tries again; the method returns true whenever the pattern
	/// is active, so Update skips its other work.
	/// </summary>
	private bool UpdateSynchronizedPattern()
	{
		if (!isDoingSynchronizedPattern)
		{
			return false;
		}
		if (patternTimer >= 0f)
		{
			patternTimer -= Time.deltaTime;
			while (patternTimer < 0f)
			{
				bool cloneStarted = false;
				for (int i = 0; i < currentMinions.Count; i++)
				{
					ScaleClone clone = (ScaleClone)currentMinions[i];
					if (clone.CanStartSynchronizedPattern() && !clone.IsNextToAttack())
					{
						cloneStarted = true;
						clone.Attack();
						break;
					}
				}
				if (!cloneStarted)
				{
					break;
				}
				patternTimer += patternDelay;
			}
		}
		return true;
	}
}
