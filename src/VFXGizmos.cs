/*
 * Draws debug shapes with meshes and materials loaded from Resources. Each drawer class loads its
 * mesh and clones a base material in its constructor. Its Draw queues the mesh through
 * Graphics.DrawMesh for the current frame, while DrawNow binds the material's first pass and
 * renders at once through Graphics.DrawMeshNow, which only shows when called during rendering. The
 * static VFXGizmos class builds a fresh drawer, and so a fresh material copy, for every call.
 */
using UnityEngine;

/// <summary>
/// Draws a ring, or a sector of one, by clipping a plane mesh with a shader driven by _Params1 and
/// _Params2.
/// </summary>
public class VFXGizmosDrawRingSlice
{
	public Mesh mesh;
	public Material material;
	public VFXGizmosDrawRingSlice()
	{
		mesh = Resources.Load("VFXGizmos/PlaneMesh", typeof(Mesh)) as Mesh;
		Material baseMaterial = Resources.Load("VFXGizmos/Materials/RadialClip", typeof(Material)) as Material;
		// The copy takes per-call colour and parameters without touching the asset;
		// HideAndDontSave keeps it out of the scene and out of automatic unloading, so it lives
		// until destroyed.
		material = new Material(baseMaterial);
        material.hideFlags = HideFlags.HideAndDontSave;
	}

	public void Draw(Vector3 pos, float minRadius, float maxRadius, float angle, Vector3 fwd, Color color)
	{
		material.color = color;
		
		// (sin 45°, −cos 45°) ≈ (0.707, −0.707), passed negated as (−0.707, 0.707).
		Vector2 circle = new Vector2(Mathf.Sin(45 * Mathf.Deg2Rad), -Mathf.Cos(45 * Mathf.Deg2Rad));
		// angle is in degrees and angle·π/360 is half of it in radians: 90 gives |π − π/4| ≈
		// 2.356, 360 gives 0 and 0 gives π.
		float offset = Mathf.Abs(Mathf.PI - angle*Mathf.PI/360);
		material.SetVector("_Params1", new Vector4(-circle.x, -circle.y, offset, 0));
		// minRadius goes into z.
		material.SetVector("_Params2", new Vector4(10, 10, minRadius, 5000));
		
		// Turns +Z toward (0.5, 0, −0.5), a 135° turn about +Y, applied before the rotation that
		// aims the mesh at fwd.
		Quaternion offsetRot = Quaternion.FromToRotation(Vector3.forward, new Vector3(0.5f, 0, -0.5f));
		Quaternion finalRot = Quaternion.FromToRotation(Vector3.forward, fwd) * offsetRot;

		// The scale is uniform and twice maxRadius: maxRadius 3 gives 6 on every axis.
		Matrix4x4 mat = Matrix4x4.TRS(pos, finalRot, Vector3.one * maxRadius*2);
		// Queued on layer 0 and rendered by the cameras this frame, not immediately.
		Graphics.DrawMesh(mesh, mat, material, 0);
	}

	public void DrawNow(Vector3 pos, float minRadius, float maxRadius, float angle, Vector3 fwd, Color color)
	{
		material.color = color;

		Vector2 circle = new Vector2(Mathf.Sin(45*Mathf.Deg2Rad), -Mathf.Cos(45*Mathf.Deg2Rad));
		float offset = Mathf.Abs(Mathf.PI - angle * Mathf.PI / 360);
		material.SetVector("_Params1", new Vector4(-circle.x, -circle.y, offset, 0));
		material.SetVector("_Params2", new Vector4(10, 10, minRadius, 5000));

		Quaternion offsetRot = Quaternion.FromToRotation(Vector3.forward, new Vector3(0.5f, 0, -0.5f));
		Quaternion finalRot = Quaternion.FromToRotation(Vector3.forward, fwd) * offsetRot;

		Matrix4x4 mat = Matrix4x4.TRS(pos, finalRot, Vector3.one * maxRadius*2);
		// DrawMeshNow uses whatever pass is bound, so SetPass must come first.
		material.SetPass(0);
		Graphics.DrawMeshNow(mesh, mat, 0);
	}
}

