/*
 * Action that shows a hiding nemesis near the player, then moves it out of sight. First it looks
 * for a point 3 to 5 units from the player in a random direction. That point must be on the
 * navmesh, be accepted by CanPositionBeSeen and IsPositionInFieldOfView, and not be blocked from
 * the player; it is stored in destination. Then it searches 10 to 30 units beyond that point, away
 * from the player, for a navmesh point CanPositionBeSeen rejects, and warps the pawn there for
 * Success. If either search fails it returns Running, so the next update retries with fresh random
 * values.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Nemesis")]
public class ANemesisHideAndSeekShow : Action
{
	public SharedVector3	destination;

	private NPCNemesisPawnController	controller;

	private bool	debugLog = false;

	public override void OnAwake ()
	{
		if (controller == null)
		{
			controller = gameObject.GetComponent<NPCNemesisPawnController>();
		}
	}

	public override TaskStatus OnUpdate ()
	{
		Vector3				initialPosition = controller.transform.position;
		Vector3				playerMinotaurVector;
		Vector3				nextOffset;
		NavMeshHit			myNavHit;
		int					iterations;
		Transform			playerMinotaurTransform = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform;
		// With ±1 around 4, the radius is drawn from 3 to 5.
		float				wishedDistance = 4.0f;
		float				wishedDistanceMax;
		float				wishedDistanceMin;
		float				factor;
		float				limit;
		Vector2				pos = Random.insideUnitCircle.normalized;

		playerMinotaurVector = new Vector3(pos.x, 0, pos.y) * Random.Range(wishedDistance - 1.0f, wishedDistance + 1.0f);
		nextOffset = playerMinotaurVector;
		myNavHit = new NavMeshHit();
		int				walkableLayer = UnitySingleton<NavMeshManager>.Instance.walkableLayer | UnitySingleton<NavMeshManager>.Instance.edgesLayer;
		Vector3			nextPos = playerMinotaurTransform.position + nextOffset;
		iterations = 0;
		factor = 5.0f;
		// The cap is (int)(21 / 5) = 4, so the tries are the unrotated offset and then -5, +5 and
		// -10 degrees.
		limit = 21.0f;

		bool	first = true;
		// Repeats while the path from the player to the point is blocked or the point is outside
		// the field of view.
		do
		{
			// Each pass draws a fresh direction and radius, so the rotation applies to a new
			// random vector each time.
			pos = Random.insideUnitCircle.normalized;
			playerMinotaurVector = new Vector3(pos.x, 0, pos.y) * Random.Range(wishedDistance - 1.0f, wishedDistance + 1.0f);
			if (!first)
			{
				iterations++;
				nextOffset = Quaternion.AngleAxis(((iterations % 2 == 0) ? 1.0f : -1.0f) * factor * ((iterations+1) / 2), Vector3.up) * playerMinotaurVector;
				nextPos = playerMinotaurTransform.position + nextOffset;
			}

			while (iterations < (int)(limit / factor) && (!NavMesh.SamplePosition(nextPos, out myNavHit, 4.0f, walkableLayer) || !Helper.CanPositionBeSeen(myNavHit.position)))
			{
				iterations++;
				nextOffset = Quaternion.AngleAxis(((iterations % 2 == 0) ? 1.0f : -1.0f) * factor * ((iterations+1) / 2), Vector3.up) * playerMinotaurVector;
				nextPos = playerMinotaurTransform.position + nextOffset;
			}

			if (debugLog)
			{
				if (iterations < (int)(limit / factor))
				{
				}
			}

			first = false;
		} while (iterations < (int)(limit / factor) && (Helper.IsPathBlocked(playerMinotaurTransform.position, myNavHit.position) || !Helper.IsPositionInFieldOfView(myNavHit.position)));

		if (iterations < (int)(limit / factor))
		{
			destination.Value = myNavHit.position;
			if (debugLog)
			{
				controller.navMeshAgent.SamplePathPosition(-1, nextOffset.magnitude, out myNavHit);

			}

			// Second search: distances 10, 15, 20, 25 and 30 at each angle, in 15 degree angle
			// steps, with a cap of (int)(270 / 15) = 18 angle steps.
			wishedDistanceMax = 30.0f;
			wishedDistanceMin = 10.0f;
			wishedDistance = wishedDistanceMin;
			float	step = 5.0f;

			factor = 15.0f;
			limit = 270.0f;

			// dist is the unit direction from the player to the shown point, so candidates lie
			// beyond that point on the side away from the player.
			Vector3 dist = (destination.Value - playerMinotaurTransform.position).normalized;
			playerMinotaurVector = dist;
			nextOffset = playerMinotaurVector * wishedDistance;
			nextPos = destination.Value + nextOffset;
			iterations = 0;
			first = true;
			
			// Repeats while the found point can still be seen, so an accepted result is hidden.
			do 
            {
                if (!first)
                {
                    // Past 30 the distance wraps to 10 and the angle advances: 10 to 30 at 0
                    // degrees, then 10 at -15 degrees, and so on.
                    wishedDistance = wishedDistance + step;
                    if (wishedDistance > wishedDistanceMax)
                    {
                        wishedDistance = wishedDistanceMin;
                        iterations++;
                    }
                    nextOffset = Quaternion.AngleAxis(((iterations % 2 == 0) ? 1.0f : -1.0f) * factor * ((iterations + 1) / 2), Vector3.up) * dist * wishedDistance;
                    nextPos = destination.Value + nextOffset;
                }
                while (iterations < (int)(limit / factor) && !NavMesh.SamplePosition(nextPos, out myNavHit, 4.0f, walkableLayer))
                {
                    wishedDistance = wishedDistance + step;
                    if (wishedDistance > wishedDistanceMax)
                    {
                        wishedDistance = wishedDistanceMin;
                        iterations++;
                    }
                    nextOffset = Quaternion.AngleAxis(((iterations % 2 == 0) ? 1.0f : -1.0f) * factor * ((iterations + 1) / 2), Vector3.up) * dist * wishedDistance;
                    nextPos = destination.Value + nextOffset;
                }

                if (iterations < (int)(limit / factor) && debugLog)
                {
                }

                first = false;
            } while (iterations < (int)(limit / factor) && Helper.CanPositionBeSeen(myNavHit.position));

			if (iterations < (int)(limit / factor))
			{
				controller.Warp(myNavHit.position);
			}

			if (iterations < (int)(limit / factor))
			{
				return TaskStatus.Success;
			}
			else
			{
				// The hidden search failed: the pawn is put back at its start position and the
				// task keeps running.
				controller.Warp(initialPosition);
			}
		}

		return TaskStatus.Running;
	}
}
