using System.Collections;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// Works together with NPCScaleClonePawnController.
/// A clone run towards the player, and attacks with a synchronized timing so it is a "cone" 
/// spread around the player stepping on his feet. This attack isn't independent from the other clone, 
/// it is synchronized to the right relative time to hit the player. The relative timing is determined by the scale scripted sequence
/// Attacks can be dependent from individual clone state, or can be done while running to a waypoint with a delay after
/// </summary>
public class ScaleClone : BossMinion
{
    /// <summary>
    /// The clone keeps its own controller reference, cached once in Awake; every other member reads
    /// it through here.
    /// </summary>
    private NPCScaleClonePawnController scaleClonePawnController;
    private bool								shouldAttack;
    private bool justSpawned=false;
    private bool hasDisabledEnemy;
    private bool hasBeenActivatedOnce = false;

    public NPCScaleClonePawnController controller
    {
        get { return scaleClonePawnController; }
    }
    
    public override bool readyToUse
    {
        get { return !enabled; }
    }

  
    /// <summary>
    /// Reads the water level from the arena boss pawn, so a boss pawn for GameState.Arena must
    /// exist before any clone wakes up.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        scaleClonePawnController = GetComponent<NPCScaleClonePawnController>();
        scaleClonePawnController.waterLevelTransform = ((NPCScalePawnController)UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController).waterLevelTransform;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

 

    public override void Init(int _prefabId, Vector3 startPosition)
    {
        base.Init(_prefabId, startPosition);
        scaleClonePawnController.aiPawn.navMeshAgent.enabled = true;

        GameEventManager.EnemyEnable(scaleClonePawnController.aiPawn);
    }

    /// <summary>
    /// The first deactivation builds the pattern dictionaries and hides the clone without touching
    /// its animator; later ones go through the full Sleep path.
    /// </summary>
    public override void Desactivate()
    {
        scaleClonePawnController.aiPawn.navMeshAgent.enabled = false;

        if(hasBeenActivatedOnce)
        {
            Sleep(true);
        }
        else
        {
            // We can only create the patterns once after the first desactivation: after that we can use the ones we did.
            scaleClonePawnController.CreatePatternsDicts();

            Sleep(true, true);
            hasBeenActivatedOnce = true;

            StartCoroutine(DeactivateAnimatorAfterOneFrame());
        }
    }

    /// <summary>
    /// Waits frame by frame until the pawn, its animator and a non-default state exist, so the
    /// animator is disabled only after it has left its initial state.
    /// </summary>
    System.Collections.IEnumerator DeactivateAnimatorAfterOneFrame()
    {
        do
        {
            yield return Yielders.EndOfFrame;
        } while (scaleClonePawnController.pawn == null || scaleClonePawnController.pawn.animator == null || scaleClonePawnController.pawnStateController == null ||
            scaleClonePawnController.pawnStateController.currentState == null || scaleClonePawnController.pawnStateController.currentState is DefaultPawnState);

        scaleClonePawnController.pawn.animator.enabled = false;
        scaleClonePawnController.enabled = false;
        scaleClonePawnController.aiPawn.sideColliders.gameObject.SetActive(false);
        enabled = false;
    }

    private void OnDifficultyChanged(GameDifficulty obj)
    {
        enabled = true;
        StartCoroutine(AllowAnimatorInit());
    }

    /// <summary>
    /// Enables the animator for exactly one frame and then disables it and this component again.
    /// </summary>
    private System.Collections.IEnumerator AllowAnimatorInit()
    {
        yield return Yielders.EndOfFrame;
        animator.enabled = true;
        yield return Yielders.EndOfFrame;
        animator.enabled = false;
        enabled = false;
    }

