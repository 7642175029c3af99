/*
 * Asks the boss's current phase whether it can attack once, at the start of each task run, and
 * returns that answer on every update of the run. A phase change during the run does not alter the
 * result, and the phase is read again at the next OnStart.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CPhaseCanAttack : Conditional
{
    protected AIPawnController bossController;
    private TaskStatus currentStatus;

	public override void OnAwake()
	{
	    base.OnAwake();
        if (bossController == null)
        {
            bossController = gameObject.GetComponent<AIPawnController>();
        }
	}

    public override void OnStart()
    {
        BossPhase phase = bossController.currentPhase;
        currentStatus = phase.CanAttack() ? TaskStatus.Success : TaskStatus.Failure;
    }

    public override TaskStatus OnUpdate()
    {
        return currentStatus;
    }
}
