/*
 * Works as a clone of the scale boss. It holds its own phase and a shield pool sized by maxHp, and
 * every hit goes into that pool. It takes part in synchronized patterns through three pieces of
 * state. PrepareForSynchronizedPattern arms a wait that the currentPlayedPattern setter clears
 * when the named pattern starts. GoToSynchronizedWaypoint arms a one-shot warp that
 * HandleTeleportGapCloser consumes. HasSynchronizedActionInProgress reports whether any of these
 * is still pending, or whether a non-idle pattern is playing.
 */
using UnityEngine;

public class NPCScaleClonePawnController : NPCScalePawnController
{
    public int maxHp;

    public float initialMinUnderwaterIdleDuration = 0.3f;
    public float initialMaxUnderwaterIdleDuration = 1.5f;

    public bool doingSynchronizedPattern { get; set; }
    public bool goingToSynchronizedWaypoint { get; set; }
    public bool waitingForSynchronizedPattern { get; set; }
    public string synchronizedPatternName { get; set; }
    public bool playSynchronizedPatternIdlePattern { get; set; }

    private GameObject synchronizedWaypoint;

    private BossPhase _currentPhase;
    public override BossPhase currentPhase { get { return _currentPhase; } }
    public override float shieldHPMax { get { return maxHp; } }
    
    
    public override AIBehaviorPattern currentPlayedPattern
    {
        get
        {
            return base.currentPlayedPattern;
        }
        set
        {
            // The wait ends only when the pattern changes to a different, non-null one whose name
            // matches the prepared name. The base setter still runs afterwards, so the animator
            // and synchronization handling happen on every change.
            if(value != null && value != _currentPlayedPattern && waitingForSynchronizedPattern && value.patternName.Equals(synchronizedPatternName))
            {
                waitingForSynchronizedPattern = false;
                playSynchronizedPatternIdlePattern = true;
            }

            base.currentPlayedPattern = value;
        }
    }

    public override void Awake()
    {
        base.Awake();

        // Runs after base.Awake, so this (9999, 9999, 9999) position replaces whatever the base
        // set.
        initialPosition = Vector3.one * 9999;
    }

    public void ResetClone()
    {
        // Refills the shield to maxHp through shieldHPMax.
        _shieldHp = shieldHPMax;
    }

    public void SetClonePhase(BossPhase clonePhase)
    {
        _currentPhase = clonePhase;

        // Gives the phase a back-reference to this clone, so the phase drives this controller and
        // not the main boss.
        _currentPhase.SetPawnController(this);
    }

    public override bool HasCCM()
    {
        return false;
    }

    /// <summary>
    /// Because base.Awake calls this virtual method, clones never subscribe to the end-fight OnHit
    /// handler.
    /// </summary>
    public override bool IsMainEnemy()
    {
        return false;
    }

    public override bool ShouldReceiveHPDamages()
    {
        return true;
    }

    public override void ReceiveDamages(float damage, HitResolution hitResolution)
    {
        // Subtracts straight from the shield with no clamp, so it can go below zero. The base
        // end-fight check is skipped because base is not called.
        _shieldHp -= damage;
    }

    public void GoToSynchronizedWaypoint(GameObject waypoint)
    {
        goingToSynchronizedWaypoint = true;
        synchronizedWaypoint = waypoint;
    }

    public override bool HandleTeleportGapCloser()
    {
        if (goingToSynchronizedWaypoint)
        {
            // Cleared before sampling, so a failed warp is not retried on the next gap closer.
            goingToSynchronizedWaypoint = false;

            int combMask = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();

            NavMeshHit hit;
            // Searches within 2 units of the waypoint on the default ground mask. Even when
            // nothing is found, it returns true, so the base gap closer does not run.
            if (NavMesh.SamplePosition(synchronizedWaypoint.transform.position, out hit, 2f, combMask))
            {
                Warp(hit.position);
                transform.rotation = synchronizedWaypoint.transform.rotation;
            }
            else
            {
                Debug.LogWarning("Warning: Scale clone couldn't teleport to " + synchronizedWaypoint.name);
            }

            return true;
        }

        return base.HandleTeleportGapCloser();
    }

    public void PrepareForSynchronizedPattern(string patternName)
    {
        synchronizedPatternName = patternName;
        waitingForSynchronizedPattern = true;
    }

    public bool HasSynchronizedActionInProgress()
    {
        return (_currentPlayedPattern != null && _currentPlayedPattern.patternType != BossPhase.EPatternType.Idle) || goingToSynchronizedWaypoint || waitingForSynchronizedPattern;
    }

    /// <summary>
    /// Keeps the clone's NavMesh agent values across a reset.
    /// </summary>
    public override bool ShouldNavmeshAgentValuesBeResettedToDefaultAtReset()
    {
        return false;
    }
}
