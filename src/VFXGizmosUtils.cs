/*
 * Draws debug shapes from meshes and materials loaded from Resources under VFXGizmos: a circle,
 * cylinder, cone, plane, pyramid, cube, ring and circle slice. Each class loads its mesh once and
 * works on its own hidden copy of a template material. Draw queues the mesh with Graphics.DrawMesh
 * for the frame's cameras, while DrawNow binds pass 0 and draws into the current render target at
 * once. Most Draw methods write the color into the copied material, so several queued draws from
 * one instance in a frame all show the last color set; the circle and the first ring overload use
 * a property block instead.
 */
using UnityEngine;

public class VFXGizmosDrawCircle
{
	public Mesh mesh;
	public Material material;
	
	/// <summary>
	/// Only the alpha of color matters here, since it picks the transparent or opaque template; the
	/// actual color is applied on each draw call.
	/// </summary>
	public VFXGizmosDrawCircle(Color color)
	{
		mesh = Resources.Load("VFXGizmos/CircleMesh", typeof(Mesh)) as Mesh;
		Material temp;
		if(color.a < 1.0f)
			temp = Resources.Load("VFXGizmos/Materials/No Name_Transparent", typeof(Material)) as Material;
		else
			temp = Resources.Load("VFXGizmos/Materials/No Name", typeof(Material)) as Material;
		
		// The copy keeps color and parameter changes off the shared template asset;
		// HideAndDontSave keeps it out of the hierarchy and out of saves, so it lives until it is
		// destroyed explicitly.
		material = new Material(temp);
		material.hideFlags = HideFlags.HideAndDontSave;
	}
	
	/// <summary>
	/// The property block gives each queued call its own color without touching the material; scale
	/// is radius on all axes, and the mesh's up axis is turned onto up.
	/// </summary>
	public void Draw(Vector3 pos, float radius, Vector3 up, Color color)
	{
		MaterialPropertyBlock props = new MaterialPropertyBlock();
		props.SetColor("_Color", color);
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, up);
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, Vector3.one * radius);
		Graphics.DrawMesh(mesh ,	matrix,	material , 0, null, 0, props); 
	}
	
	public void DrawNow(Vector3 pos, float radius, Vector3 up, Color color)
	{
		material.color = color;
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, up);
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, Vector3.one * radius);
		// SetPass must follow the color change because it binds the material state that
		// DrawMeshNow then uses.
		material.SetPass(0);
		Graphics.DrawMeshNow(mesh ,	matrix, 0); 
	}
}

/// <summary>
/// Scales x and z by radius and y by height, with the mesh's up axis turned onto up.
/// </summary>
public class VFXGizmosDrawCylinder
{
	public Mesh mesh;
	public Material material;
	
	public VFXGizmosDrawCylinder(Color color)
	{
		mesh = Resources.Load("VFXGizmos/CylinderMesh", typeof(Mesh)) as Mesh;
		Material temp;
		if(color.a < 1.0f)
			temp = Resources.Load("VFXGizmos/Materials/No Name_Transparent", typeof(Material)) as Material;
		else
			temp = Resources.Load("VFXGizmos/Materials/No Name", typeof(Material)) as Material;
		
		material = new Material(temp);
		material.hideFlags = HideFlags.HideAndDontSave;
	}
	
	public void Draw(Vector3 pos, float radius, float height, Vector3 up, Color color)
	{
		material.color = color;
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, up);
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, new Vector3(radius, height, radius));
		Graphics.DrawMesh(mesh ,	matrix,	material , 0); 
	}
	
	public void DrawNow(Vector3 pos, float radius, float height, Vector3 up, Color color)
	{
		material.color = color;
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, up);
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, new Vector3(radius, height, radius));
		material.SetPass(0);
		Graphics.DrawMeshNow(mesh ,	matrix, 0); 
	}
}

/// <summary>
/// Uses the same layout as the cylinder: radius on x and z, and height along the aligned up axis.
/// </summary>
public class VFXGizmosDrawCone
{
	public Mesh mesh;
	public Material material;
	
