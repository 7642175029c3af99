/*
 * Calls the static VFXGizmos queued drawing methods from Update for each enabled shape toggle.
 * ExecuteInEditMode lets this run in the editor as well as in play mode. The components of scale
 * stand in for each shape's scalar parameters.
 */
using UnityEngine;

[ExecuteInEditMode]
public class VFXGizmosExample : MonoBehaviour
{
	public bool drawTriangle = false;
	public bool drawPlane = false;
	public bool drawPyramide = false;
	public bool drawCube = false;
	public bool drawCircle = false;
	public bool drawCylinder = false;
	public bool drawCone = false;
	public bool drawSphere = false;
	public bool drawRing = false;
	public bool drawRingSlice = false;
	public bool drawCircleSlice = false;
	public bool drawLaser = false;

	public Vector3 pos = Vector3.zero;
	public Vector3 scale = Vector3.one;
	public Vector3 fwd = Vector3.forward;
	public float angle = 90;
	public Color color = Color.cyan;
	public Vector3 start = Vector3.right;
	public Vector3 end = Vector3.right;
	
	void Update()
	{
		if(drawTriangle)
		{
			VFXGizmos.DrawTriangle(pos, scale, fwd, color);
		}

		if(drawPlane)
		{
			VFXGizmos.DrawPlane(pos, scale, fwd, color);
		}

		if(drawCube)
		{
			VFXGizmos.DrawCube(pos, scale, fwd, color);
		}

		if(drawPyramide)
		{
			VFXGizmos.DrawPyramide(pos, scale, fwd, color);
		}

		if(drawCircle)
		{
			// scale.x serves as the radius.
			VFXGizmos.DrawCircle(pos, scale.x, fwd, color);
		}

		if(drawCylinder)
		{
			// scale.x is the radius and scale.y the height.
			VFXGizmos.DrawCylinder(pos, scale.x, scale.y, fwd, color);
		}

		if(drawSphere)
		{
			VFXGizmos.DrawSphere(pos, scale.x, color);
		}

		if(drawCone)
		{
			VFXGizmos.DrawCone(pos, scale.x, scale.y, fwd, color);
		}

		if(drawRing)
		{
			// Uses the radius and width overload, so fwd is not applied.
			VFXGizmos.DrawRing(pos, scale.x, scale.y, color);
		}

		if(drawRingSlice)
		{
			// scale.x and scale.y are the inner and outer radii, and angle is in degrees.
			VFXGizmos.DrawRingSlice(pos, scale.x, scale.y, angle, fwd, color);
		}

		if(drawCircleSlice)
		{
			VFXGizmos.DrawCircleSlice(pos, scale.x, angle, fwd, color);
		}

		if(drawLaser)
		{
			// start and end both default to Vector3.right, which gives a zero-length laser until
			// one of them is moved.
			VFXGizmos.DrawLaser(start, end, scale.x, color);
		}
	}
}
