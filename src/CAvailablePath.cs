using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// Succeeds when the boss can reach a point in the chosen direction, measured from the boss's
/// direction to the player.
/// </summary>
public class CAvailablePath : Conditional
{
	// Type of paths we want to consider
	public enum EPathType {
		EscapeAway,
		EscapeRight,	// Clockwise
		EscapeLeft,		// Counter-clockwise
		TowardPlayer
	}
	
	public EPathType	pathType;
	public SharedFloat	distance;
	
	// If set to true, the distance gives the distance between MC and boss at the end of the jump; if set to false, it gives the distance the boss will travel during its jump.
	[BehaviorDesigner.Runtime.Tasks.Tooltip("If set to true, the distance gives the distance between MC and boss at the end of the jump; if set to false, it gives the distance the boss will travel during its jump.")]
	public bool			distanceIsFinalDistance = false;
	public bool			straightLine = false;
	
	// Reference to the boss
	private AIPawn		boss;
	
	public override void OnAwake()
	{
		if (boss == null)
		{
			boss = gameObject.GetComponent<AIPawn>();
		}
	}

	public override TaskStatus	OnUpdate()
	{
		Vector3	playerPawnToBossNormalized = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - boss.transform.position;
		// A zero vector would divide by zero on normalising, so x is moved by 1.
		if (Helper.IsZero(playerPawnToBossNormalized))
		{
			++playerPawnToBossNormalized.x;	// Arbitrary value != 0
		}
		float	playerPawnToBossNormalizedLength = playerPawnToBossNormalized.magnitude;
		Vector3	normalizedWishedVector = playerPawnToBossNormalized / playerPawnToBossNormalizedLength;
		Vector3	wishedDestination = boss.transform.position + 
			(pathType == EPathType.EscapeAway ? -normalizedWishedVector : 
			 pathType == EPathType.EscapeLeft ? -(Quaternion.AngleAxis(90, Vector3.up) * normalizedWishedVector) :
			 pathType == EPathType.EscapeRight ? Quaternion.AngleAxis(90, Vector3.up) * normalizedWishedVector : 
			 normalizedWishedVector) * 
			(distanceIsFinalDistance ? 
			 Mathf.Abs(distance.Value - playerPawnToBossNormalizedLength) : distance.Value);
		
		// If the path is "direct", then calculate path. If there is a path, return success
		if (!straightLine)
		{
			NavMeshPath	path = new NavMeshPath();
			boss.aiPawnController.CalculatePath(wishedDestination, path);
			// Partial or invalid nav mesh paths fail.
			if (path.status == NavMeshPathStatus.PathComplete)
			{
				return TaskStatus.Success;
			}
		}
		// If the path is straight line, then use IsPathBlocked
		else if (!Helper.IsPathBlocked(boss.transform.position, wishedDestination, true, false, true, true, false, false))
		{
			// Here no collision tests
			return TaskStatus.Success;
		}
		
		return TaskStatus.Failure;
	}
}
