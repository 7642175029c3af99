/*
 * Watches the player's sword attacks and succeeds for a short window after the player starts one
 * that targets this boss, as long as the player still faces it. OnPlayerWillSwordAttack decides
 * whether the swing can reach the boss, notifies the boss controller, and opens a 0.2 second
 * window that stores the sword charge. The end-of-attack event, a sword hit on the boss or a game
 * reset close the window early. On success, OnUpdate copies the stored charge into
 * incomingHitCharge.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;

public class CIncomingSlash : Conditional
{
    public SharedFloat incomingHitCharge;

    private AIPawn boss;
    private bool incomingSlash;
    private float slashTimer = -1;
    /// <summary>
    /// Length in seconds of the window during which an announced slash still counts.
    /// </summary>
    private float slashValidityDuration = 0.2f;
    private float _incomingHitCharge;

    private bool debugLog = false;

    public override void OnAwake()
    {
        GameEventManager.OnPlayerWillSwordAttack += OnPlayerWillSwordAttack;
        GameEventManager.OnPlayerSwordAttackEnd += OnPlayerSwordAttackEnd;
        GameEventManager.OnHit += HandleOnHit;
        GameEventManager.OnGameReset += HandleOnGameReset;

        if (boss == null)
        {
            boss = gameObject.GetComponent<AIPawn>();
        }
    }

    public override void OnBehaviorComplete()
    {
        GameEventManager.OnPlayerWillSwordAttack -= OnPlayerWillSwordAttack;
        GameEventManager.OnPlayerSwordAttackEnd -= OnPlayerSwordAttackEnd;
        GameEventManager.OnHit -= HandleOnHit;
        GameEventManager.OnGameReset -= HandleOnGameReset;
    }

    void HandleOnGameReset()
    {
        slashTimer = -1;
        incomingSlash = false;
    }

    private void OnPlayerWillSwordAttack()
    {
        if (debugLog)
        {
        }
        PlayerPawnController player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).playerPawnController;
        float distanceFromBoss = (transform.position - player.transform.position).magnitude;
        float charge = player.swordChargeRatio;
        // An uncharged swing is reported when the player's ShouldTargetSlash passes for the
        // current distance. A charged swing is reported when the player targets a charged slash
        // and the boss is within the full-charge move distance plus 2 at charge 1 or above, or
        // closer than the not-full move distance plus 2 at any charge.
        if (charge <= 0 && player.ShouldTargetSlash(distanceFromBoss))
        {
            boss.aiPawnController.PlayerWillSwordAttack(false);
        }
        else if (charge > 0 && player.IsTargetingSwordChargedSlash())
        {
            if (charge >= 1 && distanceFromBoss <= player.playerPawn.swordChargeMoveFull.distance + 2 
                || distanceFromBoss < player.playerPawn.swordChargeMoveNotFull.distance + 2)
            {
                boss.aiPawnController.PlayerWillSwordAttack(true);
            }
        }

        // The same reach test opens the window, but only when the boss is also the player's
        // current enemy; the controller notification above does not need that.
        if (boss == player.currentEnemy
            && ((charge <= 0 && player.ShouldTargetSlash(distanceFromBoss))
            || (charge > 0 && player.IsTargetingSwordChargedSlash() 
            && (charge >= 1 && distanceFromBoss <= player.playerPawn.swordChargeMoveFull.distance + 2 || distanceFromBoss < player.playerPawn.swordChargeMoveNotFull.distance + 2))))
        {
            incomingSlash = true;
            slashTimer = Time.time + slashValidityDuration;
            _incomingHitCharge = player.swordChargeRatio;
            
            // Angle between the boss's forward direction and the direction to the player, from 0
            // to 180 degrees.
            float angle = Vector3.Angle(transform.forward, player.transform.position - transform.position);
            // Any charge makes it ChargedSlash; otherwise under 60 degrees is FrontSlash and
            // everything else SideSlash.
            BossPhase.EAttackType attackType = _incomingHitCharge > 0 ? BossPhase.EAttackType.ChargedSlash : angle < 60 ? BossPhase.EAttackType.FrontSlash : angle > 90 ? BossPhase.EAttackType.SideSlash : BossPhase.EAttackType.SideSlash;
            // A charged slash that the boss may defend against grants 0.1 seconds of invincibility
            // at once, before the behavior tree reacts.
            if (_incomingHitCharge > 0 && boss.pawnStateController.currentState.CanDefend(attackType) && boss.aiPawnController.currentPhase.ShouldDefend(attackType))
            {
                boss.aiPawnController.SetTemporaryInvicibility(0.1f);
            }
        }
    }

    private void OnPlayerSwordAttackEnd()
    {
        // The window closes when the swing ends, even if its 0.2 seconds have not run out.
        incomingSlash = false;
    }
    
    private void HandleOnHit(HitResolution hitResolution)
    {
        // A sword hit on the boss means the slash has already landed, so the window closes.
        if (hitResolution.targetPawnOwner == boss && hitResolution.hitProperties.type == HitProperties.EHitType.Sword)
        {
            incomingSlash = false;
        }
    }

    public override TaskStatus OnUpdate()
    {
        Pawn player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);

        if (debugLog)
        {
        }
        
        if (incomingSlash && slashTimer > Time.time)
        {
            // Both vectors have unit length, so a dot product above 0.6 means the player faces
            // within about 53 degrees of the boss.
            if (Vector3.Dot(player.transform.forward,(transform.position - player.transform.position).normalized) > 0.6f)
            {
                if (debugLog)
                {
                }
                incomingHitCharge.Value = _incomingHitCharge;
                return TaskStatus.Success;
            }
        }
        
        return TaskStatus.Failure;
    }

    public override void OnEnd()
    {
        base.OnEnd();
    }
}
