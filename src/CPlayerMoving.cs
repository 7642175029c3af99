/*
 * Behavior-tree condition that succeeds while the arena player moves faster than a threshold
 * chosen by minSpeed. Unless direction is All, the player must also move in a direction relative
 * to this object. The normalized velocity is compared by dot product, with 60-degree cones,
 * against the line from this object to the player or against its horizontal left axis.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class CPlayerMoving : Conditional
{
	public enum EMoveDirection
	{
		All,
		Closer,
		Further,
		Left,
		Right,
		Lateral
	}

	public enum EMinSpeed
	{
		None,
		Wallking,
		Running
	}

	private PlayerPawnController playerController;

	public EMoveDirection direction;

	public EMinSpeed minSpeed;

	public override void OnAwake()
	{
		if (playerController == null)
		{
			playerController = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).GetComponent<PlayerPawnController>();
		}
	}

	public override TaskStatus OnUpdate()
	{
		float speed = playerController.velocity.magnitude;
		// The threshold is 0 for None, 90% of maxWalkSpeed for Wallking and 90% of maxRunSpeed for
		// Running. For example, with maxRunSpeed 10, Running needs a speed above 9. A player
		// standing still always fails.
		if (speed > 0f && speed > ((minSpeed == EMinSpeed.None) ? 0f : ((minSpeed == EMinSpeed.Wallking) ? (playerController.pawn.maxWalkSpeed * 0.9f) : (playerController.pawn.maxRunSpeed * 0.9f))))
		{
			if (direction == EMoveDirection.All)
			{
				return TaskStatus.Success;
			}
			// Dividing by the speed already taken is safe here because the check above ensures
			// it is above zero.
			Vector3 moveDir = playerController.velocity / speed;
			if (direction == EMoveDirection.Closer || direction == EMoveDirection.Further)
			{
				// This points from this object to the player, so Closer needs a dot below -0.5
				// (moving toward this object) and Further needs a dot above 0.5.
				Vector3 toPlayerDir = (playerController.transform.position - base.transform.position).normalized;
				float dotToPlayer = Vector3.Dot(moveDir, toPlayerDir);
				if (direction == EMoveDirection.Closer && dotToPlayer < -0.5f)
				{
					return TaskStatus.Success;
				}
				if (direction == EMoveDirection.Further && dotToPlayer > 0.5f)
				{
					return TaskStatus.Success;
				}
			}
			else
			{
				// The cross product with up gives the left side as seen looking from this object
				// toward the player. Right, Left and Lateral test the dot against -0.5, 0.5 or
				// both.
				Vector3 leftDir = Vector3.Cross(playerController.transform.position - base.transform.position, Vector3.up).normalized;
				float dotLeft = Vector3.Dot(moveDir, leftDir);
				if (direction == EMoveDirection.Right && dotLeft < -0.5f)
				{
					return TaskStatus.Success;
				}
				if (direction == EMoveDirection.Left && dotLeft > 0.5f)
				{
					return TaskStatus.Success;
				}
				if (direction == EMoveDirection.Lateral && Mathf.Abs(dotLeft) > 0.5f)
				{
					return TaskStatus.Success;
				}
			}
		}
		return TaskStatus.Failure;
	}
}