	public VFXGizmosDrawCone(Color color)
	{
		mesh = Resources.Load("VFXGizmos/ConeMesh", typeof(Mesh)) as Mesh;
		Material temp;
		if(color.a < 1.0f)
			temp = Resources.Load("VFXGizmos/Materials/No Name_Transparent", typeof(Material)) as Material;
		else
			temp = Resources.Load("VFXGizmos/Materials/No Name", typeof(Material)) as Material;
		
		material = new Material(temp);
		material.hideFlags = HideFlags.HideAndDontSave;
	}
	
	public void Draw(Vector3 pos, float radius, float height, Vector3 up, Color color)
	{
		material.color = color;
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, up);
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, new Vector3(radius, height, radius));
		Graphics.DrawMesh(mesh ,	matrix,	material , 0); 
	}
	
	public void DrawNow(Vector3 pos, float radius, float height, Vector3 up, Color color)
	{
		material.color = color;
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, up);
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, new Vector3(radius, height, radius));
		material.SetPass(0);
		Graphics.DrawMeshNow(mesh ,	matrix, 0); 
	}
}

/// <summary>
/// Turns the mesh's forward axis, not its up axis, onto fwd, and takes a full per-axis scale.
/// </summary>
public class VFXGizmosDrawPlane
{
	public Mesh mesh;
	public Material material;
	
	public VFXGizmosDrawPlane(Color color)
	{
		mesh = Resources.Load("VFXGizmos/PlaneMesh", typeof(Mesh)) as Mesh;
		Material temp;
		if(color.a < 1.0f)
			temp = Resources.Load("VFXGizmos/Materials/No Name_Transparent", typeof(Material)) as Material;
		else
			temp = Resources.Load("VFXGizmos/Materials/No Name", typeof(Material)) as Material;
		
		material = new Material(temp);
		material.hideFlags = HideFlags.HideAndDontSave;
	}
	
	public void Draw(Vector3 pos, Vector3 scale, Vector3 fwd, Color color)
	{
		material.color = color;
		Quaternion rot = Quaternion.FromToRotation(Vector3.forward, fwd);
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, scale);
		Graphics.DrawMesh(mesh ,	matrix,	material , 0); 
	}
	
	public void DrawNow(Vector3 pos, Vector3 scale, Vector3 fwd, Color color)
	{
		material.color = color;
		Quaternion rot = Quaternion.FromToRotation(Vector3.forward, fwd);
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, scale);
		material.SetPass(0);
		Graphics.DrawMeshNow(mesh ,	matrix, 0); 
	}
}

/// <summary>
/// Uses a per-axis scale, with the mesh's up axis turned onto up.
/// </summary>
public class VFXGizmosDrawPyramide
{
	public Mesh mesh;
	public Material material;
	
	public VFXGizmosDrawPyramide(Color color)
	{
		mesh = Resources.Load("VFXGizmos/PyramideMesh", typeof(Mesh)) as Mesh;
		Material temp;
		if(color.a < 1.0f)
			temp = Resources.Load("VFXGizmos/Materials/No Name_Transparent", typeof(Material)) as Material;
		else
			temp = Resources.Load("VFXGizmos/Materials/No Name", typeof(Material)) as Material;
		
		material = new Material(temp);
		material.hideFlags = HideFlags.HideAndDontSave;
	}
	
	public void Draw(Vector3 pos, Vector3 scale, Vector3 up, Color color)
	{
		material.color = color;
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, up);
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, scale);
		Graphics.DrawMesh(mesh ,	matrix,	material , 0); 
	}
	
	public void DrawNow(Vector3 pos, Vector3 scale, Vector3 up, Color color)
	{
		material.color = color;
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, up);
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, scale);
		material.SetPass(0);
		Graphics.DrawMeshNow(mesh ,	matrix, 0); 
	}
}

/// <summary>
/// Like the plane, aligns the mesh's forward axis with fwd and scales each axis separately.
/// </summary>
public class VFXGizmosDrawCube
{
	public Mesh mesh;
	public Material material;
	
