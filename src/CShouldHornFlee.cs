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
		if (hornPhase != controller.currentPhase)
		{
			hornPhase = (HornPhase)controller.currentPhase;
		}
		// Distance of the boss ahead of the player along the flee axis; negative means the boss is
		// behind the player on that axis.
		float num = Vector3.Dot(controller.transform.position - UnitySingleton<PawnManager>.Instance.GetCurrentPlayerGameObject().transform.position, controller.platformsFleeDirection.right);
		bool flag = num < hornPhase.platformFleeSecurityDistance;
		if (flag)
		{
			usePreciseDestination.Value = false;
			minWishedDistanceVariable.Value = hornPhase.platformFleeMinimumDistance;
			// Too close: the boss flees to a wished distance range one unit wide starting at the
			// phase minimum.
			maxWishedDistanceVariable.Value = hornPhase.platformFleeMinimumDistance + 1f;
		}
		else if (num < hornPhase.platformBulletFleeMaxDistance && controller.CanDefend(BossPhase.EAttackType.SimpleBullet))
		{
			bossNextHit.Reset();
			leftNextHit.Reset();
			rightNextHit.Reset();
			UnitySingleton<ActiveProjectilesManager>.Instance.GetImminentHitsOnBoss(controller.aiPawn, ref bossNextHit, ref leftNextHit, ref rightNextHit);
			// Only a bullet whose squared delay is below 0.2 triggers a bullet flee.
			if (bossNextHit.projectile != null && bossNextHit.sqrDelay < 0.2f)
			{
				Vector3 gapCloserGlobalDirection = controller.GetGapCloserGlobalDirection();
				float num2 = hornPhase.platformBulletFleeRunDistance;
				NavMeshHit hit;
				int layerMask = ((!controller.LookOnlyOnGroundLayersForGapCloser()) ? UnitySingleton<NavMeshManager>.Instance.GetDefaultWalkableNPCNavMeshLayers(controller.aiPawn) : UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask());
				Vector3 vector = controller.transform.position + gapCloserGlobalDirection * num2;
				// Sideways axis, 90 degrees around up from the gap closer direction.
				Vector3 normalized = Quaternion.AngleAxis(90f, Vector3.up) * gapCloserGlobalDirection;
				float num3 = 8f;
				float num4 = 16f;
				float num5 = 4f;
				float num6 = 35f;
				int num7 = 0;
				// Tries distances from the run distance up in steps of 4, about nine steps up to
				// 35 farther, and at each one sideways offsets 0, -0.5, 1, -1.5 and 2 units,
				// sampling the navmesh within 2 units.
				while (!flag && (float)num7 <= num6 / num5)
				{
					int num8 = 0;
					while (!flag && (float)num8 <= num4 / num3)
					{
						if (NavMesh.SamplePosition(vector, out hit, 2f, layerMask))
						{
							flag = true;
							usePreciseDestination.Value = true;
							preciseDestination.Value = hit.position;
						}
						else
						{
							num8++;
							// num8 / 2 is integer division, so offsets grow by half a unit per try
							// and alternate sides.
							Vector3 vector2 = normalized * (num8 / 2) * ((num8 % 2 != 0) ? (-1f) : 1f);
							vector = controller.transform.position + gapCloserGlobalDirection * num2 + vector2;
						}
					}
					if (!flag)
					{
						num7++;
						num2 += num5;
						vector = controller.transform.position + gapCloserGlobalDirection * num2;
					}
				}
				// If no point is found, the task fails and only a warning is logged.
				if (!flag)
				{
					Debug.LogWarning("Couldn't find next position for flee from bullet.");
				}
			}
		}
		return flag ? TaskStatus.Success : TaskStatus.Failure;
	}
}