/// <summary>
/// Draws a sphere mesh scaled uniformly by radius.
/// </summary>
public class VFXGizmosDrawSphere
{
	public Mesh mesh;
	public Material material;

	public VFXGizmosDrawSphere(Color color)
	{
		mesh = Resources.Load("VFXGizmos/SphereMesh", typeof(Mesh)) as Mesh;
		Material baseMaterial;
		// The transparent or opaque base is chosen from the constructor's alpha; the colour later
		// given to Draw does not change that choice.
		if (color.a < 1) {
			baseMaterial = Resources.Load("VFXGizmos/Materials/No Name_Transparent", typeof(Material)) as Material;
		}	
		else {
			baseMaterial = Resources.Load("VFXGizmos/Materials/No Name", typeof(Material)) as Material;
		}
		material = new Material(baseMaterial);
        material.hideFlags = HideFlags.HideAndDontSave;
	}

	public void Draw(Vector3 pos, float radius, Color color)
	{
		material.color = color;
		Quaternion rot = Quaternion.identity;

		// Unlike the ring slice, the scale is radius itself, not doubled.
		Matrix4x4 mat = Matrix4x4.TRS(pos, rot, Vector3.one * radius);
		Graphics.DrawMesh(mesh, mat, material, 0);
	}

	public void DrawNow(Vector3 pos, float radius, Color color)
	{
		material.color = color;
		Quaternion rot = Quaternion.identity;

		Matrix4x4 mat = Matrix4x4.TRS(pos, rot, Vector3.one * radius);
		material.SetPass(0);
		Graphics.DrawMeshNow(mesh, mat, 0);
	}
}


/// <summary>
/// Draws a triangle mesh turned from +Z toward fwd and scaled per axis.
/// </summary>
public class VFXGizmosDrawTriangle
{
	public Mesh mesh;
	public Material material;

	public VFXGizmosDrawTriangle(Color color)
	{
		mesh = Resources.Load("VFXGizmos/TriangleMesh", typeof(Mesh)) as Mesh;
		Material baseMaterial;
		if (color.a < 1) {
			baseMaterial = Resources.Load("VFXGizmos/Materials/No Name_Transparent", typeof(Material)) as Material;
		}	
		else {
			baseMaterial = Resources.Load("VFXGizmos/Materials/No Name", typeof(Material)) as Material;
		}
		material = new Material(baseMaterial);
        material.hideFlags = HideFlags.HideAndDontSave;
	}

	public void Draw(Vector3 pos, Vector3 scale, Vector3 fwd, Color color)
	{
		material.color = color;
		Quaternion rot = Quaternion.FromToRotation(Vector3.forward, fwd);

		// scale is per axis, so a triangle can be stretched unevenly.
		Matrix4x4 mat = Matrix4x4.TRS(pos, rot, scale);
		Graphics.DrawMesh(mesh, mat, material, 0);
	}

	public void DrawNow(Vector3 pos, Vector3 scale, Vector3 fwd, Color color)
	{
		material.color = color;
		Quaternion rot = Quaternion.FromToRotation(Vector3.forward, fwd);

		Matrix4x4 mat = Matrix4x4.TRS(pos, rot, scale);
		material.SetPass(0);
		Graphics.DrawMeshNow(mesh, mat, 0);
	}
}

/// <summary>
/// Each call constructs a drawer, so it loads the resources and clones a material every time;
/// per-frame callers create one material per shape per frame.
/// </summary>
public static class VFXGizmos
{
	public static void DrawTriangle(Vector3 pos, Vector3 scale, Vector3 fwd, Color color)
	{
		VFXGizmosDrawTriangle tri = new VFXGizmosDrawTriangle(color);
		tri.Draw(pos, scale, fwd, color);
	}

