/*
 * Runs a timed guard stance for the AI pawn as a behavior task. OnStart faces the player, raises
 * the guard animation, records the pattern on the controller and in the static pattern name, and
 * draws a random end time. OnUpdate keeps running until that time has passed, no slash is incoming
 * and the projectile check passes. OnEnd clears both pattern records and lowers the guarding flag.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;


public class AExecuteGuardDefense : AExecuteSpecificBehaviorPattern
{
    float endDate = -1f;


    protected override string GetProtectedSpecificPatternName()
    {
        return "GuardDefense";
    }



    public override void OnStart()
    {
        // face player
        controller.LookAt(UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position);
        
        // start guard
        controller.SetAnimTrigger(UnitySingleton<HashManager>.Instance.TGuard);
        controller.SetAnimParameter(UnitySingleton<HashManager>.Instance.PGuarding, true);

        controller.currentPlayedPattern = controller.behaviorPatternsDict[GetProtectedSpecificPatternName()];
        AExecuteBehaviorPattern.staticCurrentPatternName = GetProtectedSpecificPatternName();

        // Unity's float Random.Range can return either bound. For example, limits of 1 and 3 at
        // Time.time 10 give an end time between 11 and 13.
        endDate = Time.time + Random.Range(controller.aiPawn.guardMinDuration, controller.aiPawn.guardMaxDuration);
    }

    public override TaskStatus OnUpdate()
    {
        // once the guard duration is over and no slash is incoming, check projectiles before ending the guard
        if(endDate <= Time.time && !controller.incomingSlash)
        {
            ImminentHit bossNextHit = ImminentHit.GetEmptyImminentHit();
            ImminentHit leftNextHit = ImminentHit.GetEmptyImminentHit();
            ImminentHit rightNextHit = ImminentHit.GetEmptyImminentHit();
        
            // get info about projectiles on the boss
            UnitySingleton<ActiveProjectilesManager>.Instance.GetImminentHitsOnBoss(controller.aiPawn, ref bossNextHit, ref leftNextHit, ref rightNextHit);
            
            // Success needs the boss hit to report no projectile and a sqrDelay below
            // 0.6f.Square(). Otherwise the guard is held and checked again on the next update.
            if(bossNextHit.projectile == null && bossNextHit.sqrDelay < 0.6f.Square())
            {
                return TaskStatus.Success;
            }
        }


        return TaskStatus.Running;
    }




    public override void OnEnd()
    {
        controller.currentPlayedPattern = null;
        AExecuteBehaviorPattern.staticCurrentPatternName = string.Empty;
        controller.SetAnimParameter(UnitySingleton<HashManager>.Instance.PGuarding, false);
    }

}
