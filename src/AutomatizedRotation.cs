/*
 * Turns a pawn's yaw through keyframed angle offsets, leaving pitch and roll untouched.
 */
using UnityEngine;

public class AutomatizedRotation : AutomatizedTween
{
	public AutomatizedRotation()
	{
	}

	public static AutomatizedRotation GetAutomatizedRotation(System.Collections.Generic.List<object> info)
	{
		AutomatizedRotation result = new AutomatizedRotation();
		result.Init(info);

		return result;
	}

	public override void OnNewStep(Pawn pawn)
	{
		// Captures the yaw at each segment start, so Apply sets an absolute yaw of this base plus
		// progress times the segment's angle change.
		initialValue = pawn.transform.rotation.eulerAngles.y;

		base.OnNewStep(pawn);
	}

	protected override void Apply(Pawn pawn, float progress, float totalValue)
	{
		Vector3 euler = pawn.transform.rotation.eulerAngles;
		euler.y = initialValue + progress * totalValue;

		pawn.transform.rotation = Quaternion.Euler(euler);
	}
}
