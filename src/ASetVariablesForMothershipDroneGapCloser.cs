using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MothershipDrone")]
public class ASetVariablesForMothershipDroneGapCloser : Action
{
	/// <summary>
	/// Three units squared: closer than that counts as already arrived.
	/// </summary>
	private const float		distanceSqrMargin = 9.0f;

	public bool					backToInitialPosition = false;

	public SharedBool			usePreciseDestination;
	public SharedVector3		preciseDestination;

	// Do we want the pawn to stop running when it gets within a certain random distance of the player...
	public SharedFloat			minWishedDistanceVariable;
	public SharedFloat 			maxWishedDistanceVariable;

	private NPCMothershipDronePawnController	droneController;
	
	public override void OnAwake()
	{
		base.OnAwake();

		if (droneController == null)
		{
			droneController = GetComponent<NPCMothershipDronePawnController>();
		}
	}

	public override TaskStatus OnUpdate()
	{
		// Fails outside the arena so no destination is written there.
		if (UnitySingleton<GameManager>.Instance.gameState != GameState.Arena)
		{
			return TaskStatus.Failure;
		}

		if (backToInitialPosition)
		{
			// 27 is a separate squared threshold of about 5.2 units, larger than
			// distanceSqrMargin.
			if ((transform.position - droneController.initialPosition).sqrMagnitude > 27.0f)
			{
				usePreciseDestination.Value = true;
				preciseDestination.Value = droneController.initialPosition;

				return TaskStatus.Success;
			}

			// Already near the start point: failure signals that no move is needed.
			return TaskStatus.Failure;
		}
		
		AIBehaviorPattern		attackPattern = droneController.behaviorPatternsDict[droneController.attackPatternToPlay];

		// Written on every path, so a later task sees whether this pattern wants a fixed landing
		// point.
		usePreciseDestination.Value = attackPattern.startAtPreciseDestination;

		// Is there a preciseDestination to reach?
		if (attackPattern.startAtPreciseDestination)
		{
			GameObject	landingPoint = attackPattern.preciseDestinationGameObject;

			// Success means travel is still needed; within the margin the task falls through to
			// failure.
			if ((transform.position - landingPoint.transform.position).sqrMagnitude > distanceSqrMargin)
			{
				return TaskStatus.Success;
			}
		}
		else
		{
			// Need to reach a certain distance from the player before stopping

			// do we still have to get close to the player?
			float	playerMinotaurSqrMagnitude = (UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().transform.position - transform.position).sqrMagnitude;
			if (playerMinotaurSqrMagnitude > distanceSqrMargin)
			{
				if (attackPattern.chooseRandomlyDistanceInRange)
				{
					// When we chose randomly a distance between min and max, we are sure it will always be at least 1.8, because the baby mothership drone could not travel enough to get out of specialAttackCloseRange
					float	currentDist = Mathf.Max(1.8f, Random.Range(attackPattern.minStartDistance, attackPattern.maxStartDistance));
					minWishedDistanceVariable.Value = currentDist - 0.3f;
					maxWishedDistanceVariable.Value = currentDist + 0.3f;
				}
				else
				{
					minWishedDistanceVariable.Value = attackPattern.minStartDistance;
					maxWishedDistanceVariable.Value = attackPattern.maxStartDistance;
				}

				return TaskStatus.Success;
			}
		}


		// Failure here means the pawn is already close enough and no gap-closer is needed.
		return TaskStatus.Failure;
	}
}