    /// <summary>
    /// With firstTime set, only root motion, visibility and position change; the animator,
    /// controller and colliders are left to the deactivation coroutine.
    /// </summary>
    private void Sleep(bool sleep, bool firstTime = false)
    {
        scaleClonePawnController.aiPawn.rootMotionController.enabled = !sleep;
        scaleClonePawnController.aiPawn.SetVisible(!sleep);
        if(!firstTime)
        {
            if(sleep)
            {
                animator.Play(UnitySingleton<HashManager>.Instance.NormalIdle);
            }
            enabled = !sleep;
            if(sleep)
            {
                // Make sure that the behaviour tree doesn't play the idle animation
                BehaviorManager.instance.Tick(scaleClonePawnController.behaviourTree);
            }
            scaleClonePawnController.pawn.animator.enabled = !sleep;
            scaleClonePawnController.enabled = !sleep;
            scaleClonePawnController.aiPawn.sideColliders.gameObject.SetActive(!sleep);
        }
        if(sleep)
        {
            // Parks the sleeping clone far outside the arena, at (9999, 9999, 9999), instead of
            // deactivating its GameObject.
            this.transform.position = 9999.0f * Vector3.one;
        }
    }

    /// <summary>
    /// Wakes the clone first, so the base reset and the state cleared after it act on an active
    /// clone.
    /// </summary>
    public override void PoolableReset()
    {
        Sleep(false);

        base.PoolableReset();
        shouldAttack							= false;
        hasDisabledEnemy						= false;
        
        // When we reset the clone, we have to make sure that we are doing a synchronized pattern or not
        // If the owner is doing a synchronized pattern, the clone will go to its waypoint and wait for the pattern to begin
        scaleClonePawnController.doingSynchronizedPattern = owner.aiPawnController.currentPlayedPattern != null &&
            owner.aiPawnController
                 .currentPlayedPattern
                 .GetCharacterSpecificBool(AIBehaviorPattern.SPEC_SETTINGS_SYNCHRONIZED_PATTERN);
        scaleClonePawnController.goingToSynchronizedWaypoint = false;
        scaleClonePawnController.waitingForSynchronizedPattern = false;
        scaleClonePawnController.playSynchronizedPatternIdlePattern = false;
        animator.ResetTrigger(UnitySingleton<HashManager>.Instance.TCloneSmoothKill);
        animator.ResetTrigger(UnitySingleton<HashManager>.Instance.THitGround);

        // HP is refilled from the controller's maxHp on every reuse from the pool.
        damageable.maxHP = scaleClonePawnController.maxHp;
        damageable.hp = scaleClonePawnController.maxHp;

        scaleClonePawnController.ResetClone();
        
        // The model is dropped 5 units below its root for one frame; Update puts it back to zero
        // on the next frame.
        scaleClonePawnController.pawn.model.transform.localPosition = new Vector3(0, -5, 0);

        justSpawned = true;
    }

    protected override bool ShouldPlaySpawnAnim()
    {
        return !((NPCScalePawnController)UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController).spawningClonesWithPattern;
    }

    public override void Update()
    {
        base.Update();

        if(justSpawned)
        {
            justSpawned = false;
            // Small "hack" : when we spawn the clone, it falls on the ground and plays an animation. 
            // This animation is phase-dependant and the transition is always the same. 
            // We want to avoid using the model's root motion for the animation (because we don't want it to fall down)
            // So we only play it if the pawn is not falling. In reality, the pawn will always fall, so we just play this 
            // line after a frame after spawning the clone, and we prevent the clone from using the root motion.
            scaleClonePawnController.pawn.model.transform.localPosition = Vector3.zero;
        }

        // Once the current pattern turns into a chase, a pending attack request is dropped.
        if(shouldAttack)
        {
            // We stop attacking if pattern can't attack
            if(scaleClonePawnController.currentPlayedPattern != null &&
            scaleClonePawnController.currentPlayedPattern.patternType == BossPhase.EPatternType.GapCloser)
            {
                shouldAttack = false;
            }
        }
    }

    public override void Attack()
    {
        shouldAttack			                   = true;
    }

