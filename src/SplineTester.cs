/*
 * Gizmo helper that draws a red sphere of radius 0.25 at the point on the assigned spline closest
 * to this object whenever gizmos are drawn.
 */
using UnityEngine;

public class SplineTester : MonoBehaviour {

	public BezierSpline spline;

	void OnDrawGizmos()
	{
		if (spline != null)
		{
			Gizmos.color = Color.red;
			float t = spline.ClosestTimeOnBezier(this.transform.position);

			var point = spline.GetPoint(t);
			Gizmos.DrawSphere(point, 0.25f);
		}
	}
}
