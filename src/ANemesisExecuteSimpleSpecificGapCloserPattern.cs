/*
 * Gap-closer task that moves a nemesis pawn to a navmesh point at wishedDistance from the player.
 * It fans out around the player-to-pawn direction until a point passes. When usePreciseDestination
 * is set, that destination is used directly. With chooseHiddenEndPoint, a point is rejected if
 * CanPositionBeSeen accepts the spot 3 units above it, an existing path to an unseen destination
 * is kept, and OnStart sets a half-second recalculation delay. Straight-line patterns also need an
 * unblocked path from the pawn to the point. Travel true sets the destination; false only computes
 * a path.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Nemesis")]
public class ANemesisExecuteSimpleSpecificGapCloserPattern : AExecuteGapCloserPattern
{
	public string	specificGapCloserName = string.Empty;

	public bool		chooseHiddenEndPoint = false;

	private bool	pathDebugLog = false;

	public override void OnStart ()
	{
		gapCloserPatternName.Value = specificGapCloserName;
		controller.behaviorPatternsDict[specificGapCloserName].SetupForPlay(controller);

		// Without chooseHiddenEndPoint the delay keeps whatever value it already holds.
		if (chooseHiddenEndPoint)
		{
			delayBetweenPathCalculs = 0.5f;
		}

		base.OnStart();
	}
	
	public override string GetSimpleSpecificPatternName()
	{
		return specificGapCloserName;
	}

	protected override bool CalculatePath(bool travel = true)
	{
		if (!pathDebugLog && gapCloserDebugLog)
		{
		}

		// Do not calculate anything while we are travelling...
		if (controller.aiPawn.navMeshAgent.isOnOffMeshLink)
		{
			// While on an off-mesh link nothing is computed; a zero timestamp lets the next delay
			// check pass at once.
			lastPathCalculDate = 0.0f;
			return true;
		}

		lastPathCalculDate = Time.time;
		
		// We are using a precise destination!
		if (usePreciseDestination.Value)
		{
			if (travel)
			{
				controller.SetDestination(destination.Value);
			}
			else
			{
				controller.CalculatePath(destination.Value, controller.navMeshAgent.path);
			}
			return true;
		}

		// stay where we are!
		if (chooseHiddenEndPoint && controller.navMeshAgent.hasPath && !Helper.CanPositionBeSeen(controller.navMeshAgent.destination))
		{
			return true;
		}

		// The offset points from the player toward the pawn, scaled to wishedDistance. Because y
		// is zeroed after scaling, the horizontal offset is shorter than wishedDistance when
		// heights differ.
		Vector3		playerMinotaurVector = (controller.transform.position - UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position).normalized * wishedDistance;
		playerMinotaurVector.y = 0;

		Vector3			nextOffset = playerMinotaurVector;
		NavMeshHit		myNavHit = new NavMeshHit();
		int				walkableLayer = UnitySingleton<NavMeshManager>.Instance.walkableLayer;

		if (UnitySingleton<GameManager>.Instance.closeCombatModeOn)
		{
			// in close combat, we can also try to go on edges
			walkableLayer |= UnitySingleton<NavMeshManager>.Instance.edgesLayer;
		}
		Vector3			nextPos = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position + nextOffset;
		int				iterations = 0;
		// Angles step by 7 degrees. The cap (int)(limit / factor) gives 12 tries when moving
		// further without a closer wished distance, and 38 tries otherwise.
		float			factor = 7.0f;
		float			limit = pattern.gapCloserDirection == AIBehaviorPattern.EGapCloserDirection.Further && !isWishedDistanceCloser ? 90.0f : 270.0f;

		if (pattern.straightLineGapCloser)
		{
			bool	first = true;

			do
			{
				// After a blocked point, step to the next angle so the same point is not sampled
				// again.
				if (!first)
				{
					iterations++;
					nextOffset = Quaternion.AngleAxis(((iterations % 2 == 0) ? 1.0f : -1.0f) * factor * ((iterations+1) / 2), Vector3.up) * playerMinotaurVector;
					nextPos = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position + nextOffset;
				}

				// Skip an angle when its point is not within 4 units of the allowed navmesh
				// layers, or, with chooseHiddenEndPoint, when its spot 3 units up can be seen.
				while (iterations < (int)(limit / factor) && (!NavMesh.SamplePosition(nextPos, out myNavHit, 4.0f, walkableLayer) || (chooseHiddenEndPoint && Helper.CanPositionBeSeen(myNavHit.position + new Vector3(0, 3, 0)))))
				{
					iterations++;
					// Sides alternate with a growing angle, because (iterations+1)/2 is integer
					// division: iterations 1, 2, 3, 4 turn by -7, +7, -14, +14 degrees. The last
					// tries reach -42 degrees with cap 12 and -133 degrees with cap 38.
					nextOffset = Quaternion.AngleAxis(((iterations % 2 == 0) ? 1.0f : -1.0f) * factor * ((iterations+1) / 2), Vector3.up) * playerMinotaurVector;
					nextPos = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position + nextOffset;
				}

				if (pathDebugLog || gapCloserDebugLog)
				{
					if (iterations < (int)(limit / factor))
					{
					}
				}

				first = false;
			} while (iterations < (int)(limit / factor) && Helper.IsPathBlocked(controller.transform.position, myNavHit.position, controller.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), controller.CanFly(), true, controller.CanWalkOnBreakableGPELayer(), false, false));

			// Staying below the cap means myNavHit holds an accepted navmesh point; reaching it
			// means every angle failed.
			if (iterations < (int)(limit / factor))
			{
				nextPos = myNavHit.position;

				if (travel)
				{
					controller.SetDestination(nextPos);
				}
				else
				{
					controller.CalculatePath(nextPos, controller.navMeshAgent.path);
				}
				return true;
			}
		}
		else
		{
			if (!pathDebugLog && gapCloserDebugLog)
			{
			}

			// Same angle search as the straight-line case, without the blocked-path test.
			while (iterations < (int)(limit / factor) && (!NavMesh.SamplePosition(nextPos, out myNavHit, 4.0f, walkableLayer) || (chooseHiddenEndPoint && Helper.CanPositionBeSeen(myNavHit.position + new Vector3(0, 3, 0)))))
			{
				iterations++;
				nextOffset = Quaternion.AngleAxis(((iterations % 2 == 0) ? 1.0f : -1.0f) * factor * ((iterations+1) / 2), Vector3.up) * playerMinotaurVector;
				nextPos = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position + nextOffset;


				if (!pathDebugLog && gapCloserDebugLog)
				{
				}
			}

			if (iterations < (int)(limit / factor))
			{
				nextPos = myNavHit.position;
				if (pathDebugLog || gapCloserDebugLog)
				{
					controller.navMeshAgent.SamplePathPosition(-1, nextOffset.magnitude, out myNavHit);
				}

				if (travel)
				{
					controller.SetDestination(nextPos);
				}
				else
				{
					controller.CalculatePath(nextPos, controller.navMeshAgent.path);
				}
				return true;
			}
		}

		if (debugLog || pathDebugLog || gapCloserDebugLog)
		{
			Debug.Break();
		}

		return false;
	}
}
