/*
 * Gap-closer task that moves a maze pawn to one of its controller's snipe points. OnStart prepares
 * the inspector-named pattern and sets a 0.1 second recalculation delay. CalculatePath leaves a
 * pending path alone, and also a path whose destination CanPositionBeSeen rejects. After an
 * off-mesh link, or when travelling before the main travel animation, it heads back to
 * lastSnipePoint; otherwise it scores snipe points in two passes and stores the winner in
 * lastSnipePoint. With travel true the winner becomes the destination; otherwise only a path is
 * computed into the agent's path object.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Maze")]
public class AMazeGoToSnipePoint : AExecuteGapCloserPattern
{
	public string specificGapCloserName = string.Empty;

	private bool	pathDebugLog = false;

	public override void OnStart ()
	{
		gapCloserPatternName.Value = specificGapCloserName;
		controller.behaviorPatternsDict[specificGapCloserName].SetupForPlay(controller);

		delayBetweenPathCalculs = 0.1f;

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

		// We are still in pending, let it compute...
		// Or
		// We are not close to our destination
		if (controller.navMeshAgent.pathPending || controller.navMeshAgent.hasPath && !Helper.CanPositionBeSeen(controller.navMeshAgent.destination))
		{
			lastPathCalculDate = Time.time;
			return true;
		}

		if (!travel)
		{
			// With travel false, calls inside the delay return early and also renew the timestamp,
			// so the delay is counted from the latest call.
			if (lastPathCalculDate + delayBetweenPathCalculs > Time.time)
			{
				lastPathCalculDate = Time.time;
				return true;
			}
		}

		lastPathCalculDate = Time.time;

		// The cast requires the controller to be an NPCMazePawnController.
		NPCMazePawnController	myController = (NPCMazePawnController) controller;

		// && binds tighter than ||, so this runs after an off-mesh link, or when travelling before
		// the main travel animation has played.
		if (justWentOutOfOffmeshLink || !didMainTravelAnimation && travel)
		{
			// if we just came back from an off mesh link jump, keep going to our previous snipe point.
			if (travel)
			{
				controller.SetDestination(myController.lastSnipePoint.position);
			}
			else
			{
				controller.CalculatePath(myController.lastSnipePoint.position, controller.navMeshAgent.path);
			}

			return true;
		}

		// Do not calculate anything while we are jumping...
		if (didMainTravelAnimation && !controller.pawnStateController.currentState.IsUsingGapCloserMovement())
		{
			return true;
		}

		Vector3	playerPosition = UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().transform.position;
		Vector3	minotaurPosition = myController.transform.position;
		Vector3	snipePointPosition = myController.transform.position;

		Vector3				wishedSnipePointPosition = Vector3.zero;
		Transform			wishedSnipePoint = null;
		float				wishedSnipeDist = -1.0f;
		// First pass: the dot tests keep a point that lies behind the pawn as seen toward the
		// player, or inside the circle whose diameter joins pawn and player. With the pawn at
		// (0,0) and the player at (10,0), (5,1) and (-3,0) pass, while (20,0) and (5,10) fail.
		for (int i = 0; i < myController.snipePoints.Count; i++)
		{
			snipePointPosition = myController.snipePoints[i].position;
			if (Vector3.Dot(snipePointPosition - minotaurPosition, playerPosition - minotaurPosition) <= 0.0f ||
				Vector3.Dot(minotaurPosition - snipePointPosition, playerPosition - snipePointPosition) <= 0.0f)
			{
				// A point that CanPositionBeSeen accepts is never picked, and neither is the last
				// snipe point used.
				if (!Helper.CanPositionBeSeen(snipePointPosition) && myController.lastSnipePoint != myController.snipePoints[i])
				{
					// Lowest score wins. With no last point the score is random, so the first pick
					// is random. Otherwise the score is the gap between the point's distance to
					// the player and the phase's snipeDistance: with snipeDistance 15, a point 12
					// away scores 3 and beats one 20 away, which scores 5.
					float	wishedLength = (myController.lastSnipePoint == null) ? Random.Range(0.0f, 1.0f) : Mathf.Abs((snipePointPosition - playerPosition).magnitude - ((MazePhase) myController.currentPhase).snipeDistance);

					if (wishedSnipeDist < 0 || wishedLength < wishedSnipeDist)
					{
						wishedSnipePointPosition = snipePointPosition;
						wishedSnipeDist = wishedLength;
						wishedSnipePoint = myController.snipePoints[i];
					}
				}
			}
		}

		// A non-negative score means the first pass found a point.
		if (wishedSnipeDist >= 0.0f)
		{
			myController.lastSnipePoint = wishedSnipePoint;
			if (travel)
			{
				controller.SetDestination(wishedSnipePointPosition);
			}
			else
			{
				controller.CalculatePath(wishedSnipePointPosition, controller.navMeshAgent.path);
			}

			return true;
		}
		else
		{
			// Fallback pass over every point without the geometric test, always scored by the
			// distance gap.
			for (int i = 0; i < myController.snipePoints.Count; i++)
			{
				snipePointPosition = myController.snipePoints[i].position;
				{
					if (!Helper.CanPositionBeSeen(snipePointPosition) && myController.lastSnipePoint != myController.snipePoints[i])
					{
						float	wishedLength = Mathf.Abs((snipePointPosition - playerPosition).magnitude - ((MazePhase) myController.currentPhase).snipeDistance);

						if (wishedSnipeDist < 0 || wishedLength < wishedSnipeDist)
						{
							wishedSnipePointPosition = snipePointPosition;
							wishedSnipeDist = wishedLength;
							wishedSnipePoint = myController.snipePoints[i];
						}
					}
				}
			}

			if (wishedSnipeDist >= 0.0f)
			{
				myController.lastSnipePoint = wishedSnipePoint;
				if (travel)
				{
					controller.SetDestination(wishedSnipePointPosition);
				}
				else
				{
					controller.CalculatePath(wishedSnipePointPosition, controller.navMeshAgent.path);
				}

				return true;
			}
		}

		// When neither pass finds a point, the editor is paused whatever the debug flags are, and
		// false is returned.
		Debug.Break();
		return false;
	}
}
