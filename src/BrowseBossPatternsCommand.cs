/*
 * Debug commands that make the arena boss play a chosen pattern next. Each pick raises the
 * pattern's weight to 999999 and clears its cooldown, and those changes are undone when the next
 * pattern is picked, on game reset or on quit. BrowseBossPatterns and MoveToNextBossPattern walk
 * the current phase's attack patterns. They share one static cursor and one set of cached
 * originals, so either command continues from where the other stopped. SwitchDefensePattern does
 * the same for defense patterns with a per-instance cursor.
 */
using UnityEngine;

public class BrowseBossPatterns : DebugCommand
{
	public static bool shouldDisplayDebugPatternName = false;
	
	/// <summary>
	/// Phase the cursor belongs to. It is null until the first successful pick and again after a
	/// failed search.
	/// </summary>
	protected static BossPhase currentBossPhase = null;
	/// <summary>
	/// The phase's original delayBetweenTwoAttackPatterns, cached when the phase is first browsed
	/// and put back when the phase changes or the game resets.
	/// </summary>
	protected static float lastPhaseMinAttackDelay = 0.0f;
	
	/// <summary>
	/// Attack pattern id being forced, or -1 for none. The next search starts just after this id's
	/// position.
	/// </summary>
	protected static int currentAttackPatternId = -1;
	/// <summary>
	/// Original weight and minInterval of the forced pattern; every restore writes these back.
	/// </summary>
	protected static int lastPatternBaseWeight = 0;
	
	protected static float lastPatternBaseDelay = 0;
	
	public static string currentDebugPatternName = string.Empty;
	
    /****************************************************/
    /* Constructor                                      */
    /****************************************************/

    public BrowseBossPatterns() : base(800)
    {
		// Registered here so that a game reset puts back the boosted values; OnApplicationQuit
		// removes the handler before doing the same restore.
		GameEventManager.OnGameReset += HandleOnGameReset;
    }
    
	public override void OnApplicationQuit()
    {
		GameEventManager.OnGameReset -= HandleOnGameReset;
		
		HandleOnGameReset();
		
		base.OnApplicationQuit();
	}
	
	void HandleOnGameReset()
	{
		if(currentBossPhase != null)
		{
			// Only acts once a pattern has been picked. It restores the phase delay, the pattern
			// weight and its minInterval, then clears the cursor and the on-screen name.
			if(currentAttackPatternId >= 0)
			{
				currentBossPhase.delayBetweenTwoAttackPatterns = lastPhaseMinAttackDelay;
				currentBossPhase.SetWeightForPattern(BossPhase.EPatternType.Attack, currentAttackPatternId, lastPatternBaseWeight);
				
				UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController.behaviorPatternsDict[currentBossPhase.GetPatternName(BossPhase.EPatternType.Attack, currentAttackPatternId)].minInterval = lastPatternBaseDelay;
				
				currentAttackPatternId = -1;
				currentBossPhase = null;
				shouldDisplayDebugPatternName = false;
				currentDebugPatternName = string.Empty;
			}
		}
	}
	
    /****************************************************/
    /* Overridden Methods                               */
    /****************************************************/
    
