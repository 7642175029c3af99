/*
 * Behavior-tree condition that decides whether the horn NPC should flee along the platforms, and
 * writes where to go into shared variables. It fails without a phase or off the platforms part,
 * and otherwise measures how far the NPC is ahead of the current player along
 * platformsFleeDirection.right. If that distance is too small, it flees with wished-distance
 * bounds. Otherwise, when within platformBulletFleeMaxDistance and able to defend against simple
 * bullets, an imminent bullet on the boss starts a NavMesh search for a precise destination along
 * the gap-closer direction.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("Horn")]
public class CShouldHornFlee : Conditional
{
	public SharedBool usePreciseDestination;

	public SharedVector3 preciseDestination;

	public SharedFloat minWishedDistanceVariable;

	public SharedFloat maxWishedDistanceVariable;

	private HornPhase hornPhase;

	private ImminentHit bossNextHit;

	private ImminentHit leftNextHit;

	private ImminentHit rightNextHit;

	protected NPCHornPawnController controller;

	public override void OnAwake()
	{
		if (controller == null)
		{
			controller = gameObject.GetComponent<NPCHornPawnController>();
		}
		bossNextHit = ImminentHit.GetEmptyImminentHit();
		leftNextHit = ImminentHit.GetEmptyImminentHit();
		rightNextHit = ImminentHit.GetEmptyImminentHit();
	}

	public override TaskStatus OnUpdate()
	{
		if (controller.currentPhase == null || !controller.isOnPlatformsPart)
		{
			return TaskStatus.Failure;
		}
		// The phase reference is recast only when it changes. A current phase that is not a
		// HornPhase makes this cast throw.
		if (hornPhase != controller.currentPhase)
		{
			hornPhase = (HornPhase)controller.currentPhase;
		}
		// This is a signed distance: positive when the NPC is ahead of the player along the flee
		// axis, negative when behind.
		float bossAheadDistance = Vector3.Dot(controller.transform.position - UnitySingleton<PawnManager>.Instance.GetCurrentPlayerGameObject().transform.position, controller.platformsFleeDirection.right);
		bool shouldFlee = bossAheadDistance < hornPhase.platformFleeSecurityDistance;
		if (shouldFlee)
		{
			usePreciseDestination.Value = false;
			minWishedDistanceVariable.Value = hornPhase.platformFleeMinimumDistance;
			// The wished range is a one-unit window starting at platformFleeMinimumDistance, and
			// no precise destination is used.
			maxWishedDistanceVariable.Value = hornPhase.platformFleeMinimumDistance + 1f;
		}
		else if (bossAheadDistance < hornPhase.platformBulletFleeMaxDistance && controller.CanDefend(BossPhase.EAttackType.SimpleBullet))
		{
			// The three reused hit records are cleared before each query, so results from an
			// earlier update are not read.
			bossNextHit.Reset();
			leftNextHit.Reset();
			rightNextHit.Reset();
			UnitySingleton<ActiveProjectilesManager>.Instance.GetImminentHitsOnBoss(controller.aiPawn, ref bossNextHit, ref leftNextHit, ref rightNextHit);
			// Only a projectile reported on the boss itself with sqrDelay under 0.2 starts the
			// search. Hits reported on the left or right are not used.
			if (bossNextHit.projectile != null && bossNextHit.sqrDelay < 0.2f)
			{
				Vector3 gapCloserGlobalDirection = controller.GetGapCloserGlobalDirection();
				float runDistance = hornPhase.platformBulletFleeRunDistance;
				NavMeshHit hit;
				int layerMask = ((!controller.LookOnlyOnGroundLayersForGapCloser()) ? UnitySingleton<NavMeshManager>.Instance.GetDefaultWalkableNPCNavMeshLayers(controller.aiPawn) : UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask());
				Vector3 candidatePosition = controller.transform.position + gapCloserGlobalDirection * runDistance;
				Vector3 sideDirection = Quaternion.AngleAxis(90f, Vector3.up) * gapCloserGlobalDirection;
				float sideStep = 8f;
				float maxSideOffset = 16f;
				float distanceStep = 4f;
				float maxExtraDistance = 35f;
				int distanceTries = 0;
				// The outer loop tries distanceTries 0 through 8 (35 / 4 = 8.75), extending
				// runDistance by 4 each time. The inner loop runs while sideTries is at most 16 /
				// 8 = 2. Each candidate is sampled within 2 units on the chosen layers.
				while (!shouldFlee && (float)distanceTries <= maxExtraDistance / distanceStep)
				{
					int sideTries = 0;
					while (!shouldFlee && (float)sideTries <= maxSideOffset / sideStep)
					{
						if (NavMesh.SamplePosition(candidatePosition, out hit, 2f, layerMask))
						{
							shouldFlee = true;
							usePreciseDestination.Value = true;
							preciseDestination.Value = hit.position;
						}
						else
						{
							sideTries++;
							// sideTries / 2 is integer division, so offsets grow by half a unit per try
							// and alternate sides.
							Vector3 sideOffset = sideDirection * (sideTries / 2) * ((sideTries % 2 != 0) ? (-1f) : 1f);
							candidatePosition = controller.transform.position + gapCloserGlobalDirection * runDistance + sideOffset;
						}
					}
					if (!shouldFlee)
					{
						distanceTries++;
						runDistance += distanceStep;
						candidatePosition = controller.transform.position + gapCloserGlobalDirection * runDistance;
					}
				}
				// If no candidate is found, the task fails and the shared variables keep their
				// previous values.
				if (!shouldFlee)
				{
					Debug.LogWarning("Couldn't find next position for flee from bullet.");
				}
			}
		}
		return shouldFlee ? TaskStatus.Success : TaskStatus.Failure;
	}
}
