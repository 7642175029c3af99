/*
 * Gap-closer task that sends a maze pawn to the nearest maze area whose center flag matches the
 * current phase's lockInCenterArea. OnStart prepares the inspector-named pattern and sets a
 * half-second recalculation delay before the base start runs. CalculatePath either makes that area
 * the destination or, with travel false, only computes a path into the agent's path object.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Maze")]
public class AMazeGoToLockableArea : AExecuteGapCloserPattern
{
	public string specificGapCloserName = string.Empty;

	private bool	pathDebugLog = false;

	public override void OnStart ()
	{
		gapCloserPatternName.Value = specificGapCloserName;
		controller.behaviorPatternsDict[specificGapCloserName].SetupForPlay(controller);

		delayBetweenPathCalculs = 0.5f;

		base.OnStart();
	}
	
	public override string GetSimpleSpecificPatternName()
	{
		return specificGapCloserName;
	}

	protected override bool CalculatePath(bool travel = true)
	{
		if (!debugLog && !pathDebugLog && gapCloserDebugLog)
		{
		}

		// Do not calculate anything while we are travelling...
		if (controller.aiPawn.navMeshAgent.isOnOffMeshLink)
		{
			// While on an off-mesh link nothing is computed; a zero timestamp lets any later delay
			// check against it pass at once.
			lastPathCalculDate = 0.0f;
			return true;
		}

		lastPathCalculDate = Time.time;

		// An existing path is kept, so an area is chosen only when the agent has none.
		if (controller.navMeshAgent.hasPath)
		{
			return true;
		}

		MazeArea	wishedArea = null;
		float		wishedDistSqr = -1.0f;
		// -1 marks that nothing is found yet, so the first matching area is always taken; matches
		// at squared distances 25 then 9 end on the second.
		for (int i = 0; i < UnitySingleton<MazeWallManager>.Instance._mazeAreas.Length; i++)
		{
			MazeArea	area = UnitySingleton<MazeWallManager>.Instance._mazeAreas[i];

			if (area.isCenterArea == ((MazePhase) controller.currentPhase).lockInCenterArea)
			{
				float	distSqr = (controller.transform.position - area.transform.position).sqrMagnitude;
				if (wishedDistSqr < 0 || distSqr < wishedDistSqr)
				{
					wishedArea = area;
					wishedDistSqr = distSqr;
				}
			}
		}

		if (wishedArea != null)
		{
			Vector3	areaPos = wishedArea.transform.position;
			// The target keeps the pawn's own height, so only the area's horizontal position
			// counts.
			areaPos.y = controller.transform.position.y;
			if (travel)
			{
				controller.SetDestination(areaPos);
			}
			else
			{
				controller.CalculatePath(areaPos, controller.navMeshAgent.path);
			}

			return true;
		}
		else
		{
			if (debugLog || pathDebugLog || gapCloserDebugLog)
			{
				Debug.Break();
			}

			return false;
		}
	}
}
