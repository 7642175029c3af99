/*
 * Succeeds while the boss controller is in an automatic sequence, the game manager is in an
 * in-game sequence substate, or the controller asks for a forced ground fall.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CIsInAutomaticSequence :  Conditional
{
    private AIPawn boss;

    public override void OnAwake()
    {
        if (boss == null)
        {
            boss = gameObject.GetComponent<AIPawn>();
        }
    }

    public override TaskStatus OnUpdate()
    {
        return boss.aiPawnController.IsInAutomaticSequence()
		    || UnitySingleton<GameManager>.Instance.isInIngameSequenceSubstate
		    || boss.aiPawnController.ShouldForceGroundFall() ? TaskStatus.Success : TaskStatus.Failure;
    }
}