	public static void DrawTriangleNow(Vector3 pos, Vector3 scale, Vector3 fwd, Color color)
	{
		VFXGizmosDrawTriangle tri = new VFXGizmosDrawTriangle(color);
		tri.DrawNow(pos, scale, fwd, color);
	}

	public static void DrawPlane(Vector3 pos, Vector3 scale, Vector3 fwd, Color color)
	{
		VFXGizmosDrawPlane plane = new VFXGizmosDrawPlane(color);
		plane.Draw(pos, scale, fwd, color);
	}

	public static void DrawPlaneNow(Vector3 pos, Vector3 scale, Vector3 fwd, Color color)
	{
		VFXGizmosDrawPlane plane = new VFXGizmosDrawPlane(color);
		plane.DrawNow(pos, scale, fwd, color);
	}

	/// <summary>
	/// This shape is aimed by an up vector rather than fwd.
	/// </summary>
	public static void DrawPyramide(Vector3 pos, Vector3 scale, Vector3 up, Color color)
	{
		VFXGizmosDrawPyramide pyramide = new VFXGizmosDrawPyramide(color);
		pyramide.Draw(pos, scale, up, color);
	}

	public static void DrawPyramideNow(Vector3 pos, Vector3 scale, Vector3 up, Color color)
	{
		VFXGizmosDrawPyramide pyramide = new VFXGizmosDrawPyramide(color);
		pyramide.DrawNow(pos, scale, up, color);
	}


	public static void DrawCube(Vector3 pos, Vector3 scale, Vector3 fwd, Color color)
	{
		VFXGizmosDrawCube cube = new VFXGizmosDrawCube(color);
		cube.Draw(pos, scale, fwd, color);
	}

	public static void DrawCubeNow(Vector3 pos, Vector3 scale, Vector3 fwd, Color color)
	{
		VFXGizmosDrawCube cube = new VFXGizmosDrawCube(color);
		cube.DrawNow(pos, scale, fwd, color);
	}

	public static void DrawCircle(Vector3 pos, float radius, Vector3 up, Color color)
	{
		VFXGizmosDrawCircle circle = new VFXGizmosDrawCircle(color);
		circle.Draw(pos, radius, up, color);
	}

	public static void DrawCircleNow(Vector3 pos, float radius, Vector3 up, Color color)
	{
		VFXGizmosDrawCircle circle = new VFXGizmosDrawCircle(color);
		circle.DrawNow(pos, radius, up, color);
	}

	public static void DrawCylinder(Vector3 pos, float radius, float height, Vector3 up, Color color)
	{
		VFXGizmosDrawCylinder cylinder = new VFXGizmosDrawCylinder(color);
		cylinder.Draw(pos, radius, height, up, color);
	}

	public static void DrawCylinderNow(Vector3 pos, float radius, float height, Vector3 up, Color color)
	{
		VFXGizmosDrawCylinder cylinder = new VFXGizmosDrawCylinder(color);
		cylinder.DrawNow(pos, radius, height, up, color);
	}

	public static void DrawCone(Vector3 pos, float radius, float height, Vector3 up, Color color)
	{
		VFXGizmosDrawCone cone = new VFXGizmosDrawCone(color);
		cone.Draw(pos, radius, height, up, color);
	}

	public static void DrawConeNow(Vector3 pos, float radius, float height, Vector3 up, Color color)
	{
		VFXGizmosDrawCone cone = new VFXGizmosDrawCone(color);
		cone.DrawNow(pos, radius, height, up, color);
	}

	public static void DrawSphere(Vector3 pos, float radius, Color color)
	{
		VFXGizmosDrawSphere sphere = new VFXGizmosDrawSphere(color);
		sphere.Draw(pos, radius, color);
	}

	public static void DrawSphereNow(Vector3 pos, float radius, Color color)
	{
		VFXGizmosDrawSphere sphere = new VFXGizmosDrawSphere(color);
		sphere.DrawNow(pos, radius, color);
	}

