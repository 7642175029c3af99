/*
 * Behavior-tree condition that succeeds while the arena player dodges in the configured direction
 * relative to this object. The dodge direction runs from the player to dodgeDestination. It is
 * compared by dot product with either the line from this object to the player or the horizontal
 * axis across that line.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class CPlayerDodging : Conditional
{
	public enum EDodgeDirection
	{
		All,
		Closer,
		Further,
		Left,
		Right,
		Lateral
	}

	private PlayerPawnController playerController;

	public EDodgeDirection direction;

	public override void OnAwake()
	{
		if (playerController == null)
		{
			playerController = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).GetComponent<PlayerPawnController>();
		}
	}

	public override TaskStatus OnUpdate()
	{
		if (playerController.pawnStateController.currentState.IsDodging())
		{
			if (direction == EDodgeDirection.All)
			{
				return TaskStatus.Success;
			}
			Vector3 dodgeDir = (playerController.dodgeDestination - playerController.transform.position).normalized;
			if (direction == EDodgeDirection.Closer || direction == EDodgeDirection.Further)
			{
				// Closer needs the dodge within 60 degrees of heading straight at this object (a
				// dot below -0.5). Further needs it within 60 degrees of heading straight away (a
				// dot above 0.5).
				Vector3 bossToPlayer = (playerController.transform.position - base.transform.position).normalized;
				float dotAway = Vector3.Dot(dodgeDir, bossToPlayer);
				if (direction == EDodgeDirection.Closer && dotAway < -0.5f)
				{
					return TaskStatus.Success;
				}
				if (direction == EDodgeDirection.Further && dotAway > 0.5f)
				{
					return TaskStatus.Success;
				}
			}
			else
			{
				// Crossing the line from this object to the player with up gives that line's left
				// side: for a line along +z the axis is -x. Lateral accepts either side past 0.5.
				Vector3 leftAxis = Vector3.Cross(playerController.transform.position - base.transform.position, Vector3.up).normalized;
				float dotLeft = Vector3.Dot(dodgeDir, leftAxis);
				if (direction == EDodgeDirection.Right && dotLeft < -0.5f)
				{
					return TaskStatus.Success;
				}
				if (direction == EDodgeDirection.Left && dotLeft > 0.5f)
				{
					return TaskStatus.Success;
				}
				if (direction == EDodgeDirection.Lateral && Mathf.Abs(dotLeft) > 0.5f)
				{
					return TaskStatus.Success;
				}
			}
		}
		return TaskStatus.Failure;
	}
}
