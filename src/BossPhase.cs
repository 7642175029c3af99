/*
 * Holds one boss phase's tuning and turns its weighted pattern tables into randomized play orders
 * for the boss AI. Each GetAnOrderFor method resolves pattern ids to AIBehaviorPattern objects
 * through the pawn controller's behaviorPatternsDict. It filters them by distance, close-combat
 * mode or playability, then draws them one at a time with probability proportional to weight into
 * a reused list. ShouldDefend builds and caches a defense order per attack type until
 * ClearDefenses, which OnPatternEffectiveStart calls whenever a pattern starts. Clean binds the
 * controller and prunes entries the stance cannot use, StartPhase makes phase-start patterns due
 * again, and Dispose drops resolved references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Serializable so Unity stores the public and SerializeField tuning fields; the NonSerialized
/// caches and buffers are rebuilt at runtime.
/// </summary>
[System.Serializable] public class BossPhase {

	public enum EBossPhaseType {
		Normal,
		CloseCombatMode,
		Teleport,
		Pillar,
		TeleportCombo,
		PlatformRun
	}

	/// <summary>
	/// Values below Max index the per-attack-type defense tables and buffers. NoDefenseNotASuccess
	/// and NoDefenseForce1Hit sit above Max, so InitDefensePatternsDict gives them no slot.
	/// </summary>
	public enum EAttackType {
		FrontSlash,
		SideSlash,
		BackSlash,
		ChargingSlash,
		ChargedSlash,
		ChainedSlashes,
		SimpleBullet,
		ChargingBullet,
		ChargedBullet,
		ChainedBullets,
		Max,
		NoDefenseNotASuccess,
		NoDefenseForce1Hit
	}

	/// <summary>
	/// Negative so they cannot clash with real pattern ids. A defense weight entry with id -5
	/// resolves to the while-attacking do-nothing pattern, and any other negative id resolves to
	/// the while-other one.
	/// </summary>
	public enum EDoingNothingType {
		NothingWhileAttacking = -5,
		NothingWhileOther = -4,
	}

	/// <summary>
	/// The numeric value indexes pawnController.patternsNames in GetPatternName, so it must stay in
	/// step with that table.
	/// </summary>
	public enum EPatternType {
		None = -1,
		Attack = 0,
		Defense = 1,
		GapCloser = 2,
		Idle = 3
	}

	/// <summary>
	/// IsAttackCategory treats AtkArenaMove, AtkArena, AtkCloseMode and AtkSpecial as attack
	/// categories; Max equals the number of categories before it.
	/// </summary>
	public enum EPatternCategory {
		Default = 0,
		AtkArenaMove = 1,
		AtkArena = 2,
		AtkCloseMode = 3,
		AtkSpecial = 4,
		Other = 5,
		Idle = 6,
		GapCloser = 7,
		Defense = 8,
		Max = 9
	}

	public static string[] patternTypesNames = { "Attack", "Idle", "Defense", "Gap closer" };
	/// <summary>
	/// Entry i of patternTypesNames pairs with entry i here, e.g. index 1 shows "Idle" but carries
	/// id 3.
	/// </summary>
	public static int[] patternTypesIds = { (int)EPatternType.Attack, (int)EPatternType.Idle, (int)EPatternType.Defense, (int)EPatternType.GapCloser };	// Because somehow, we changed ids but not the order of the arrays so we need intermediate for display

	/// <summary>
	/// GetAnOrderForDefensePatterns and IsReadyForMaxChainedHitsDefensePattern compare this against
	/// the bullet and sword cutoffs; Dispose resets it to 0.
	/// </summary>
	public int currentChainedHitsAmount {
		get {
			return _currentChainedHitsAmount;
		}
		set {
			_currentChainedHitsAmount = value;
		}
	}

	public EBossPhaseType phaseType;
	public float delayBetweenTwoAttackPatterns;
	/// <summary>
	/// Set when ShouldDefend refuses a BackSlash under the ccmNoBackSlashDefense timer;
	/// ClearDefenses and StartPhase reset it.
	/// </summary>
	public bool lastHitIsCcmNoBackSlashDefense;		// Very hacky

	/// <summary>
	/// Clean copies these into confortableRangeTriggerMin/Max when those are still negative.
	/// </summary>
	public float confortableRangeMin;
	public float confortableRangeMax;

	/// <summary>
	/// Each PatternWeight carries a pattern id, a weight and a lazily resolved behaviorPattern,
	/// which the GetAnOrderFor methods fill from behaviorPatternsDict and Dispose clears.
	/// </summary>
	public List<PatternWeight> attackPatternsWeight;
	public List<PatternWeight> defensePatternsWeight;
	public List<PatternWeight> gapCloserPatternsWeight;
	public List<PatternWeight> idlePatternsWeight;
	/// <summary>
	/// One entry per attack type, indexed by (int)EAttackType; GetAnOrderForDefensePatterns draws
	/// from the entry for the attack being faced.
	/// </summary>
	[SerializeField]
	public List<PatternsWeightsList> defensePatternsWeightList;

	/// <summary>
	/// Per attack type, the defense order built by ShouldDefend; in the base implementation it is
	/// the same list instance as the matching defensePatternsListsDict entry.
	/// </summary>
	[NonSerialized]
	Dictionary<int, List<AIBehaviorPattern>> currentPatternDefenses;
	/// <summary>
	/// Per attack type, the cached answer of ShouldDefend; a present key means the question is
	/// settled until ClearDefenses runs.
	/// </summary>
	[NonSerialized]
	Dictionary<int, bool> lastAskedDefenseResults;

	/// <summary>
	/// Time after which CanAttack may allow a new attack; -1 means no wait is pending, and
	/// EndedAttack pushes it forward.
	/// </summary>
	private float attackDelayTimer = -1.0f;
	/// <summary>
	/// Zero or below turns off the BackSlash refusal in ShouldDefend.
	/// </summary>
	public float ccmNoBackSlashDefenseDelay = -1.0f;
	/// <summary>
	/// -1 lets the next BackSlash be refused at once; after a refusal, BackSlashes take the normal
	/// defense path until this time passes.
	/// </summary>
	private float ccmNoBackSlashDefenseTimer = -1.0f;
	/// <summary>
	/// Negative means unset; Clean then copies the comfortable range into them.
	/// </summary>
	public float confortableRangeTriggerMin = -1.0f;
	public float confortableRangeTriggerMax = -1.0f;

	/// <summary>
	/// Reused result buffers: each GetAnOrderFor call clears and refills the same list, so a caller
	/// that keeps an order across calls must copy it.
	/// </summary>
	[NonSerialized] protected List<AIBehaviorPattern> attackPatternsList = new List<AIBehaviorPattern>(20);
	[NonSerialized] protected List<AIBehaviorPattern> idlePatternsList = new List<AIBehaviorPattern>(5);
	[NonSerialized] protected List<AIBehaviorPattern> gapCloserPatternsList = new List<AIBehaviorPattern>(5);
	[NonSerialized] protected List<AIBehaviorPattern> outOfBreakablePatternsList = new List<AIBehaviorPattern>(5);
	[NonSerialized] protected List<AIBehaviorPattern> outOfCornerPatternsList = new List<AIBehaviorPattern>(5);
	/// <summary>
	/// One reusable list per attack type below Max, created on first use by
	/// InitDefensePatternsDict.
	/// </summary>
	[NonSerialized] protected Dictionary<int, List<AIBehaviorPattern>> defensePatternsListsDict;
	/// <summary>
	/// Shared sentinels placed in defense orders; ShouldDefend reads their doingNothingType to
	/// decide whether a defense happens.
	/// </summary>
	[NonSerialized] protected AIBehaviorPatternDoingNothing doingNothingWhileAttackingPattern = new AIBehaviorPatternDoingNothing(EDoingNothingType.NothingWhileAttacking);
	[NonSerialized] protected AIBehaviorPatternDoingNothing doingNothingWhileOtherPattern = new AIBehaviorPatternDoingNothing(EDoingNothingType.NothingWhileOther);

	public float goToContactEventsDecisionDelayMod = 1.0f;
	/// <summary>
	/// Defense pattern ids used when the chained-hit cutoff fires; -1 means unset, and Clean
	/// validates or replaces them.
	/// </summary>
	public int maxChainedBulletsDefensePatternId = -1;
	/// <summary>
	/// The bullet cutoff is fixed, while the sword cutoff is rolled between the min and max below,
	/// both inclusive.
	/// </summary>
	public int maxBulletChainedHitsAmount = 6;
	public int maxChainedSwordHitsDefensePatternId = -1;
	public int maxSwordChainedHitsAmountMin = 2;
	public int maxSwordChainedHitsAmountMax = 5;
	/// <summary>
	/// -1 until first rolled in GetAnOrderForDefensePatterns; rerolled each time a cutoff fires.
	/// </summary>
	private int maxSwordChainedHitsAmount = -1;
	private int _currentChainedHitsAmount = 0;
	/// <summary>
	/// Remembered when a cutoff fires, for IsReadyForMaxChainedHitsDefensePattern.
	/// </summary>
	private BossPhase.EAttackType lastChainedAttacksType;
	public float freeMovementSafeDistance = 5.0f;

	/// <summary>
	/// Idle pattern id placed first by GetAnOrderForIdlePatterns when the controller asks for it;
	/// -1 means none, and Clean fills in a default outside close-combat phases.
	/// </summary>
	public int mcArenaDeathIdlePattern = -1;

	/// <summary>
	/// When enabled, the phase-start id goes to the front of its order until
	/// OnPatternEffectiveStart sees it start and sets the has-played flag; StartPhase clears the
	/// flags.
	/// </summary>
	public bool playIdlePatternAtPhaseStart;
	public int phaseStartIdlePattern = -1;
	private bool hasPlayedPhaseStartIdlePattern = false;
	public bool playAttackPatternAtPhaseStart;
	public int phaseStartAttackPattern = -1;
	private bool hasPlayedPhaseStartAttackPattern = false;

	public float swarmSpawnDelay = 0.2f;
	public List<int> minionsToSpawn;
	public float minionSpawnMinDelay = 0.5f;
	public float minionSpawnMaxDelay = 0.5f;
	public float minionAttackMinDelay = 1.0f;
	public float minionAttackMaxDelay = 1.0f;
	public float minionsAttackModeDuration = 7.0f;
	public float minionsRestModeDuration = 5.0f;
	public float minionsRespawnAfterDestructionWaitDuration = 5.0f;

	private AIPawnController _pawnController;
	/// <summary>
	/// In play mode a missing controller is replaced by the arena boss pawn's controller, with an
	/// error log; outside play mode it stays null.
	/// </summary>
	public AIPawnController pawnController {
		get{
			if( _pawnController == null && Application.isPlaying ){
				Debug.LogError( "Asking for BossPhase pawn controller while it's not been setup yet... Assigning default one." );
				_pawnController = (AIPawnController)UnitySingleton<PawnManager>.Instance.GetBossPawn( GameState.Arena ).pawnController;
			}
			return _pawnController;
		}
	}

	/// <summary>
	/// Base stubs log an error and return null or an empty string, so subclasses are expected to
	/// override them.
	/// </summary>
	public virtual BossPhase CreateLinkedBossPhase(){
		Debug.LogError( "Error: Do not call CreateLinkedBossPhase on base class." );
		return null;
	}

	public virtual string GetPawnName(){
		Debug.LogError( "GetPawnName should always be overriden." );
		return string.Empty;
	}

	[NonSerialized]
	private bool debugLogDefense = false;
	/// <summary>
	/// Answers whether the boss defends against attackType, building a defense order on the first
	/// question per attack type and caching both order and answer until ClearDefenses. Refusals
	/// from the state, frame, controller and phase-start checks are not cached, so they are asked
	/// again on the next call.
	/// </summary>
	public virtual bool ShouldDefend( EAttackType attackType )
	{
		// Caches are created lazily and dropped again by Dispose.
		if( currentPatternDefenses == null ){
			currentPatternDefenses = new Dictionary<int, List<AIBehaviorPattern>>( (int)BossPhase.EAttackType.Max );
			lastAskedDefenseResults = new Dictionary<int, bool>();
		}

		// The do-nothing sentinel that counts as a plain interruption: NothingWhileAttacking while
		// an attack pattern plays, otherwise NothingWhileOther.
		EDoingNothingType interruptionDoingNothingType = pawnController.currentPlayedPattern == null || pawnController.currentPlayedPattern.patternType != EPatternType.Attack ? EDoingNothingType.NothingWhileOther : EDoingNothingType.NothingWhileAttacking;

		// A cached answer wins over every check below, including the phase-start and same-frame
		// checks.
		if( lastAskedDefenseResults.ContainsKey( (int)attackType ) ){
	 		return lastAskedDefenseResults[(int)attackType];
		}

		bool nextStateIsTriggered = pawnController.pawnStateController.currentState.nextStateTriggered;
		bool currentPatternIsDefense = nextStateIsTriggered && pawnController.aiPawn.aiPawnController.currentPlayedPattern != null && pawnController.aiPawn.aiPawnController.currentPlayedPattern.patternType == EPatternType.Defense;
		bool pawnHitAtThatFrame = pawnController.currentMoveSetDate == Time.frameCount;
		// No defense while a defense pattern is already handing over to its next state, when the
		// controller's currentMoveSetDate equals this frame, when the controller refuses this
		// attack type, or while a phase-start pattern is still due.
		if( ( nextStateIsTriggered && currentPatternIsDefense ) || pawnHitAtThatFrame || !pawnController.CanDefend( attackType ) || ShouldPlayStartPhasePattern() ) {
			return false;
		}

		// Once the timer has run out and the delay is positive, one BackSlash is refused and the
		// timer restarts. Example: delay 4 at time 10 refuses now, and BackSlashes before 14 take
		// the normal path. The refusal is cached.
		if( attackType == EAttackType.BackSlash && ccmNoBackSlashDefenseTimer < Time.time && ccmNoBackSlashDefenseDelay > 0.0f ){
			lastAskedDefenseResults.Add( (int)attackType, false );
			ccmNoBackSlashDefenseTimer = Time.time + ccmNoBackSlashDefenseDelay;
			lastHitIsCcmNoBackSlashDefense = true;
			return false;
		}

		// Build and cache the order; the answer starts as true and may be lowered below.
		currentPatternDefenses.Add( (int)attackType, GetAnOrderForDefensePatterns( attackType ) );
		if( debugLogDefense ){
			string str = "> Adding defense order in currentPatternDefenses dict against " + attackType + " (" + (int)attackType + "): ";
			foreach( AIBehaviorPattern pattern in currentPatternDefenses[(int)attackType] ){
				str += pattern.patternName + " -> ";
			}
		}
		lastAskedDefenseResults.Add( (int)attackType, true );

		// An empty order means nothing can be played, so the answer becomes false.
		if( currentPatternDefenses[(int)attackType].Count > 0 ){
			if( currentPatternDefenses[(int)attackType][0].IsDoingNothing() ){
				// A leading do-nothing sentinel means no defense when it matches the current
				// interruption type, when the next entry is also a sentinel, or when it is the
				// only entry. Example: while attacking, [NothingWhileOther, a real pattern] keeps
				// true, but [NothingWhileAttacking, a real pattern] gives false.
				if( ((AIBehaviorPatternDoingNothing)currentPatternDefenses[(int)attackType][0]).doingNothingType == interruptionDoingNothingType || ( currentPatternDefenses[(int)attackType].Count > 1 && currentPatternDefenses[(int)attackType][1].IsDoingNothing() || currentPatternDefenses[(int)attackType].Count == 1 ) ){
					lastAskedDefenseResults[(int)attackType] = false;
				}
			}else{
				// All good
			}
		}else{
			Debug.LogWarning( "Warning: no defense found against attack type " + attackType );
			lastAskedDefenseResults[(int)attackType] = false;
		}

		return lastAskedDefenseResults[(int)attackType];
	}

	/// <summary>
	/// Forgets every cached order and answer so the next ShouldDefend rebuilds them; does nothing
	/// before the caches exist.
	/// </summary>
	public void ClearDefenses()
	{
		if( currentPatternDefenses != null ){
			currentPatternDefenses.Clear();
			lastAskedDefenseResults.Clear();
			lastHitIsCcmNoBackSlashDefense = false;
		}
	}

	/// <summary>
	/// True when the wait since the last EndedAttack has passed, the player pawn's state does not
	/// report being on ground, any pending phase-start idle pattern is done or cannot play, and the
	/// controller allows an attack.
	/// </summary>
	public virtual bool CanAttack(){
		// Kind of hack because if you tp under the arena, the attack timer will expire while you are outside the arena and the boss will use an attack pattern knowind
		// that there is a big obstacle between itself and the player, sending him to the other side of the level
		if( attackDelayTimer > Time.time + 2.0f * delayBetweenTwoAttackPatterns ){
			attackDelayTimer = -1.0f;
		}
		if( attackDelayTimer <= Time.time && !UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).pawnStateController.currentState.IsOnGround( false ) ){
			if( !playIdlePatternAtPhaseStart || hasPlayedPhaseStartIdlePattern || !pawnController.CanPlayPhaseStartPattern() ){
				if( pawnController.CanAttack() ){
					return true;
				}
			}
		}
		return false;
	}

	public void EndedAttack(){
		// Starts the wait that CanAttack checks before the next attack.
		attackDelayTimer = Time.time + delayBetweenTwoAttackPatterns;
	}

	/// <summary>
	/// The base returns no ids, so the fallbacks in Clean find no default pattern unless a subclass
	/// overrides this.
	/// </summary>
	public virtual int[] GetPatternsIds( EPatternType patternType ){
		return new int[0];
	}

	/// <summary>
	/// Prefers the controller's prebuilt name table, indexed by (int)patternType then id, once a
	/// phase number is set; otherwise asks the subclass. Reading pawnController here may trigger
	/// its play-mode fallback.
	/// </summary>
	public string GetPatternName( EPatternType patternType, int id ){
		if( pawnController != null && pawnController.currentPhaseNumber >= 0 && pawnController.patternsNames != null ){	// Check current phase not null to indicate that this BossPhase class has not been cleaned... yet
			return pawnController.patternsNames[(int)patternType][id];
		}else{
			return GetPatternNameInternal( patternType, id );
		}
	}

	public string GetPatternNameAlloc( EPatternType patternType, int id ){
		// Always goes through GetPatternNameInternal, bypassing the controller's table.
		return GetPatternNameInternal( patternType, id );
	}

	/// <summary>
	/// The base has no names and returns an empty string.
	/// </summary>
	protected virtual string GetPatternNameInternal( EPatternType patternType, int id ){
		return "";
	}

	/// <summary>
	/// Returns every eligible attack pattern in a weighted random order without repetition, with
	/// the pending phase-start attack pattern first. A pattern whose effective weight rounds down
	/// to 0 never enters the order.
	/// </summary>
	public virtual List<AIBehaviorPattern> GetAnOrderForAttackPatterns()
	{
		attackPatternsList.Clear();
		List<AIBehaviorPattern> attackPatternsResult = attackPatternsList;
		int totalWeight = 0;

        // Squared distance to the player, compared below with the squared close-combat radius.
        float playerDistance = (pawnController.transform.position - UnitySingleton<PawnManager>.Instance.GetPlayerPawn( GameState.Arena ).transform.position).sqrMagnitude;
        float ccmArenaRadius = Tweakables.instance.ccmSettings.closeCombatRadius;
		float ccmArenaRadiusSqrt = Helper.Square( ccmArenaRadius );

		// The phase-start attack goes ahead of the weighted draw until OnPatternEffectiveStart
		// marks it played.
		if( playAttackPatternAtPhaseStart && !hasPlayedPhaseStartAttackPattern ){
			attackPatternsResult.Add( pawnController.behaviorPatternsDict[GetPatternName( EPatternType.Attack, phaseStartAttackPattern )] );
		}

		for( int attackPatternIndex = 0; attackPatternIndex < attackPatternsWeight.Count; attackPatternIndex++ ){
			PatternWeight pattern = attackPatternsWeight[attackPatternIndex];
			// Resolve the id once; the reference stays until Dispose clears it. A missing name is
			// logged before the lookup.
			if( pattern.behaviorPattern == null ){
				if( !pawnController.behaviorPatternsDict.ContainsKey( GetPatternName( EPatternType.Attack, pattern.patternId ) ) ){
					Debug.LogError( "Error: " + GetPatternName( EPatternType.Attack, pattern.patternId ) + " not found in patterns dict." );
				}
				pattern.behaviorPattern = pawnController.behaviorPatternsDict[GetPatternName( EPatternType.Attack, pattern.patternId )];
			}

			int patternWeightDiv = 1;
			// Comparison operators bind tighter than ==, so this tests (minStartDistance below the
			// radius) == (player outside it). A short-range pattern with the player far away, or a
			// long-range one with the player close, has its weight divided by gapCloserCost, at
			// least 1. Example: weight 10 and cost 3 give 10 / 3 = 3 in integer division.
			if( !pattern.behaviorPattern.startAtPreciseDestination && pattern.behaviorPattern.minStartDistance < ccmArenaRadius == playerDistance > ccmArenaRadiusSqrt ){
				patternWeightDiv = Mathf.Max( 1, pattern.gapCloserCost );
			}

			// In close-combat mode only patterns that can start inside the radius and need no
			// precise destination count.
			if( !UnitySingleton<GameManager>.Instance.closeCombatModeOn || ( !pattern.behaviorPattern.startAtPreciseDestination && pattern.behaviorPattern.minStartDistance < ccmArenaRadius ) ){
				totalWeight += pattern.patternWeight / patternWeightDiv;
			}
			// Reset the per-draw flag so every entry can be drawn again.
			pattern.addedInChoice = false;
		}

		// Draw without replacement: pick a value in [0, total), walk the still eligible entries
		// summing their effective weights, take the first whose running sum exceeds the value,
		// then subtract its weight. Example: weights 5 and 3 give total 8; a value of 6 skips the
		// first (sum 5) and takes the second (sum 8).
		while( totalWeight > 0 ){
			int randomValue = Random.Range( 0, totalWeight );
			int currentWeight = 0;
			for( int i = 0; i < attackPatternsWeight.Count; i++ )
			{
				PatternWeight pattern = attackPatternsWeight[i];

				if( !pattern.addedInChoice && ( !UnitySingleton<GameManager>.Instance.closeCombatModeOn || ( !pattern.behaviorPattern.startAtPreciseDestination && pattern.behaviorPattern.minStartDistance < ccmArenaRadius ) ) )
				{
					// This must repeat the same division as the totals loop, or the running sums
					// and totalWeight would disagree.
					int patternWeightDivThree = 1;	// Same
					if( !pattern.behaviorPattern.startAtPreciseDestination && pattern.behaviorPattern.minStartDistance < ccmArenaRadius == playerDistance > ccmArenaRadiusSqrt ){
						patternWeightDivThree = Mathf.Max( 1, pattern.gapCloserCost );
					}

					if( randomValue < currentWeight + pattern.patternWeight / patternWeightDivThree ){
						attackPatternsResult.Add( pattern.behaviorPattern );
						pattern.addedInChoice = true;
						totalWeight -= pattern.patternWeight / patternWeightDivThree;
						break;
					}else{
						currentWeight += pattern.patternWeight / patternWeightDivThree;
					}
				}
			}
		}

		return attackPatternsResult;
	}

	/// <summary>
	/// The same weighted draw as for attacks, on the idle table, with the arena-death idle pattern
	/// and then the pending phase-start idle pattern placed first when they apply.
	/// </summary>
	public virtual List<AIBehaviorPattern> GetAnOrderForIdlePatterns()
	{
		idlePatternsList.Clear();
		List<AIBehaviorPattern> idlePatternsResult = idlePatternsList;

		if( pawnController.shouldPlayMcArenaDeathIdlePattern ){
			AIBehaviorPattern mcArenaDeathPattern = GetMCArenaDeathIdlePattern();
			if( mcArenaDeathPattern != null ){
				idlePatternsResult.Add( mcArenaDeathPattern );
			}
		}

		// Unlike the attack case, the phase-start idle pattern also waits for
		// CanPlayPhaseStartPattern.
		if( playIdlePatternAtPhaseStart && !hasPlayedPhaseStartIdlePattern && pawnController.CanPlayPhaseStartPattern() ){
			idlePatternsResult.Add( pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Idle, phaseStartIdlePattern)] );
		}

		int totalWeight = 0;

		float playerDistance = (pawnController.transform.position - UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position).sqrMagnitude;
		float ccmArenaRadius = Tweakables.instance.ccmSettings.closeCombatRadius;
		float ccmArenaRadiusSqrt = Helper.Square( ccmArenaRadius );

		// Same distance-based division and close-combat filter as in GetAnOrderForAttackPatterns.
		for( int i = 0; i < idlePatternsWeight.Count; i++ )
		{
			PatternWeight pattern = idlePatternsWeight[i];
			if( pattern.behaviorPattern == null ){
				pattern.behaviorPattern = pawnController.behaviorPatternsDict[GetPatternName( EPatternType.Idle, pattern.patternId )];
			}

			int patternWeightDiv = 1;
			if( !pattern.behaviorPattern.startAtPreciseDestination && pattern.behaviorPattern.minStartDistance < ccmArenaRadius == playerDistance > ccmArenaRadiusSqrt ){
				patternWeightDiv = Mathf.Max( 1, pattern.gapCloserCost );
			}

			if( !UnitySingleton<GameManager>.Instance.closeCombatModeOn || ( !pattern.behaviorPattern.startAtPreciseDestination && pattern.behaviorPattern.minStartDistance < ccmArenaRadius ) ){
				totalWeight += pattern.patternWeight / patternWeightDiv;
			}

			pattern.addedInChoice = false;
		}
		while( totalWeight > 0 )
		{
			int randomValue = Random.Range( 0, totalWeight );
			int currentWeight = 0;
			for( int i = 0; i < idlePatternsWeight.Count; i++ )
			{
				PatternWeight pattern = idlePatternsWeight[i];
				if( !pattern.addedInChoice && ( !UnitySingleton<GameManager>.Instance.closeCombatModeOn || ( !pattern.behaviorPattern.startAtPreciseDestination && pattern.behaviorPattern.minStartDistance < ccmArenaRadius ) ) )
				{
					int patternWeightDiv = 1;
					if( !pattern.behaviorPattern.startAtPreciseDestination && pattern.behaviorPattern.minStartDistance < ccmArenaRadius == playerDistance > ccmArenaRadiusSqrt ){
						patternWeightDiv = Mathf.Max( 1, pattern.gapCloserCost );
					}

					if( randomValue < currentWeight + pattern.patternWeight / patternWeightDiv )
					{
						idlePatternsResult.Add( pattern.behaviorPattern );
						pattern.addedInChoice = true;
						totalWeight -= pattern.patternWeight / patternWeightDiv;
						break;
					}
					else
					{
						currentWeight += pattern.patternWeight / patternWeightDiv;
					}
				}
			}
		}
		
		return idlePatternsResult;
	}

	/// <summary>
	/// Null when no id is set; Clean fills in a default only outside close-combat phases.
	/// </summary>
	public virtual AIBehaviorPattern GetMCArenaDeathIdlePattern(){
		if( mcArenaDeathIdlePattern >= 0 ){
			return pawnController.behaviorPatternsDict[GetPatternName( EPatternType.Idle, mcArenaDeathIdlePattern )];
		}
		return null;
	}

	/// <summary>
	/// Reuses the order cached by ShouldDefend only when its cached answer was true; otherwise
	/// builds a fresh order, which in the base implementation refills the same per-type list.
	/// </summary>
	public List<AIBehaviorPattern> GetCurrentDefenseOrder( EAttackType attackType )
	{
		if( currentPatternDefenses.ContainsKey( (int)attackType ) && lastAskedDefenseResults.ContainsKey( (int)attackType ) && lastAskedDefenseResults[(int)attackType] ){
			return currentPatternDefenses[(int)attackType];
		}else{
			return GetAnOrderForDefensePatterns( attackType );
		}
	}

	/// <summary>
	/// One list for each attack type value from 0 up to Max - 1, each with room for 10 patterns.
	/// </summary>
	protected void InitDefensePatternsDict(){
		defensePatternsListsDict = new Dictionary<int, List<AIBehaviorPattern>>( (int)EAttackType.Max );
		for( int i = 0; i < (int)EAttackType.Max; i++ ){
			defensePatternsListsDict.Add( i, new List<AIBehaviorPattern>( 10 ) );
		}
	}

	/// <summary>
	/// Builds a weighted random defense order for attackType, or a fixed cutoff order once enough
	/// chained hits have landed. The returned list is the per-type buffer, so a later call for the
	/// same type rewrites it, including the instance held in currentPatternDefenses.
	/// </summary>
	public virtual List<AIBehaviorPattern> GetAnOrderForDefensePatterns( EAttackType attackType )
	{
		if( defensePatternsListsDict == null ){
			InitDefensePatternsDict();
		}

		defensePatternsListsDict[(int)attackType].Clear();
		List<AIBehaviorPattern> defensePatternsResult = defensePatternsListsDict[(int)attackType];
		int totalWeight = 0;

		if( maxSwordChainedHitsAmount < 0 ){
			// Random.Range with ints excludes the upper bound, hence + 1: min 2 and max 5 give 2,
			// 3, 4 or 5.
			maxSwordChainedHitsAmount = UnityEngine.Random.Range( maxSwordChainedHitsAmountMin, maxSwordChainedHitsAmountMax + 1 );
		}

		// Cutoff order: the controller's max-chained-hits defense if it can play now, then both
		// do-nothing sentinels. A new sword cutoff is rolled each time it fires, and the attack
		// type is remembered.
		if( ( attackType == EAttackType.ChainedBullets && currentChainedHitsAmount >= maxBulletChainedHitsAmount )
			|| ( attackType == EAttackType.ChainedSlashes && currentChainedHitsAmount >= maxSwordChainedHitsAmount ) ){
			maxSwordChainedHitsAmount = UnityEngine.Random.Range( maxSwordChainedHitsAmountMin, maxSwordChainedHitsAmountMax + 1 );
			lastChainedAttacksType = attackType;
			if( pawnController.GetMaxChainedHitsDefensePatternId( attackType ) >= 0 && pawnController.behaviorPatternsDict[GetPatternName( EPatternType.Defense, pawnController.GetMaxChainedHitsDefensePatternId( attackType ))].CanBePlayed( pawnController ) ){
				defensePatternsResult.Add( pawnController.behaviorPatternsDict[GetPatternName( EPatternType.Defense, pawnController.GetMaxChainedHitsDefensePatternId( attackType ) )] );
			}
			defensePatternsResult.Add( doingNothingWhileAttackingPattern );
			defensePatternsResult.Add( doingNothingWhileOtherPattern );
			return defensePatternsResult;
		}

		// Squared distance; each pattern's start range is squared below to match.
		float playerDistance = (pawnController.transform.position - UnitySingleton<PawnManager>.Instance.GetPlayerPawn( GameState.Arena ).transform.position).sqrMagnitude;

		for( int i = 0; i < defensePatternsWeightList[(int)attackType].patternsWeights.Count; i++ )
		{
			PatternWeight pattern = defensePatternsWeightList[(int)attackType].patternsWeights[i];
			if( pattern.behaviorPattern == null ){
				// Non-negative ids are real defense patterns; a lookup failure is swallowed and leaves
				// behaviorPattern null. Negative ids map to the do-nothing patterns.
				if( pattern.patternId >= 0 ){
					try{
						pattern.behaviorPattern = pawnController.behaviorPatternsDict[GetPatternName( EPatternType.Defense, pattern.patternId )];
					}catch( System.Exception ){
					}
				}else{
					// Id -5 selects the while-attacking sentinel; -4 or any other negative id
					// selects the while-other one.
					pattern.behaviorPattern = pattern.patternId == (int)EDoingNothingType.NothingWhileAttacking ? doingNothingWhileAttackingPattern : doingNothingWhileOtherPattern;
				}
			}
			// Eligible only when the player is within the pattern's [minStartDistance,
			// maxStartDistance] band and the pattern can be played now.
			if( playerDistance <= Helper.Square( pattern.behaviorPattern.maxStartDistance ) && playerDistance >= Helper.Square( pattern.behaviorPattern.minStartDistance ) && pattern.behaviorPattern.CanBePlayed( pawnController ) ){
				totalWeight += pattern.patternWeight;
			}
			pattern.addedInChoice = false;
		}

		// The same draw without replacement as for attacks, with raw weights and no gap-closer
		// division.
		while( totalWeight > 0 ){
			int randomValue = Random.Range( 0, totalWeight );
			int currentWeight = 0;
			for( int i = 0; i < defensePatternsWeightList[(int)attackType].patternsWeights.Count; i++ ){
				PatternWeight pattern = defensePatternsWeightList[(int)attackType].patternsWeights[i];
				if( !pattern.addedInChoice && playerDistance <= Helper.Square( pattern.behaviorPattern.maxStartDistance ) && playerDistance >= Helper.Square( pattern.behaviorPattern.minStartDistance ) && pattern.behaviorPattern.CanBePlayed( pawnController ) ){
					if( randomValue < currentWeight + pattern.patternWeight ){
						defensePatternsResult.Add( pattern.behaviorPattern );
						pattern.addedInChoice = true;
						totalWeight -= pattern.patternWeight;
						break;
					}else{
						currentWeight += pattern.patternWeight;
					}
				}
			}
		}
		
		return defensePatternsResult;
	}

	/// <summary>
	/// Base returns an empty order; subclasses may fill these.
	/// </summary>
	public virtual List<AIBehaviorPattern> GetAnOrderForDefensePatternsToGoOutOfBreakableLayer(){
		outOfBreakablePatternsList.Clear();
		return outOfBreakablePatternsList;
	}

	public virtual List<AIBehaviorPattern> GetAnOrderForDefensePatternsToGoAwayFromArenaEdge(){
		outOfCornerPatternsList.Clear();
		return outOfCornerPatternsList;
	}

	/// <summary>
	/// Weighted random order of gap closers that suit the wanted move, either toward a precise
	/// point or to bring the player into [minWishedDistance, maxWishedDistance]. A warning is
	/// logged when none qualifies.
	/// </summary>
	public virtual List<AIBehaviorPattern> GetAnOrderForGapCloserPatterns( bool usePreciseDestination, Vector3 preciseDestinuation, float minWishedDistance, float maxWishedDistance )
	{
		gapCloserPatternsList.Clear();
		List<AIBehaviorPattern> gapCloserPatternsResult = gapCloserPatternsList;
		int totalWeight = 0;

		Vector3 destination = usePreciseDestination ? preciseDestinuation : UnitySingleton<PawnManager>.Instance.GetPlayerPawn( GameState.Arena ).transform.position;
		float playerDistance = (destination - pawnController.transform.position).magnitude;
		// Clamp the real distance into the wished band: with min 2 and max 4, a player at 6 gives
		// 4 and one at 1 gives 2. With a precise destination the value is 0.
		float currentDistance = usePreciseDestination ? 0.0f : playerDistance < minWishedDistance ? minWishedDistance : playerDistance > maxWishedDistance ? maxWishedDistance : playerDistance;
		// Approaching means the clamped distance is shorter than the real one, so a player at 6
		// with max 4 is approached and one at 1 with min 2 is not. For a precise destination it
		// means the destination lies on the player's side of the pawn (positive dot product).
		bool tryingToApproach = usePreciseDestination ? Vector3.Dot( preciseDestinuation - pawnController.transform.position, UnitySingleton<PawnManager>.Instance.GetPlayerPawn( GameState.Arena ).transform.position - pawnController.transform.position ) > 0.0f : currentDistance < playerDistance;

		for( int i = 0; i < gapCloserPatternsWeight.Count; i++ )
		{
			PatternWeight pattern = gapCloserPatternsWeight[i];
			if( pattern.behaviorPattern == null ){
				pattern.behaviorPattern = pawnController.behaviorPatternsDict[GetPatternName( EPatternType.GapCloser, pattern.patternId )];
			}
			// Each gap closer decides from the direction and destination mode whether it fits.
			if( pattern.behaviorPattern.CanUseGapCloser( tryingToApproach, usePreciseDestination ) ){
				totalWeight += pattern.patternWeight;
			}
			pattern.addedInChoice = false;
		}
		while( totalWeight > 0 )
		{
			int randomValue = Random.Range( 0, totalWeight );
			int currentWeight = 0;
			for( int i = 0; i < gapCloserPatternsWeight.Count; i++ )
			{
				PatternWeight pattern = gapCloserPatternsWeight[i];
				if( !pattern.addedInChoice && pattern.behaviorPattern.CanUseGapCloser( tryingToApproach, usePreciseDestination ) ){
					if( randomValue < currentWeight + pattern.patternWeight )
					{
						gapCloserPatternsResult.Add( pattern.behaviorPattern );
						pattern.addedInChoice = true;
						totalWeight -= pattern.patternWeight;
						break;
					}
					else
					{
						currentWeight += pattern.patternWeight;
					}
				}
			}
		}

		if( gapCloserPatternsResult.Count == 0 ){
			Debug.LogWarning( "Warning: Could not find any gap closer (precise destination? " + usePreciseDestination + ")" );
		}

		return gapCloserPatternsResult;
	}

	/// <summary>
	/// Marks a phase-start pattern as played when a pattern with its type and name actually starts,
	/// and clears the defense cache so the next ShouldDefend builds a new order.
	/// </summary>
	public void OnPatternEffectiveStart( AIBehaviorPattern pattern ){
		if( playAttackPatternAtPhaseStart && !hasPlayedPhaseStartAttackPattern && pattern.patternType == EPatternType.Attack && pattern.patternName.Equals( GetPatternName(EPatternType.Attack, phaseStartAttackPattern) ) ){
			hasPlayedPhaseStartAttackPattern = true;
		}
		if( playIdlePatternAtPhaseStart && !hasPlayedPhaseStartIdlePattern && pattern.patternType == EPatternType.Idle && pattern.patternName.Equals( GetPatternName(EPatternType.Idle, phaseStartIdlePattern) ) ){
			hasPlayedPhaseStartIdlePattern = true;
		}
		ClearDefenses();
	}

	/// <summary>
	/// No effect in the base class.
	/// </summary>
	public void OnPatternEnd( AIBehaviorPattern pattern, bool success ){
	}

	/// <summary>
	/// Compares against the sword cutoff as rerolled when the last cutoff fired.
	/// </summary>
	public bool IsReadyForMaxChainedHitsDefensePattern(){
		return ( lastChainedAttacksType == EAttackType.ChainedBullets && currentChainedHitsAmount >= maxBulletChainedHitsAmount )
			|| ( lastChainedAttacksType == EAttackType.ChainedSlashes && currentChainedHitsAmount >= maxSwordChainedHitsAmount );
	}

	/// <summary>
	/// Resets runtime state and drops every resolved behaviorPattern so the GetAnOrderFor methods
	/// look them up again from the next controller's dictionary. Phase-start flags are left for
	/// StartPhase.
	/// </summary>
	public void Dispose(){
		attackDelayTimer = -1.0f;
		currentPatternDefenses = null;
		lastAskedDefenseResults = null;
		_currentChainedHitsAmount = 0;
		_pawnController = null;

		for( int i = 0; i < attackPatternsWeight.Count; i++ ){
			attackPatternsWeight[i].behaviorPattern = null;
		}
		for( int i = 0; i < defensePatternsWeight.Count; i++ ){
			defensePatternsWeight[i].behaviorPattern = null;
		}
		for( int i = 0; i < defensePatternsWeightList.Count; i++ ){
			for( int j = 0; j < defensePatternsWeightList[i].patternsWeights.Count; j++ ){
				defensePatternsWeightList[i].patternsWeights[j].behaviorPattern = null;
			}	
		}
		for( int i = 0; i < idlePatternsWeight.Count; i++ ){
			idlePatternsWeight[i].behaviorPattern = null;
		}
		for( int i = 0; i < gapCloserPatternsWeight.Count; i++ ){
			gapCloserPatternsWeight[i].behaviorPattern = null;
		}
	}

	/// <summary>
	/// Call at the start of a phase: phase-start patterns become due again, and the next BackSlash
	/// can be refused at once.
	/// </summary>
	public void StartPhase(){
		hasPlayedPhaseStartIdlePattern = false;
		hasPlayedPhaseStartAttackPattern = false;
		ccmNoBackSlashDefenseTimer = -1.0f;
		lastHitIsCcmNoBackSlashDefense = false;
	}

	/// <summary>
	/// Base weight of the first entry with patternId in the chosen table, or 0 if there is none.
	/// For Defense, attackType picks the per-attack table, so pass a real attack type.
	/// </summary>
	public int GetWeightForPattern( EPatternType patternType, int patternId, EAttackType attackType = EAttackType.Max ){
		List<PatternWeight> patternWeightList =   patternType == EPatternType.Attack ? attackPatternsWeight
												: patternType == EPatternType.Defense ? defensePatternsWeightList[(int)attackType].patternsWeights
												: patternType == EPatternType.GapCloser ? gapCloserPatternsWeight
												: patternType == EPatternType.Idle ? idlePatternsWeight
												: null;
		for( int i = 0; i < patternWeightList.Count; i++ ){
			PatternWeight pattern = patternWeightList[i];
			if( pattern.patternId == patternId ){
				return pattern.GetBaseWeight();
			}
		}
		return 0;
	}

	public virtual int GetAttackPatternWeight( string patternName ){
		return -1;
	}

	/// <summary>
	/// Finds the entry with patternId; if none exists, appends a zero-weight entry and returns it,
	/// so this lookup can grow the table.
	/// </summary>
	public PatternWeight GetPattern( EPatternType patternType, int patternId, EAttackType attackType = EAttackType.Max ){
		List<PatternWeight> patternWeightList = 
			patternType == EPatternType.Attack ? attackPatternsWeight : 
			patternType == EPatternType.Defense ? defensePatternsWeightList[(int)attackType].patternsWeights :
			patternType == EPatternType.GapCloser ? gapCloserPatternsWeight : 
			patternType == EPatternType.Idle ? idlePatternsWeight :  
			null;
		for( int i = 0; i < patternWeightList.Count; i++ ){
			PatternWeight pattern = patternWeightList[i];
			if( pattern.patternId == patternId ){
				return pattern;
			}
		}
		PatternWeight newPattern = new PatternWeight(patternId, 0);
		patternWeightList.Add(newPattern);
		return newPattern;
	}

	/// <summary>
	/// Updates every entry with patternId, not just the first, and appends a new entry when none
	/// matches.
	/// </summary>
	public void SetWeightForPattern( EPatternType patternType, int patternId, int newWeight, EAttackType attackType = EAttackType.Max ){
		List<PatternWeight> patternWeightList = 
			patternType == EPatternType.Attack ? attackPatternsWeight : 
			patternType == EPatternType.Defense ? defensePatternsWeightList[(int)attackType].patternsWeights :
			patternType == EPatternType.GapCloser ? gapCloserPatternsWeight : 
			patternType == EPatternType.Idle ? idlePatternsWeight :  
			null;
		bool patternWasFound = false;
		for( int i = 0; i < patternWeightList.Count; i++ ){
			PatternWeight pattern = patternWeightList[i];
			if( pattern.patternId == patternId ){
				pattern.SetWeight( newWeight );
				patternWasFound = true;
			}
		}
		if( !patternWasFound ){
			patternWeightList.Add( new PatternWeight( patternId, newWeight ) );
		}
	}

	/// <summary>
	/// True for the four attack categories only.
	/// </summary>
	public static bool IsAttackCategory( int category ){
		if( category == (int) EPatternCategory.AtkSpecial || category == (int) EPatternCategory.AtkArena || category == (int) EPatternCategory.AtkArenaMove || category == (int) EPatternCategory.AtkCloseMode ){
			return true;
		}
		return false;
	}

	/// <summary>
	/// ChargingSlash does not count as a slash, unlike ChargedSlash.
	/// </summary>
	public static bool IsSlash( EAttackType attackType ){
		return attackType == EAttackType.BackSlash || attackType == EAttackType.FrontSlash || attackType == EAttackType.ChargedSlash || attackType == EAttackType.SideSlash || attackType == EAttackType.ChainedSlashes;
	}

	/// <summary>
	/// No separator is added between "patterns" and charName.
	/// </summary>
	public static string GetCharacterPatternsFilePath( string charName )
	{
		return PawnStateFactory.actionsFileFolder + "patterns" + charName;
	}

	/// <summary>
	/// Binds the controller and fits this phase to a stance. It prunes table entries whose names
	/// are missing from behaviorPatternsDict or unusable in the stance, then checks each special
	/// pattern id and, when that fails, falls back to the first usable id from GetPatternsIds.
	/// </summary>
	public virtual void Clean( AIPawnController pawnController, int stance ){
		// Assigned first: the parameter shadows the property, but GetPatternName below reads the
		// property.
		_pawnController = pawnController;

		if( confortableRangeTriggerMin < 0.0f ){
			confortableRangeTriggerMin = confortableRangeMin;
		}
		if( confortableRangeTriggerMax < 0.0f ){
			confortableRangeTriggerMax = confortableRangeMax;
		}

		if( attackPatternsWeight != null ){
			for( int i = 0; i < attackPatternsWeight.Count; i++ ){
				string patternName = GetPatternName( EPatternType.Attack, attackPatternsWeight[i].patternId );
				if( !pawnController.behaviorPatternsDict.ContainsKey( patternName ) || !pawnController.behaviorPatternsDict[patternName].CanBeUsedInStance( stance ) ){
					// GetPattern returns the existing entry with that id; i-- keeps the loop on
					// the element that slid into the freed index.
					attackPatternsWeight.Remove( GetPattern(EPatternType.Attack, attackPatternsWeight[i].patternId) );
					i--;
				}
			}
		}
		if( idlePatternsWeight != null ){
			for( int i = 0; i < idlePatternsWeight.Count; i++ ){
				string patternName = GetPatternName( EPatternType.Idle, idlePatternsWeight[i].patternId );
				if( !pawnController.behaviorPatternsDict.ContainsKey( patternName ) || !pawnController.behaviorPatternsDict[patternName].CanBeUsedInStance( stance ) ){
					idlePatternsWeight.Remove( GetPattern(EPatternType.Idle, idlePatternsWeight[i].patternId) );
					i--;
				}
			}
		}
		if( defensePatternsWeightList != null ){
			// Only attack types below Max that have a table are cleaned; negative ids are
			// do-nothing sentinels and are kept.
			for( int j = 0; j < (int)EAttackType.Max; j++ ){
				if( defensePatternsWeightList.Count > j ){
					for( int i = 0; i < defensePatternsWeightList[j].patternsWeights.Count; i++ ){
						int patternId = defensePatternsWeightList[j].patternsWeights[i].patternId;
						if( patternId >= 0 ){
							string patternName = GetPatternName( EPatternType.Defense, patternId );
							if( string.IsNullOrEmpty( patternName ) || !pawnController.behaviorPatternsDict.ContainsKey( patternName ) || !pawnController.behaviorPatternsDict[patternName].CanBeUsedInStance( stance ) ){
								PatternWeight patternTmp = GetPattern(EPatternType.Defense, patternId, (EAttackType)j);
								defensePatternsWeightList[j].patternsWeights.Remove( patternTmp );
								i--;
							}
						}
					}
				}
			}
		}
		if( gapCloserPatternsWeight != null ){
			for( int i = 0; i < gapCloserPatternsWeight.Count; i++ ){
				string patternName = GetPatternName( EPatternType.GapCloser, gapCloserPatternsWeight[i].patternId );
				if( !pawnController.behaviorPatternsDict.ContainsKey( patternName ) || !pawnController.behaviorPatternsDict[patternName].CanBeUsedInStance( stance ) ){
					gapCloserPatternsWeight.Remove( GetPattern(EPatternType.GapCloser, gapCloserPatternsWeight[i].patternId) );
					i--;
				}
			}
		}

		// An unusable chained-hit defense id is reset to -1. The first usable defense id then
		// becomes the default with a warning, or an error is logged if there is none.
		if( maxChainedBulletsDefensePatternId >= 0 ){
			string patternName = GetPatternName( EPatternType.Defense, maxChainedBulletsDefensePatternId );
			if( !pawnController.behaviorPatternsDict.ContainsKey( patternName ) || !pawnController.behaviorPatternsDict[patternName].CanBeUsedInStance( stance ) ){
				maxChainedBulletsDefensePatternId = -1;
			}
		}
		if( maxChainedBulletsDefensePatternId < 0 ){
			int[] defenseIds = GetPatternsIds( EPatternType.Defense );
			for( int i = 0; i < defenseIds.Length; i++ ){
				string patternName = GetPatternName( EPatternType.Defense, defenseIds[i] );
				if( pawnController.behaviorPatternsDict.ContainsKey( patternName ) && pawnController.behaviorPatternsDict[patternName].CanBeUsedInStance( stance ) ){
					Debug.LogWarning( "Put default defense pattern as Max chained bullets defense pattern." );
					maxChainedBulletsDefensePatternId = defenseIds[i];
					break;
				}
			}
			if( maxChainedBulletsDefensePatternId < 0 ){
				Debug.LogError( "Please add at least one defense pattern in stance " + stance + " before using this stance in game." );
			}
		}
		if( maxChainedSwordHitsDefensePatternId >= 0 ){
			string patternName = GetPatternName( EPatternType.Defense, maxChainedSwordHitsDefensePatternId );
			if( !pawnController.behaviorPatternsDict.ContainsKey( patternName ) || !pawnController.behaviorPatternsDict[patternName].CanBeUsedInStance( stance ) ){
				maxChainedSwordHitsDefensePatternId = -1;
			}
		}
		if( maxChainedSwordHitsDefensePatternId < 0 ){
			int[] defenseIds = GetPatternsIds( EPatternType.Defense );
			for( int i = 0; i < defenseIds.Length; i++ ){
				string patternName = GetPatternName( EPatternType.Defense, defenseIds[i] );
				if( pawnController.behaviorPatternsDict.ContainsKey( patternName ) && pawnController.behaviorPatternsDict[patternName].CanBeUsedInStance( stance ) ){
					Debug.LogWarning( "Put default defense pattern as Max chained sword hits defense pattern." );
					maxChainedSwordHitsDefensePatternId = defenseIds[i];
					break;
				}
			}
			if( maxChainedSwordHitsDefensePatternId < 0 ){
				Debug.LogError( "Please add at least one defense pattern in stance " + stance + " before using this stance in game." );
			}
		}
		int[] idleIds = GetPatternsIds( EPatternType.Idle );
		// The arena-death idle pattern is only checked outside close-combat phases.
		if( phaseType != EBossPhaseType.CloseCombatMode ){
			if( mcArenaDeathIdlePattern >= 0 ){
				string patternName = GetPatternName( EPatternType.Idle, mcArenaDeathIdlePattern );
				if( !pawnController.behaviorPatternsDict.ContainsKey( patternName ) || !pawnController.behaviorPatternsDict[patternName].CanBeUsedInStance( stance ) ){
					mcArenaDeathIdlePattern = -1;
				}
			}
			if( mcArenaDeathIdlePattern < 0 ){
				for( int i = 0; i < idleIds.Length; i++ ){
					string patternName = GetPatternName( EPatternType.Idle, idleIds[i] );
					if( pawnController.behaviorPatternsDict.ContainsKey( patternName ) && pawnController.behaviorPatternsDict[patternName].CanBeUsedInStance( stance ) ){
						Debug.LogWarning( "Put default idle pattern as MC arena death idle pattern." );
						mcArenaDeathIdlePattern = idleIds[i];
						break;
					}
				}
				if( mcArenaDeathIdlePattern < 0 ){
					Debug.LogError( "Please add at least one idle pattern in stance " + stance + " before using this stance in game." );
				}
			}
		}

		// Phase-start ids fall back without any log to the first usable id.
		if( phaseStartIdlePattern >= 0 ){
			string patternName = GetPatternName( EPatternType.Idle, phaseStartIdlePattern );
			if( !pawnController.behaviorPatternsDict.ContainsKey( patternName ) || !pawnController.behaviorPatternsDict[patternName].CanBeUsedInStance( stance ) ){
				phaseStartIdlePattern = -1;
			}
		}
		if( phaseStartIdlePattern < 0 ){
			for( int i = 0; i < idleIds.Length; i++ ){
				string patternName = GetPatternName( EPatternType.Idle, idleIds[i] );
				if( pawnController.behaviorPatternsDict.ContainsKey( patternName ) && pawnController.behaviorPatternsDict[patternName].CanBeUsedInStance( stance ) ){
					phaseStartIdlePattern = idleIds[i];
					break;
				}
			}
		}

		if( phaseStartAttackPattern >= 0 ){
			string patternName = GetPatternName( EPatternType.Attack, phaseStartAttackPattern );
			if( !pawnController.behaviorPatternsDict.ContainsKey( patternName ) || !pawnController.behaviorPatternsDict[patternName].CanBeUsedInStance( stance ) ){
				phaseStartAttackPattern = -1;
			}
		}
		if( phaseStartAttackPattern < 0 ){
			int[] atkIds = GetPatternsIds( EPatternType.Attack );
			for( int i = 0; i < atkIds.Length; i++ ){
				string patternName = GetPatternName( EPatternType.Attack, atkIds[i] );
				if( pawnController.behaviorPatternsDict.ContainsKey( patternName ) && pawnController.behaviorPatternsDict[patternName].CanBeUsedInStance( stance ) ){
					phaseStartAttackPattern = atkIds[i];
					break;
				}
			}
		}
	}

	/// <summary>
	/// Binds the controller without the pruning that Clean does.
	/// </summary>
	public virtual void SetPawnController( AIPawnController pawnController ){
		_pawnController = pawnController;
	}

	/// <summary>
	/// True while a phase-start pattern is still due and the controller allows phase-start
	/// patterns. The attack one takes precedence, and the idle one is considered only when no
	/// attack one is due.
	/// </summary>
	public bool ShouldPlayStartPhasePattern()
	{
		bool isShouldPlayStartPhaseAttackPattern = playAttackPatternAtPhaseStart && !hasPlayedPhaseStartAttackPattern;
		if( isShouldPlayStartPhaseAttackPattern ){
			string patternName = GetPatternName( EPatternType.Attack, phaseStartAttackPattern );
			// A missing or currently unplayable start pattern stops counting as due, unless it is
			// the pattern now playing.
			if( !pawnController.behaviorPatternsDict.ContainsKey( patternName ) || !pawnController.behaviorPatternsDict[patternName].CanBePlayed( pawnController ) ){
				if( pawnController.currentPlayedPattern == null || !pawnController.currentPlayedPattern.patternName.Equals( patternName ) ){
					isShouldPlayStartPhaseAttackPattern = false;
				}
			}
		}
		bool isShouldPlayStartPhaseIdlePattern = !isShouldPlayStartPhaseAttackPattern && playIdlePatternAtPhaseStart && !hasPlayedPhaseStartIdlePattern;

		if( isShouldPlayStartPhaseIdlePattern ){
			string patternName = GetPatternName( EPatternType.Idle, phaseStartIdlePattern );
			if( !pawnController.behaviorPatternsDict.ContainsKey( patternName ) || !pawnController.behaviorPatternsDict[patternName].CanBePlayed( pawnController ) ){
				if( pawnController.currentPlayedPattern == null || !pawnController.currentPlayedPattern.patternName.Equals( patternName ) ){
					isShouldPlayStartPhaseIdlePattern = false;
				}
			}
		}

		return ( isShouldPlayStartPhaseAttackPattern || isShouldPlayStartPhaseIdlePattern ) && pawnController.CanPlayPhaseStartPattern();
	}

	/// <summary>
	/// Base phases spawn no minions.
	/// </summary>
	public virtual bool CanSpawnMinions(){
		return false;
	}
}