	public VFXGizmosDrawCube(Color color)
	{
		mesh = Resources.Load("VFXGizmos/CubeMesh", typeof(Mesh)) as Mesh;
		Material temp;
		if(color.a < 1.0f)
			temp = Resources.Load("VFXGizmos/Materials/No Name_Transparent", typeof(Material)) as Material;
		else
			temp = Resources.Load("VFXGizmos/Materials/No Name", typeof(Material)) as Material;
		
		material = new Material(temp);
		material.hideFlags = HideFlags.HideAndDontSave;
	}
	
	public void Draw(Vector3 pos, Vector3 scale, Vector3 fwd, Color color)
	{
		material.color = color;
		Quaternion rot = Quaternion.FromToRotation(Vector3.forward, fwd);
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, scale);
		Graphics.DrawMesh(mesh ,	matrix,	material , 0); 
	}
	
	public void DrawNow(Vector3 pos, Vector3 scale, Vector3 fwd, Color color)
	{
		material.color = color;
		Quaternion rot = Quaternion.FromToRotation(Vector3.forward, fwd);
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, scale);
		material.SetPass(0);
		Graphics.DrawMeshNow(mesh ,	matrix, 0); 
	}
}

/// <summary>
/// Draws a ring on the plane mesh through the RadialClip material: _Params2.z carries the inner
/// radius, and the mesh is scaled by twice the outer radius. _Params1.z is 0, which is the value
/// the circle slice's angle formula gives for 360 degrees.
/// </summary>
public class VFXGizmosDrawRing
{
	public Mesh mesh;
	public Material material;
	public VFXGizmosDrawRing()
	{
		mesh = Resources.Load("VFXGizmos/PlaneMesh", typeof(Mesh)) as Mesh;
		Material temp = Resources.Load("VFXGizmos/Materials/RadialClip", typeof(Material)) as Material;
		
		material = new Material(temp);
		material.hideFlags = HideFlags.HideAndDontSave;
	}
	
	/// <summary>
	/// The property block carries color and parameters per call, so queued rings of different sizes
	/// keep their own values.
	/// </summary>
	public void Draw(Vector3 pos, float minRadius, float maxRadius, Vector3 fwd, Color color)
	{
		MaterialPropertyBlock props = new MaterialPropertyBlock();
		props.SetColor("_Color", color);
		props.SetVector("_Params1",new Vector4(1,0,0,0));
		props.SetVector("_Params2",new Vector4(10,10,minRadius,5000));
		Quaternion rot = Quaternion.FromToRotation(Vector3.forward, fwd);
		// Example: maxRadius 2 gives a uniform scale of 4.
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, Vector3.one * (maxRadius * 2));
		Graphics.DrawMesh(mesh ,	matrix,	material , 0, null, 0, props);
	}
	
	public void DrawNow(Vector3 pos, float minRadius, float maxRadius, Vector3 fwd, Color color)
	{
		material.color = color;
		material.SetVector("_Params1",new Vector4(1,0,0,0));
		material.SetVector("_Params2",new Vector4(10,10,minRadius,5000));
		Quaternion rot = Quaternion.FromToRotation(Vector3.forward, fwd);
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, Vector3.one * (maxRadius * 2));
		material.SetPass(0);
		Graphics.DrawMeshNow(mesh ,	matrix, 0); 
	}
	
	/// <summary>
	/// Centres the band on radius, with the inner edge at radius − width/2 and the scale from the
	/// outer edge at radius + width/2; for example, radius 3 and width 1 give inner 2.5 and scale
	/// 7. The ring lies unrotated and writes to the shared material.
	/// </summary>
	public void Draw(Vector3 pos, float radius, float width, Color color)
	{
		material.color = color;
		material.SetVector("_Params1",new Vector4(1,0,0,0));
		material.SetVector("_Params2",new Vector4(10,10,(radius - width * 0.5f),5000));
		Quaternion rot = Quaternion.identity;
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, Vector3.one * ((radius + width * 0.5f) * 2));
		Graphics.DrawMesh(mesh ,	matrix,	material , 0); 
	}
	
	public void DrawNow(Vector3 pos, float radius, float width, Color color)
	{
		material.color = color;
		material.SetVector("_Params1",new Vector4(1,0,0,0));
		material.SetVector("_Params2",new Vector4(10,10,(radius - width * 0.5f),5000));
		Quaternion rot = Quaternion.identity;
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, Vector3.one * ((radius + width * 0.5f) * 2));
		material.SetPass(0);
		Graphics.DrawMeshNow(mesh ,	matrix, 0); 
	}
}

