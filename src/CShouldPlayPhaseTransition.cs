/*
 * Behavior-tree condition that succeeds once each time the controller's phase number rises above
 * the last phase it reported. keepSuccess then holds Success until OnEnd.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CShouldPlayPhaseTransition : Conditional
{
	protected AIPawnController bossController;

	private int currentlyPlayedPhase;

	private bool keepSuccess;

	public override void OnAwake()
	{
		if (bossController == null)
		{
			bossController = gameObject.GetComponent<AIPawnController>();
		}
	}

	public override void OnStart()
	{
		base.OnStart();
	}

	public override TaskStatus OnUpdate()
	{
		if (keepSuccess)
		{
			return TaskStatus.Success;
		}
		if (bossController.currentPhaseNumber > currentlyPlayedPhase)
		{
			// Only reachable when the tracked number is negative, which raises it to zero without
			// succeeding.
			if (bossController.currentPhaseNumber <= 0)
			{
				currentlyPlayedPhase = 0;
			}
			else if (bossController.pawn.isAlive && (bossController.pawnStateController.currentState.IsOnGround(true) || !bossController.WaitForPawnOnGroundToStartPhaseChange(bossController.currentPhaseNumber)))
			{
				// For example, tracked 1 and phase 2 while the boss is airborne fails until it
				// lands, unless that phase does not wait for the ground.
				currentlyPlayedPhase = bossController.currentPhaseNumber;
				keepSuccess = true;
				return TaskStatus.Success;
			}
		}
		else if (bossController.currentPhaseNumber < currentlyPlayedPhase)
		{
			currentlyPlayedPhase = bossController.currentPhaseNumber;
		}
		return TaskStatus.Failure;
	}

	public override void OnEnd()
	{
		keepSuccess = false;
	}
}