    /// <summary>
    /// A clone cannot attack while dying, while chasing, or when it has no phase.
    /// </summary>
    public override bool CanAttack()
    {
        return !isDying && 
            (scaleClonePawnController.currentPlayedPattern == null ||
             scaleClonePawnController.currentPlayedPattern.patternType != BossPhase.EPatternType.GapCloser) &&
            scaleClonePawnController.currentPhase != null &&
        scaleClonePawnController.currentPhase.CanAttack();
    }
    
    public override bool ShouldAttack()
    {
        return CanAttack();
    }

    public bool IsNextToAttack()
    {    
        bool nextToAttack			= shouldAttack;
        
        return nextToAttack;
    }

    public override void Kill(bool immediate)
    {
        shouldAttack = false;
        DisableEnemyForPawnManager();
        base.Kill(immediate);
    }

    public void SmoothKill()
    {
        if (!isDying)
        {
            SetTrigger(UnitySingleton<HashManager>.Instance.TCloneSmoothKill);
            DisableEnemyForPawnManager();
        }
    }

    protected override void Die()
    {
        if(!isDying)
        {
            shouldAttack = false;
            SetTrigger(UnitySingleton<HashManager>.Instance.THitGround);
            DisableEnemyForPawnManager();
        }
        base.Die();
    }

    public override void OnDeathAnimEnd()
    {
        DisableEnemyForPawnManager();
        base.OnDeathAnimEnd();
    }

    /// <summary>
    /// Ensures EnemyDisable fires only once per spawn, even if Kill, SmoothKill, Die and
    /// OnDeathAnimEnd all run; PoolableReset clears the flag.
    /// </summary>
    private void DisableEnemyForPawnManager()
    {
        if(!hasDisabledEnemy)
        {
            GameEventManager.EnemyDisable(scaleClonePawnController.aiPawn);
            hasDisabledEnemy = true;
        }
    }

    public override bool CanBeMovedWhileOffscreen()
    {
        return false;
    }

    public override bool ShouldSpawnOffscreen()
    {
        return false;
    }

    /// <summary>
    /// Compares squared distances: 16 means the two must be more than 4 units apart.
    /// </summary>
    public override bool IsSpawnPositionFarEnoughFromOtherMinion(Vector3 position, BossMinion otherMinion)
    {
        return (position - otherMinion.transform.position).sqrMagnitude > 16.0f;
    }

    #region Synchronized pattern logic
    public bool IsBusy()
    {
        return DidJustSpawned() || isDying;
    }

    /// <summary>
    /// The next minion may take its turn only after this clone has no pending attack.
    /// </summary>
    public override bool CanGoToNextAttackingMinion()
    {
        return !shouldAttack;
    }

    /// <summary>
    /// Any change of mode cancels a pending attack; leaving sync mode also clears all waypoint and
    /// wait flags.
    /// </summary>
    public void SetSynchronizedPatternState(bool synchronized)
    {
        scaleClonePawnController.doingSynchronizedPattern = synchronized;

        shouldAttack = false;

        if (!synchronized)
        {
            scaleClonePawnController.goingToSynchronizedWaypoint = false;
            scaleClonePawnController.waitingForSynchronizedPattern = false;
            scaleClonePawnController.playSynchronizedPatternIdlePattern = false;
        }
    }

    public void SynchronizedGoToWaypoint(GameObject waypoint)
    {
        scaleClonePawnController.GoToSynchronizedWaypoint(waypoint);
    }

    public void PrepareForSynchronizedPattern(string patternName)
    {
        scaleClonePawnController.PrepareForSynchronizedPattern(patternName);
    }

    public bool CanStartSynchronizedPattern()
    {
        bool start = scaleClonePawnController.waitingForSynchronizedPattern && !isDying;
        
        return start;
  
    }

    /// <summary>
    /// Reads pawnStateController.currentState without a null check, so it must be set while the
    /// clone is alive.
    /// </summary>
    public bool HasSynchronizedActionInProgress()
    {
        return !isDying && (scaleClonePawnController.HasSynchronizedActionInProgress() || 
            scaleClonePawnController.pawnStateController.currentState.IsInAutomaticSequence() ||
            DidJustSpawned());
    }
    #endregion
}