/// <summary>
/// Draws a pie slice on the plane mesh with RadialClip. The angle maps to _Params1.z as |π −
/// angle·π/360|: 90 degrees gives 3π/4 ≈ 2.356, 0 gives π, and 360 gives 0.
/// </summary>
public class VFXGizmosDrawCircleSlice
{
	public Mesh mesh;
	public Material material;
	public VFXGizmosDrawCircleSlice()
	{
		mesh = Resources.Load("VFXGizmos/PlaneMesh", typeof(Mesh)) as Mesh;
		Material temp = Resources.Load("VFXGizmos/Materials/RadialClip", typeof(Material)) as Material;
		
		material = new Material(temp);
		material.hideFlags = HideFlags.HideAndDontSave;
	}
	
	public void Draw(Vector3 pos, float radius, float angle, Vector3 fwd, Color color)
	{
		material.color = color;
		
		// The slice axis is fixed at (sin 45°, −cos 45°) ≈ (0.707, −0.707) and negated into
		// _Params1, while the rotation below also turns the mesh 45 degrees; both are applied the
		// same way on every call.
		Vector2 LEFT_DIR = new Vector2(Mathf.Sin(45.0f * Mathf.PI / 180), -Mathf.Cos(45.0f * Mathf.PI / 180));
		float angleSlice = Mathf.Abs(Mathf.PI - angle * Mathf.PI / 360);
		material.SetVector("_Params1",new Vector4(-LEFT_DIR.x, -LEFT_DIR.y, angleSlice,0));
		material.SetVector("_Params2",new Vector4(10,10,0,300));
		
		Quaternion temp = Quaternion.FromToRotation(Vector3.forward, new Vector3(0.5f,0,-0.5f));
		// temp is applied first in the mesh's local space, and then forward is aligned with fwd;
		// swapping the factors would change the result.
		Quaternion rot = Quaternion.FromToRotation(Vector3.forward, fwd) * temp;
		// The uniform scale is the diameter, so radius 1.5 gives 3.
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, Vector3.one * (radius * 2));
		Graphics.DrawMesh(mesh ,matrix,material,0); 
	}
	
	public void DrawNow(Vector3 pos, float radius, float angle, Vector3 fwd, Color color)
	{
		material.color = color;
		
		Vector2 LEFT_DIR = new Vector2(Mathf.Sin(45.0f* Mathf.PI / 180), -Mathf.Cos(45.0f * Mathf.PI / 180));
		float angleSlice = Mathf.Abs(Mathf.PI - angle * Mathf.PI / 360);
		material.SetVector("_Params1",new Vector4(-LEFT_DIR.x, -LEFT_DIR.y, angleSlice,0));
		material.SetVector("_Params2",new Vector4(10,10,0,300));
		
		Quaternion temp = Quaternion.FromToRotation(Vector3.forward, new Vector3(0.5f,0,-0.5f));
		Quaternion rot = Quaternion.FromToRotation(Vector3.forward, fwd) * temp;
		Matrix4x4 matrix = Matrix4x4.TRS(pos, rot, Vector3.one * (radius * 2));
		// The slice parameters and color are set on the material before SetPass, so this immediate
		// draw uses them.
		material.SetPass(0);
		Graphics.DrawMeshNow(mesh ,matrix,0); 
	}
}
