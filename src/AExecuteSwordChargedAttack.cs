/*
 * Drives a boss sword charged attack as a behavior task, stepping through EChargedAttackPhase once
 * per OnUpdate. The controller's state reports when the start animation plays and ends. The charge
 * then waits a random duration while feinting at random intervals, checks the player's distance
 * once a short reaction delay has passed, and may switch early to an invincible defensive dash.
 * The dash follows the player until close, locks a navmesh target, then plays the pattern's first
 * move and waits for the slash to finish. Two game events, subscribed in OnAwake and removed in
 * OnBehaviorComplete, can also set the defensive flag.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;


public class AExecuteSwordChargedAttack : AExecuteSpecificBehaviorPattern
{
    /// <summary>
    /// These bound startingDelayWithoutReaction, the seconds after the charge phase begins before
    /// distance checks and player events can trigger a defensive attack. The minimum also serves as
    /// the sqrDelay threshold for an imminent projectile.
    /// </summary>
    const float minStartingDelayWithoutReaction = 0.2f;
    const float maxStartingDelayWithoutReaction = 0.5f;


    float totalChargeDuration;
    float chargeTimer;
    float feintTimer;
    /// <summary>
    /// Set by the distance check, the projectile check or either event handler. Once true, the
    /// charge phase starts an invincible dash, and the dash keeps moving even when the state is not
    /// dashing.
    /// </summary>
    bool shouldTriggerDefensiveAttack = false;
    Vector3 fixedPlayerPositionTarget;
    float startingDelayWithoutReaction;
    /// <summary>
    /// True while the dash steers straight at the player. It is cleared once a navmesh target is
    /// locked, after which the dash heads for fixedPlayerPositionTarget.
    /// </summary>
    bool autoaim = true;
    /// <summary>
    /// Within this distance the dash counts as in contact: the target is locked and the attack
    /// begins.
    /// </summary>
    float contactDistance = 1.5f;

    EChargedAttackPhase attackPhase;

    ImminentHit bossNextHit;
    ImminentHit leftNextHit;
    ImminentHit rightNextHit;






    protected override string GetProtectedSpecificPatternName()
    {
        return "SwordChargeAttack";
    }

    public override void OnAwake()
    {
        base.OnAwake();

        // The handlers stay subscribed for the tree's whole life, not only while this task runs.
        // That is why the flag they set is reset in OnStart and again when the charge phase
        // starts.
        GameEventManager.OnPlayerSwordChargedAttackStart    += HandleOnPlayerSwordChargedAttackStart;
        GameEventManager.OnPlayerWillSwordAttack            += HandleOnPlayerWillSwordAttack;
        bossNextHit                                  = ImminentHit.GetEmptyImminentHit();
        leftNextHit                                  = ImminentHit.GetEmptyImminentHit();
        rightNextHit                                 = ImminentHit.GetEmptyImminentHit();


    }

    public override void OnBehaviorComplete()
    {
        base.OnBehaviorComplete();

        GameEventManager.OnPlayerSwordChargedAttackStart    -= HandleOnPlayerSwordChargedAttackStart;
        GameEventManager.OnPlayerWillSwordAttack            -= HandleOnPlayerWillSwordAttack;
    }


    public override void OnStart()
    {
        base.OnStart();

        // trigger an animation before the actual charged attack
        controller.SetAnimTrigger(UnitySingleton<HashManager>.Instance.TChargeSwordStart);
        controller.SetAnimParameter(UnitySingleton<HashManager>.Instance.PSwordCharging, true);

        autoaim = true;
        shouldTriggerDefensiveAttack = false;
        // A placeholder far in the future. Entering the charge phase replaces it with a real feint
        // interval, and feints are only checked in that phase.
        feintTimer = Time.time + 10000;
        // Drawn once per run. It is also reused to recover the charge start time as chargeTimer -
        // totalChargeDuration.
        totalChargeDuration = Random.Range(controller.pawn.swordChargeTimeMin, controller.pawn.swordChargeTimeMax);
        startingDelayWithoutReaction = Random.Range(minStartingDelayWithoutReaction, maxStartingDelayWithoutReaction);

        // The pattern is looked up here by GetProtectedSpecificPatternName, while the dash picks
        // its move with GetSpecificPatternName, so an overriding name only affects the move.
        controller.currentPlayedPattern = controller.behaviorPatternsDict[GetProtectedSpecificPatternName()];
        attackPhase = EChargedAttackPhase.None;
    }


    

    public override TaskStatus OnUpdate()
    {
        switch(attackPhase)
        {
            ////////////////
            // check for start of the anim
            case EChargedAttackPhase.None:
                // Waits for the state machine to enter the start animation before announcing the
                // charge with its total duration.
                if(controller.pawnStateController.currentState.IsStartingSwordCharging())
                {
                    attackPhase   = EChargedAttackPhase.StartAnim;
                    GameEventManager.SwordChargeStart(controller.gameObject, totalChargeDuration);
                }
                break;

            ////////////////
            // check for end of the anim, to start move
            case EChargedAttackPhase.StartAnim:
                if(!controller.pawnStateController.currentState.IsStartingSwordCharging())
                {
                    attackPhase = EChargedAttackPhase.Charge;
                    // chargeTimer is the time the automatic dash begins. For example, entering
                    // here at Time.time 10 with a 3 second charge gives 13.
                    chargeTimer = Time.time + totalChargeDuration;

                    feintTimer = Time.time + Random.Range(controller.aiPawn.swordChargeAttackMinFeintInterval, controller.aiPawn.swordChargeAttackMaxFeintInterval);

                    // Clears any flag the event handlers set before the charge began, since they
                    // run whatever the phase.
                    shouldTriggerDefensiveAttack = false;
                    controller.ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TChargeSwordAttack);

                    // Paired with EndedUninterruptibleAction in OnEnd.
                    controller.BeganUninterruptibleAction();
                }
                break;

            case EChargedAttackPhase.Charge:
                // A new feint is triggered only when none is playing and its timer has elapsed.
                // Each feint schedules the next one from the pawn's minimum and maximum interval.
                if(!controller.pawnStateController.currentState.IsFeintingSwordChargedAttack() && feintTimer <= Time.time)
                {
                    feintTimer = Time.time + Random.Range(controller.aiPawn.swordChargeAttackMinFeintInterval, controller.aiPawn.swordChargeAttackMaxFeintInterval);

                    controller.SetAnimTrigger(UnitySingleton<HashManager>.Instance.TChargeSwordFeint);
                }

                // check player position to decide whether to start or not
                if(!shouldTriggerDefensiveAttack && Time.time >= (chargeTimer - totalChargeDuration + startingDelayWithoutReaction))
                {
                    // The reaction window opens at chargeTimer - totalChargeDuration +
                    // startingDelayWithoutReaction, the charge start plus the delay. With the
                    // numbers above and a 0.3 delay, these checks begin at 10.3 and repeat each
                    // update until the flag is set.
                    Vector3 distVector       = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - transform.position;
                    float   distance     = distVector.magnitude;


                    // check for distance
                    if(distance > controller.aiPawn.swordChargeAttackMaxDistance)
                    {
                        // recharge
                        controller.SetAnimParameter(UnitySingleton<HashManager>.Instance.PSwordCharging, false);

                        // PSwordCharging is lowered before failing here, and OnEnd lowers it
                        // again.
                        return TaskStatus.Failure;
                    }
                    else
                    {
                        // check for defensive attack triggers
                        if(distance < controller.aiPawn.swordChargeAttackMinTriggerDistance)
                        {
                            // A player closer than the minimum trigger distance makes the boss
                            // attack defensively at once, skipping the projectile check.
                            shouldTriggerDefensiveAttack = true;
                        }
                        else
                        {
                            // reset
                            bossNextHit.Reset();
                            leftNextHit.Reset();
                            rightNextHit.Reset();

                            // get info about projectiles on the boss
                            UnitySingleton<ActiveProjectilesManager>.Instance.GetImminentHitsOnBoss(controller.aiPawn, ref bossNextHit, ref leftNextHit, ref rightNextHit);

                            // interrupt in case of imminent attack
                            if(bossNextHit.projectile != null && bossNextHit.sqrDelay < minStartingDelayWithoutReaction)
                            {
                                // Only bossNextHit decides here: a projectile whose sqrDelay is
                                // under minStartingDelayWithoutReaction (0.2) triggers the
                                // defensive attack.
                                shouldTriggerDefensiveAttack = true;
                            }
                        }

                    }
                }


                // start if defensive attack
                if(shouldTriggerDefensiveAttack)
                {
                    // start dash
                    StartChargedAttackDash(true);
                }
                // else start of attack time has passed
                else if(Time.time >= chargeTimer)
                {
                    // start dash
                    StartChargedAttackDash();
                }
                break;

            case EChargedAttackPhase.Dash:
            {
                // The live player distance is measured on every dash update. While autoaiming,
                // distVector also serves as the move direction.
                Vector3 distVector       = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - transform.position;
                float   distance     = distVector.magnitude;

                // already in contact, stop autoaiming on the player position
                if(distance < contactDistance)
                {
                    NavMeshHit contactHit;
                    int                     contactMask     = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();
                    Vector3                 contactPos      = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position;

                    // On contact, the target locks to the player's current position only if
                    // navmesh exists within 2 units of it; otherwise the task fails. Because
                    // autoaim is then false, the contact check below moves to the attack in this
                    // same update.
                    if(NavMesh.SamplePosition(contactPos, out contactHit, 2f, contactMask))
                    {
                        fixedPlayerPositionTarget   = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position;
                        autoaim                     = false;
                    }
                    else
                    {
                        Debug.LogWarning("Warning: Could not find destination for sword charged attack.");
                        return TaskStatus.Failure;
                    }
                }

                if(autoaim)
                {
                    // follow player while autoaiming
                    if(controller.pawnStateController.currentState.IsDashing() || shouldTriggerDefensiveAttack)
                    {
                        // Movement is applied only while the state is dashing or during a
                        // defensive attack.
                        controller.ExecuteMove(distVector, controller.navMeshAgent.speed);
                    }


                    // check if close enough
                    if(distance <= controller.aiPawn.autoAimingSwordChargeStopDistance)
                    {
                        // find spot in navmesh
                        NavMeshHit closestHit;
                        int                     mask        = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();
                        Vector3                 correctedPos= UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position;
                            
                        // Once closer than autoAimingSwordChargeStopDistance, the target freezes
                        // at the nearest navmesh point within 2 units of the player, so later
                        // updates stop tracking the player. With no navmesh there, the task fails.
                        if(NavMesh.SamplePosition(correctedPos, out closestHit, 2f, mask))
                        { 
                            fixedPlayerPositionTarget   = closestHit.position;
                            autoaim                     = false;
                        }
                        else
                        {
                            Debug.LogWarning("Warning: Could not find destination for sword charged attack.");
                            return TaskStatus.Failure;
                        }
                    }
                }
                // check if close enough
                else if(distance < contactDistance || (transform.position - fixedPlayerPositionTarget).sqrMagnitude < 0.09f)
                {
                    // Reached when in contact or within 0.3 units of the locked target (0.09 is
                    // 0.3 squared). The charging flag drops and move 0 of the pattern is played.
                    attackPhase = EChargedAttackPhase.AboutToAttack;

                    controller.SetAnimParameter(UnitySingleton<HashManager>.Instance.PSwordCharging, false);

                    // go in attack
                    AIBehaviorPatternPossibilityMove move = controller.behaviorPatternsDict[GetSpecificPatternName()].GetMove(0, controller);
                    controller.PlaySpecialPattern(move.moveName);
                }
                else if(controller.pawnStateController.currentState.IsDashing() || shouldTriggerDefensiveAttack)
                {
                    // Otherwise the dash keeps heading to the locked target while dashing or
                    // defending.
                    controller.ExecuteMove(fixedPlayerPositionTarget - transform.position, controller.navMeshAgent.speed);
                }
            }
                break;

            case EChargedAttackPhase.AboutToAttack:
                // start hit phase as soon as the attack enters recover phase
                if(controller.pawnStateController.currentState.IsSlashing())
                {
                    attackPhase = EChargedAttackPhase.Hit;
                }
                break;

            case EChargedAttackPhase.Hit:
                // check end of blend
                if(!controller.pawnStateController.currentState.IsSlashing())
                {
                    // Success comes once the slash state has ended.
                    return TaskStatus.Success;
                }
                break;
        }


        return TaskStatus.Running;
    }

    /// <summary>
    /// Moves to the dash phase and fires the attack trigger. The defensive variant also makes the
    /// pawn invincible and raises the unstoppable event, both of which are released in OnEnd.
    /// </summary>
    void StartChargedAttackDash(bool invicible = false)
    {
        attackPhase = EChargedAttackPhase.Dash;

        controller.SetAnimTrigger(UnitySingleton<HashManager>.Instance.TChargeSwordAttack);

        if(invicible)
        {
            controller.BeganInvicibleAction();
            GameEventManager.UnstoppableStart(gameObject);
        }
    }
    

    /// <summary>
    /// Player sword attack event: once the reaction window is open, a player within 4 units
    /// triggers the defensive attack.
    /// </summary>
    void HandleOnPlayerWillSwordAttack()
    {
        // check if charge is past the point where defensive attack should be able to hit
        if(Time.time >= chargeTimer - totalChargeDuration + startingDelayWithoutReaction)
        {
            // get distance to player
            Vector3 distVector   = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - transform.position;
            float distance       = distVector.magnitude;


            if (distance < 4f)
            {
                shouldTriggerDefensiveAttack = true;
            }
        }



    }

    /// <summary>
    /// Player charged attack event: once the reaction window is open, the defensive attack triggers
    /// at any distance.
    /// </summary>
    void HandleOnPlayerSwordChargedAttackStart(float chargeRatio)
    {
        if (Time.time >= (chargeTimer - totalChargeDuration + startingDelayWithoutReaction))
        {
            shouldTriggerDefensiveAttack = true;

        }
    }
    


    /// <summary>
    /// Runs whatever phase the task ended in. It stops any path and releases the uninterruptible,
    /// invincible, unstoppable and charging states.
    /// </summary>
    public override void OnEnd()
    {
        base.OnEnd();

        // stop actual move
        if (controller.navMeshAgent.hasPath)
        {
            controller.StopAndResetNavMeshAgentPath(true, true);
        }

        controller.EndedUninterruptibleAction();
        controller.EndedInvicibleAction();

        GameEventManager.UnstoppableEnd(gameObject);

        controller.SetAnimParameter(UnitySingleton<HashManager>.Instance.PSwordCharging, false);
    }


    /// <summary>
    /// Phases advance in declaration order. The charge can also fail out on distance, and the dash
    /// can fail when no navmesh point is found.
    /// </summary>
    enum EChargedAttackPhase
    {
        None,
        StartAnim,
        Charge,
        Dash,
        AboutToAttack,
        Hit,
    }

}
