/*
 * Counts consecutive player hits on the boss and lets a behavior-tree conditional succeed once a
 * chain of at least two recent hits of the same kind should be defended against. OnHit runs on the
 * global hit event and updates the count, the time of the last hit and the attack kind, and copies
 * the count into the boss phase's currentChainedHitsAmount. OnUpdate reads that shared state each
 * tick and, on success, writes the attack kind into attackTypeRef. The newHit flag lets each
 * counted hit produce at most one success, and a game reset clears the chain.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CChainedHits : Conditional
{
    public SharedInt attackTypeRef;

    private AIPawn boss;
    private float lastHitTime = -1;
    private int currentSuccessiveHits = 0;
    private bool newHit;
    /// <summary>
    /// A chain breaks when more than 0.7 seconds pass between two hits.
    /// </summary>
    private float maxIntervalBetween2Hits = 0.7f;
    private bool debugLog = false;
    private BossPhase.EAttackType lastAttackType = BossPhase.EAttackType.ChainedSlashes;

    public override void OnAwake()
    {
        if (boss == null) boss = gameObject.GetComponent<AIPawn>();
        GameEventManager.OnHit += OnHit;
        GameEventManager.OnGameReset += HandleOnGameReset;
    }

    public override void OnBehaviorComplete()
    {
        GameEventManager.OnHit -= OnHit;
        GameEventManager.OnGameReset -= HandleOnGameReset;
    }

    void HandleOnGameReset()
    {
        currentSuccessiveHits = 0;
        newHit = false;
        lastHitTime = -1;
    }

    private void OnHit (HitResolution hitResolution)
    {
	    if(currentSuccessiveHits > 0)
	    {
	        // This check runs on every hit event, even ones not aimed at the boss. It resets the
	        // running chain if the weapon kind differs from the previous hit (bullets map to
	        // ChargedBullet, all else to ChainedSlashes), if the previous hit is older than the
	        // interval, or if the boss is already doing its max-chained-hits defense pattern.
	        // Example: a slash at t=1.0 and then a bullet at t=1.3 restart the count, and the
	        // bullet becomes hit 1.
	        if((int)lastAttackType != (hitResolution.hitProperties.type == HitProperties.EHitType.Bullet ? (int)BossPhase.EAttackType.ChargedBullet : (int)BossPhase.EAttackType.ChainedSlashes)
	            || lastHitTime < Time.time-maxIntervalBetween2Hits
	            || (boss.pawnController as AIPawnController).IsDoingMaxChainedHitsDefensePattern())
	        {
	            currentSuccessiveHits = 0;
                boss.aiPawnController.currentPhase.currentChainedHitsAmount = currentSuccessiveHits;
	        }
	    }
	    		
        // Only hits on the boss game object whose instigator pawn is the player extend the chain.
        if (hitResolution.targetGo == boss.gameObject && hitResolution.instigatorPawnOwner != null && hitResolution.instigatorPawnOwner.IsPlayer())
        {
            if (debugLog)
            {
            }

            currentSuccessiveHits++;
            newHit = true;
            lastHitTime = Time.time;
            lastAttackType = hitResolution.hitProperties.type == HitProperties.EHitType.Bullet ? BossPhase.EAttackType.ChargedBullet : BossPhase.EAttackType.ChainedSlashes;
            boss.aiPawnController.currentPhase.currentChainedHitsAmount = currentSuccessiveHits;
        }
    }

    public override TaskStatus OnUpdate()
    {
        // A chain needs at least two hits, and the boss must be neither weakened nor excluded by
        // its controller from chained-hit defense.
        if (currentSuccessiveHits > 1 && !boss.aiPawnController.IsWeakened() && boss.aiPawnController.ShouldDefendAgainstChainedHits())
        {
            // A stale chain is also dropped here, so it expires even when no further hit event
            // arrives.
            if (lastHitTime >= Time.time - maxIntervalBetween2Hits)
            {
                // Success consumes newHit, so the same hit cannot trigger twice, while a third hit
                // in the chain can trigger again.
                if (currentSuccessiveHits> 1 && newHit && !boss.pawnStateController.currentState.nextStateTriggered && boss.aiPawnController.currentPhase.ShouldDefend(lastAttackType))
                {
                    attackTypeRef.Value = (int)lastAttackType;
                    boss.aiPawnController.currentPhase.currentChainedHitsAmount = currentSuccessiveHits;
                    newHit = false;
                    return TaskStatus.Success;
                }
            }
            else
            {
                currentSuccessiveHits = 0;
                boss.aiPawnController.currentPhase.currentChainedHitsAmount = currentSuccessiveHits;
            }

        }
        
        return TaskStatus.Failure;
    }
}