    public override string GetDisplayName()
    {
		return "Browse all boss patterns";
    }

	
	public override void Execute()
    {
		// The restore runs before any phase switch, so the originals go back to the phase they
		// were taken from.
		if(currentBossPhase != null)
		{
			// Restore last pattern weight and delay
			currentBossPhase.SetWeightForPattern(BossPhase.EPatternType.Attack, currentAttackPatternId, lastPatternBaseWeight);
			UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController.behaviorPatternsDict[currentBossPhase.GetPatternName(BossPhase.EPatternType.Attack, currentAttackPatternId)].minInterval = lastPatternBaseDelay;
		}
		
		BossPhase bp = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController.currentPhase;
		// On a new phase, the old phase gets its delay back and the cursor restarts. The new
		// phase's delay is cached and set to 0 while browsing.
		if(bp != currentBossPhase)
		{
			if(currentBossPhase != null)
			{
				currentBossPhase.delayBetweenTwoAttackPatterns = lastPhaseMinAttackDelay;
			}
			
			currentAttackPatternId = -1;
			currentBossPhase = bp;
			
			lastPhaseMinAttackDelay = currentBossPhase.delayBetweenTwoAttackPatterns;
			currentBossPhase.delayBetweenTwoAttackPatterns = 0;
		}
		
		int[] bossPatternsId = currentBossPhase.GetPatternsIds(BossPhase.EPatternType.Attack);
		
		// Position of the current id, or -1 if it is not in this phase, so the first try lands on
		// index 0.
		int bossPatternsIndex = -1;
		
		for(int i=0; i<bossPatternsId.Length; i++)
		{
			if(bossPatternsId[i] == currentAttackPatternId)
			{
				bossPatternsIndex = i;
			}
		}
		
		// Makes at most one full lap, wrapping with modulo; int.MaxValue marks success and ends
		// the loop. Example: ids {3, 5, 8} with current id 5 give index 1, so 8 is tried, then 3,
		// then 5.
		int numEmergencyBreak = 0;
		while(numEmergencyBreak < bossPatternsId.Length)
		{
			numEmergencyBreak++;
			
			bossPatternsIndex++;
			bossPatternsIndex = bossPatternsIndex % bossPatternsId.Length;
				
			currentAttackPatternId = bossPatternsId[bossPatternsIndex];
			
			if(IsPatternIdValid(currentAttackPatternId))
			{
				numEmergencyBreak = int.MaxValue;
			}
		}
		
		// No valid id was found, including an empty array where the loop never runs. The cursor
		// and display fields are cleared and nothing is boosted.
		if(numEmergencyBreak != int.MaxValue)
		{
			currentAttackPatternId = -1;
			currentBossPhase = null;
			shouldDisplayDebugPatternName = false;
			currentDebugPatternName = string.Empty;
			return;
		}
		
		// Cache previous pattern weight and delay
		lastPatternBaseWeight = currentBossPhase.GetWeightForPattern(BossPhase.EPatternType.Attack, currentAttackPatternId);
		// The weight cached on the line above is the value every later restore writes back.
		currentBossPhase.SetWeightForPattern(BossPhase.EPatternType.Attack, currentAttackPatternId, 999999);
		
		AIBehaviorPattern pattern = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController.behaviorPatternsDict[currentBossPhase.GetPatternName(BossPhase.EPatternType.Attack, currentAttackPatternId)];
		
		// The cooldown is cached and then zeroed, and the pattern is marked ready, so it can be
		// chosen right away.
		lastPatternBaseDelay = pattern.minInterval;
		pattern.minInterval = 0;
		pattern.SetReadyToPlay();

		shouldDisplayDebugPatternName = true;
		currentDebugPatternName = pattern.patternName;
	}
	
	/// <summary>
	/// Subclass hook. The base accepts every id, so plain browsing visits all attack patterns in
	/// order.
	/// </summary>
	protected virtual bool IsPatternIdValid(int patternIndex)
	{
		return true;
	}
	
	public override bool Activable()
	{
		return true;
	}
}

/// <summary>
/// Same browse, but skips attack patterns whose weight in the current phase is 0 or less. It shares
/// the base class's static cursor.
/// </summary>
public class MoveToNextBossPattern : BrowseBossPatterns
{
    /****************************************************/
    /* Constructor                                      */
    /****************************************************/

    public MoveToNextBossPattern() : base()
    {
    }

    /****************************************************/
    /* Overridden Methods                               */
    /****************************************************/
    
    public override string GetDisplayName()
    {
		return "Switch phase boss pattern";
    }
	
	protected override bool IsPatternIdValid(int patternId) 
	{
		// Runs after the previous pick's weight has been restored and before the new pick is
		// boosted, so it sees original weights.
		return BrowseBossPatterns.currentBossPhase.GetWeightForPattern(BossPhase.EPatternType.Attack, patternId) > 0;
	}
}

/// <summary>
/// Forces a defense pattern by boosting the same index in entries 0 and 6 of the phase's
/// defensePatternsWeightList. The cursor and cached weights belong to the instance; the display
/// fields are static.
/// </summary>
public class SwitchDefensePattern : DebugCommand
{
	private BossPhase currentBossPhase = null;
	
	private int currentDefensePatternIndex = -1;
	
	private int lastPatternFrontSlashBaseWeight = 0;
	private int lastPatternSimpleBulletBaseWeight = 0;
	
	public static bool shouldDisplayDebugPatternName = false;
	public static string currentDebugPatternName = string.Empty;
	
    /****************************************************/
    /* Constructor                                      */
    /****************************************************/