	public static void DrawRing(Vector3 pos, float minRadius, float maxRadius, Vector3 fwd, Color color)
	{
		VFXGizmosDrawRing ring = new VFXGizmosDrawRing();
		ring.Draw(pos, minRadius, maxRadius, fwd, color);
	}
	

    public static void DrawRingNow(Vector3 pos, float minRadius, float maxRadius, Vector3 fwd, Color color)
	{
		VFXGizmosDrawRing ring = new VFXGizmosDrawRing();
		ring.DrawNow(pos, minRadius, maxRadius, fwd, color);
	}

	/// <summary>
	/// This overload takes a radius and a width instead of inner and outer radii, and has no
	/// direction.
	/// </summary>
	public static void DrawRing(Vector3 pos, float radius, float width, Color color)
	{
		VFXGizmosDrawRing ring = new VFXGizmosDrawRing();
		ring.Draw(pos, radius, width, color);
	}

	public static void DrawRingNow(Vector3 pos, float radius, float width, Color color)
	{
		VFXGizmosDrawRing ring = new VFXGizmosDrawRing();
		ring.DrawNow(pos, radius, width, color);
	}

	public static void DrawRingSlice(Vector3 pos, float minRadius, float maxRadius, float angle, Vector3 fwd, Color color)
	{
		VFXGizmosDrawRingSlice ring = new VFXGizmosDrawRingSlice();
		ring.Draw(pos, minRadius, maxRadius, angle, fwd, color);
	}

	public static void DrawRingSliceNow(Vector3 pos, float minRadius, float maxRadius, float angle, Vector3 fwd, Color color)
	{
		VFXGizmosDrawRingSlice ring = new VFXGizmosDrawRingSlice();
		ring.DrawNow(pos, minRadius, maxRadius, angle, fwd, color);
	}

	public static void DrawCircleSlice(Vector3 pos, float radius, float angle, Vector3 fwd, Color color)
	{
		VFXGizmosDrawCircleSlice ring = new VFXGizmosDrawCircleSlice();
		ring.Draw(pos, radius, angle, fwd, color);
	}

	public static void DrawCircleSliceNow(Vector3 pos, float radius, float angle, Vector3 fwd, Color color)
	{
		VFXGizmosDrawCircleSlice ring = new VFXGizmosDrawCircleSlice();
		ring.DrawNow(pos, radius, angle, fwd, color);
	}
	
	/// <summary>
	/// Draws two spheres and a cylinder between them. The start sphere gets scale radius × 2 and
	/// the end sphere radius × 1.2. The cylinder starts at start, with length |end − start| along
	/// the normalized direction. When start equals end, the length is 0 and the direction is the
	/// zero vector.
	/// </summary>
	public static void DrawLaser(Vector3 start, Vector3 end, float radius, Color color)
	{
		VFXGizmosDrawSphere sphere1 = new VFXGizmosDrawSphere(color);
		sphere1.Draw(start, radius*2, color); 

		VFXGizmosDrawSphere sphere2 = new VFXGizmosDrawSphere(color);
		sphere2.Draw(end, radius*1.2f, color);

		VFXGizmosDrawCylinder cylinder = new VFXGizmosDrawCylinder(color);
		cylinder.Draw(start, radius, (end-start).magnitude, (end-start).normalized, color);
	}
	
	/// <summary>
	/// Same as DrawLaser, but all three parts are drawn immediately.
	/// </summary>
	public static void DrawLaserNow(Vector3 start, Vector3 end, float radius, Color color)
	{
		VFXGizmosDrawSphere sphere1 = new VFXGizmosDrawSphere(color);
		sphere1.DrawNow(start, radius*2, color); 

		VFXGizmosDrawSphere sphere2 = new VFXGizmosDrawSphere(color);
		sphere2.DrawNow(end, radius*1.2f, color);

		VFXGizmosDrawCylinder cylinder = new VFXGizmosDrawCylinder(color);
		cylinder.DrawNow(start, radius, (end-start).magnitude, (end-start).normalized, color);
	}
}
