/*
 * Free movement criterion that wanders. It picks an obstacle-free random direction on enter, and
 * every 0.4 seconds it turns the heading by up to 75 degrees either way, steered around close
 * obstacles by the base helper.
 */
using UnityEngine;

/// <summary>
/// A free movement criterion that returns a random direction except walls.
/// </summary>
public class FreeMovementCriterionRandomize : FreeMovementCriterion
{
    // ------------------------
    // FIELDS
    // ------------------------
	private Vector3 movementDirection = Vector3.zero;
	private float lastCheckDate = -1.0f;
	
    // ------------------------
    // FREEMOVEMENTCRITERION
    // ------------------------	
    public override int GetCriterionType()
    {
        return (int)ECriterionType.Randomize;
    }
	
    public override void OnEnter(Transform concernedTransform)
    {
        base.OnEnter(concernedTransform);
		movementDirection = GetCloseDirectionWithoutCloseObstacle(new Vector3(Random.Range(-1.0f, 1.0f), 0.0f, Random.Range(-1.0f, 1.0f)), concernedTransform);
		lastCheckDate = Time.time;
    }

    public override Vector3 GetMovementDirection(Vector3 lastMovementDirection, Transform concernedTransform)
    {
		if(Time.time-lastCheckDate < 0.4f) 
			return movementDirection;

		// Continues from the direction actually moved when that is non-zero, otherwise from its
		// own previous pick.
		if(!Helper.IsZero(lastMovementDirection))
			movementDirection = lastMovementDirection.normalized;
		movementDirection = GetCloseDirectionWithoutCloseObstacle(Quaternion.AngleAxis(Random.Range(-75.0f, 75.0f), Vector3.up) * movementDirection, concernedTransform);
		lastCheckDate = Time.time;
		return movementDirection;
    }
}