    public SwitchDefensePattern() : base(900)
    {
		GameEventManager.OnGameReset += HandleOnGameReset;
    }
    
	public override void OnApplicationQuit()
    {
		GameEventManager.OnGameReset -= HandleOnGameReset;
		
		HandleOnGameReset();
		
		base.OnApplicationQuit();
	}
	
	void HandleOnGameReset()
	{
		if(currentBossPhase != null)
		{
			if(currentDefensePatternIndex >= 0)
			{
				currentBossPhase.defensePatternsWeightList[0].patternsWeights[currentDefensePatternIndex].SetWeight(lastPatternFrontSlashBaseWeight);
				currentBossPhase.defensePatternsWeightList[6].patternsWeights[currentDefensePatternIndex].SetWeight(lastPatternSimpleBulletBaseWeight);
				
				currentDefensePatternIndex = -1;
				currentBossPhase = null;
				shouldDisplayDebugPatternName = false;
				currentDebugPatternName = string.Empty;
			}
		}
	}
	
    /****************************************************/
    /* Overridden Methods                               */
    /****************************************************/
    
    public override string GetDisplayName()
    {
		return "Switch boss defense";
    }
	
	public override void Execute()
    {
		AIPawnController controller = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController;
		
		// Indices come from entry 0's list, so entry 6's list must be at least as long or this
		// lookup throws.
		if(currentBossPhase != null)
		{
			// Restore last pattern weight and delay
			currentBossPhase.defensePatternsWeightList[0].patternsWeights[currentDefensePatternIndex].SetWeight(lastPatternFrontSlashBaseWeight);
			currentBossPhase.defensePatternsWeightList[6].patternsWeights[currentDefensePatternIndex].SetWeight(lastPatternSimpleBulletBaseWeight);
		}
		
		BossPhase bp = controller.currentPhase;
		// A new phase only restarts the cursor; this command changes no phase-level delay.
		if(bp != currentBossPhase)
		{
			currentDefensePatternIndex = -1;
			currentBossPhase = bp;
		}
		
		int numEmergencyBreak = 0;
		// Makes at most one lap over entry 0's patterns. Entries with a negative patternId are
		// skipped, and the rest must be usable in the boss's current stance. Example: with three
		// entries and index 2, index 0 is tried next.
		while(numEmergencyBreak < currentBossPhase.defensePatternsWeightList[0].patternsWeights.Count)
		{
			numEmergencyBreak++;
			
			currentDefensePatternIndex++;
			
			currentDefensePatternIndex = currentDefensePatternIndex % currentBossPhase.defensePatternsWeightList[0].patternsWeights.Count;
			
			int defensePatternId = currentBossPhase.defensePatternsWeightList[0].patternsWeights[currentDefensePatternIndex].patternId;
			
			if(defensePatternId >= 0)
			{
				// The name is written even for rejected candidates; the failure path below clears
				// it.
				currentDebugPatternName = currentBossPhase.GetPatternName(BossPhase.EPatternType.Defense, defensePatternId);
				
				bool patternIsValid = controller.behaviorPatternsDict[currentDebugPatternName].CanBeUsedInStance(controller.currentStance);
				
				if(patternIsValid)
				{
					numEmergencyBreak = int.MaxValue;
				}
			}
		}
		
		// No pattern is usable in this stance, so the state is dropped and the next run starts
		// fresh.
		if(numEmergencyBreak != int.MaxValue)
		{
			currentDefensePatternIndex = -1;
			currentBossPhase = null;
			shouldDisplayDebugPatternName = false;
			currentDebugPatternName = string.Empty;
			return;
		}
		
		// Cache previous pattern weight and delay
		lastPatternFrontSlashBaseWeight = currentBossPhase.defensePatternsWeightList[0].patternsWeights[currentDefensePatternIndex].patternWeight;
		lastPatternSimpleBulletBaseWeight = currentBossPhase.defensePatternsWeightList[6].patternsWeights[currentDefensePatternIndex].patternWeight;

		currentBossPhase.defensePatternsWeightList[0].patternsWeights[currentDefensePatternIndex].SetWeight(999999);
		currentBossPhase.defensePatternsWeightList[6].patternsWeights[currentDefensePatternIndex].SetWeight(999999);
		
		shouldDisplayDebugPatternName = true;
	}
	
	public override bool Activable()
	{
		return false;
	}
}
