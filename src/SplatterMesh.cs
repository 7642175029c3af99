/*
 * Builds a fading ribbon mesh on the ground under a moving object. When the transform changes,
 * Update raycasts straight down and records the hit if it is far enough from the last point. Every
 * fadeTime seconds it drops the oldest point, and while two or more points remain it rebuilds the
 * mesh. The rebuild turns points into directions and side tangents, then one quad per segment,
 * then vertices, triangles, colours, distance-based UVs, normals and tangents. The mesh lives on a
 * hidden GameObject created in Start and destroyed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplatterMesh : MonoBehaviour 
{
	/// <summary>
	/// One ribbon segment: each of its two ends has a position, a sideways direction, a half-width
	/// along that direction and a colour.
	/// </summary>
	[System.Serializable]
	public class MeshQuad
	{
		public Vector3 startPos;
		public Vector3 startTangent;
		public float startWidth;
		public Color startColor;

		public Vector3 endPos;
		public Vector3 endTangent;
		public float endWidth;
		public Color endColor;
	}

	/// <summary>
	/// A recorded ground point, with the hit normal as up, the direction toward the next point, and
	/// the sideways tangent derived from both.
	/// </summary>
	[System.Serializable]
	public class LinePoint
	{
		public Vector3 pos;
		public Vector3 up;
		public Vector3 dir;
		public Vector3 tangent;
	}

	public LayerMask collideWithLayer;
	public float offsetFromCollision = 0.05f;

	public float minimumDistance = 0.5f;

	public float minWidth = 1f;
	public float maxWidth = 1f;
	public Material m_material;
	public Color m_color = Color.white;
	public float fadeTime = 1f;
	public Vector2 uvTiling = new Vector2(1f, 1f);
	public Vector2 uvOffset;
	public bool startUvsFromEnd = true;

	/// <summary>
	/// Time since a point was last dropped; it resets to 0 each time it passes fadeTime.
	/// </summary>
	float fadeTimer = 0f;

	GameObject splatterGo;
	Mesh mesh;
	MeshFilter meshFilter;
	MeshRenderer meshRenderer;

	List<LinePoint> line;
	List<MeshQuad> quads;

	void Start()
	{
		line = new List<LinePoint>();
		// The ribbon object has no parent and keeps its default transform, so vertices built from
		// world hit points are drawn where they were hit. It does not follow this object.
		splatterGo = new GameObject("_SplatterMesh");
		
		meshRenderer = splatterGo.AddComponent<MeshRenderer>();
		if(m_material)
			meshRenderer.material = m_material;

		meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		meshRenderer.receiveShadows = false;
		meshFilter = splatterGo.AddComponent<MeshFilter>();

		splatterGo.hideFlags = HideFlags.HideInHierarchy;
	}

	void OnDestroy()
	{
		if(mesh)
			Destroy(mesh);
		if(splatterGo)
			Destroy(splatterGo);
	}

	void Update()
	{
		// Samples only when the transform moved, rotated or scaled since the flag was last
		// cleared, so a still object adds no points.
		if(transform.hasChanged)
		{
			RaycastHit hit;
			
			if(Physics.Raycast(transform.position, -Vector3.up, out hit, Mathf.Infinity, collideWithLayer))
			{
				LinePoint lp = new LinePoint();
				// Subtracting the downward vector lifts the point offsetFromCollision (0.05 by
				// default) above the hit, so the ribbon does not sit inside the surface.
				lp.pos = hit.point - (-Vector3.up * offsetFromCollision);
				lp.up = hit.normal;

				// The first point is measured as 1, so it is added only when minimumDistance is
				// below 1; with the default 0.5 it always is.
				float dist = 1f;
				if(line.Count > 0)
				{
					dist = Vector3.Distance(lp.pos, line[line.Count - 1].pos);
				}

				if(dist > minimumDistance)
				{
					line.Add(lp);
				}
			}

			transform.hasChanged = false;
		}

		//fade out
		fadeTimer += Time.deltaTime;
		// At most one point is dropped per fadeTime, and the last remaining point is never
		// removed.
		if(fadeTimer > fadeTime)
		{
			if (line.Count > 1) 
			{
				line.RemoveAt (0);
			}
			fadeTimer = 0f;
		}

		// Two points are needed to form a segment, and ConvertLineToQuads reads line[i - 1] for
		// the last point.
		if(line.Count > 1)
		{
			UpdateMesh();   
		}
	}

	void UpdateMesh()
	{
		// The mesh is created on the first rebuild and marked dynamic, since its arrays are
		// replaced every rebuild.
		if(!mesh)
		{
			mesh = new Mesh();
			mesh.name = "SpatterMesh";
			mesh.MarkDynamic();
			meshFilter.mesh = mesh;
		}

		ConvertLineToQuads();
		ConvertQuadsToMesh();
	}

	void ConvertLineToQuads()
	{
		quads = new List<MeshQuad>();
		
		// The first pass sets dir and tangent per point. The first point looks ahead to the next
		// one, and the last reuses the previous direction. Middle points average their own tangent
		// with the previous point's, which this loop has already set.
		for(int i = 0; i < line.Count; i++)
		{
			if(i == line.Count - 1)
			{
				line[i].dir = line[i - 1].dir;
				line[i].tangent = Vector3.Cross(line[i].up, line[i].dir).normalized;
			}
			else if(i == 0)
			{
				line[i].dir = (line[i + 1].pos - line[i].pos).normalized;
				line[i].tangent = Vector3.Cross(line[i].up, line[i].dir).normalized;
			}
			else // Every other tangent is an average for smooth experience.
			{
				line[i].dir = (line[i + 1].pos - line[i].pos).normalized;
				line[i].tangent = ((Vector3.Cross(line[i].up, line[i].dir).normalized + line[i - 1].tangent) * 0.5f).normalized;
			}
		}
		
		// The second pass makes one quad per adjacent pair, so 5 points give 4 quads. Alpha is
		// zeroed at the very first start and the very last end so both tips fade out.
		for(int i = 0; i < line.Count - 1; i++) //line count - 1
		{
			MeshQuad quad = new MeshQuad();			
			quad.startPos = line[i].pos;
			quad.endPos = line[i + 1].pos;
			
			// Both ends use maxWidth as a half-width, because vertices are placed at pos plus or
			// minus tangent times width.
			quad.startWidth = 1f * maxWidth;
			quad.endWidth = 1f * maxWidth;
			
			quad.startTangent = line[i].tangent;
			quad.endTangent = line[i + 1].tangent;
			
			quad.startColor = m_color;
			quad.endColor = m_color;

			if (i == 0)
				quad.startColor.a = 0f;
			if (i == line.Count - 2)
				quad.endColor.a = 0f;
				
			quads.Add(quad);
		}
	}
	
	void ConvertQuadsToMesh()
	{
		mesh.Clear();
		
		// Each quad owns four vertices (start ± tangent, end ± tangent) and two triangles, so a
		// shared point is duplicated between neighbouring quads.
		Vector3[] verts = new Vector3[quads.Count * 4];
		int[] tris = new int[quads.Count * 6];
		Vector2[] uvs = new Vector2[verts.Length];
		Color[] col = new Color[verts.Length];	

		for(int i = 0; i < quads.Count; i++)
		{
			verts[(i * 4)] = quads[i].startPos + quads[i].startTangent * quads[i].startWidth;
			verts[(i * 4) + 1] = quads[i].startPos - quads[i].startTangent * quads[i].startWidth;
			verts[(i * 4) + 2] = quads[i].endPos + quads[i].endTangent * quads[i].endWidth;
			verts[(i * 4) + 3] = quads[i].endPos - quads[i].endTangent * quads[i].endWidth;
			
			// Triangles (0,1,2) and (2,1,3) of each quad fill the strip between its start edge and
			// end edge.
			tris[(i * 6)] = (i * 4);
			tris[(i * 6) + 1] = (i * 4) + 1;
			tris[(i * 6) + 2] = (i * 4) + 2;
			tris[(i * 6) + 3] = (i * 4) + 2;
			tris[(i * 6) + 4] = (i * 4) + 1;
			tris[(i * 6) + 5] = (i * 4) + 3;
			
			col[(i * 4)] = quads[i].startColor;
			col[(i * 4) + 1] = quads[i].startColor;
			col[(i * 4) + 2] = quads[i].endColor;
			col[(i * 4) + 3] = quads[i].endColor;			
		}

		uvs = GetUVs(uvs.Length);

		mesh.vertices = verts;
		mesh.triangles = tris;
		mesh.uv = uvs;	  
		mesh.colors = col;   

		// Normals come from the triangles. RecalculateTangents then needs these normals together
		// with the UVs set above.
		mesh.RecalculateNormals();

		RecalculateTangents(mesh);
	}

	void FadeOutMesh()
	{
		//for now just destroy
		DestroyMesh();
	}

	void DestroyMesh()
	{
		meshFilter.sharedMesh.Clear();
	    DestroyImmediate(meshFilter.sharedMesh);
	    DestroyImmediate(meshFilter);

		DestroyImmediate(GetComponent<Renderer>());
	}

    /// <summary>
    /// V is uvOffset.y + uvTiling.y on even vertices (the +tangent side) and uvOffset.y on odd
    /// ones. U at each quad end is that point's distance from GetFractions, offset and then tiled.
    /// For example, distances 0, 2, 5 with no offset and tiling 1 give U 0–2 on the first quad and
    /// 2–5 on the second.
    /// </summary>
    Vector2[] GetUVs(int count)
    {
      	Vector2[] uvs = new Vector2[count];

        for(int x = 0; x < uvs.Length / 2; x++)
        {
            uvs[x * 2].y = uvOffset.y + uvTiling.y;
            uvs[x * 2 + 1].y = uvOffset.y;
        }

        float[] fractions = GetFractions();

        for(int i = 0; i < uvs.Length / 4; i++)
        {
            uvs[i * 4].x = (fractions[i] + uvOffset.x) * uvTiling.x;
            uvs[i * 4 + 1].x = (fractions[i] + uvOffset.x) * uvTiling.x;
            uvs[i * 4 + 2].x = (fractions[i + 1] + uvOffset.x) * uvTiling.x;
            uvs[i * 4 + 3].x = (fractions[i + 1] + uvOffset.x) * uvTiling.x;
        }

        return uvs;
    }

    /// <summary>
    /// Returns cumulative distances along the line rather than 0–1 fractions. With startUvsFromEnd
    /// the newest point is 0 and values grow toward the oldest, so points 2 and 3 apart give 5, 3,
    /// 0; otherwise the oldest is 0, giving 0, 2, 5.
    /// </summary>
    float[] GetFractions()
    {
        float[] lengths = new float[line.Count];
        float totalLength = 0f;

        if (startUvsFromEnd)
        {
            for (int i = line.Count - 1; i >= 0; i--)
            {
                if (i == line.Count - 1) lengths[i] = 0f;
                else lengths[i] = Vector3.Distance(line[i].pos, line[i + 1].pos) + totalLength;
                totalLength = lengths[i];
            }
        }
        else
        {
            for (int i = 0; i < line.Count; i++)
            {
                if (i == 0) lengths[i] = 0f;
                else lengths[i] = Vector3.Distance(line[i].pos, line[i - 1].pos) + totalLength;
                totalLength = lengths[i];
            }
        }

        return lengths;
    }

	/// <summary>
	/// Computes per-vertex tangents from positions and UVs. Each triangle's direction along U
	/// (sdir) and along V (tdir) is added to its three vertices. Each summed U direction is then
	/// made orthogonal to the vertex normal, and w holds ±1 handedness from whether normal ×
	/// tangent agrees with the summed V direction.
	/// </summary>
	void RecalculateTangents( Mesh theMesh ) {
       
		int vertexCount = theMesh.vertexCount;
		
		Vector3[] vertices = theMesh.vertices;
		Vector3[] normals = theMesh.normals;
		Vector2[] uv = theMesh.uv;
		
		int[] triangles = theMesh.triangles;
		int tct = triangles.Length / 3;
		
		Vector4[] tangents = new Vector4[vertexCount];
		Vector3[] tan1 = new Vector3[vertexCount];
		Vector3[] tan2 = new Vector3[vertexCount];
		
		int i = 0;
		for( int a = 0; a < tct; ++a ) {
			int i1 = triangles[i];
			int i2 = triangles[i+1];
			int i3 = triangles[i+2];			
			
			Vector3 v1 = vertices[i1];
			Vector3 v2 = vertices[i2];
			Vector3 v3 = vertices[i3];
			
			Vector2 w1 = uv[i1];
			Vector2 w2 = uv[i2];
			Vector2 w3 = uv[i3];
			
			float x1 = v2.x - v1.x;
			float x2 = v3.x - v1.x;
			float y1 = v2.y - v1.y;
			float y2 = v3.y - v1.y;
			float z1 = v2.z - v1.z;
			float z2 = v3.z - v1.z;
			
			float s1 = w2.x - w1.x;
			float s2 = w3.x - w1.x;
			float t1 = w2.y - w1.y;
			float t2 = w3.y - w1.y;
			
			// r is the inverse of the determinant of the triangle's two UV edges, which scales the
			// edge combinations below.
			float r = 1.0f / ( s1 * t2 - s2 * t1 );
			
			Vector3 sdir = new Vector3(( t2 * x1 - t1 * x2 ) * r, ( t2 * y1 - t1 * y2 ) * r, ( t2 * z1 - t1 * z2 ) * r);
			
			Vector3 tdir = new Vector3(( s1 * x2 - s2 * x1 ) * r, ( s1 * y2 - s2 * y1 ) * r, ( s1 * z2 - s2 * z1 ) * r);
			
			tan1[ i1 ] += sdir;
			tan1[ i2 ] += sdir;
			tan1[ i3 ] += sdir;
			
			tan2[ i1 ] += tdir;
			tan2[ i2 ] += tdir;
			tan2[ i3 ] += tdir;
			
			i += 3;
		}
		
		for( int a = 0; a < vertexCount; ++a ) {
			Vector3 n = normals[a];
			Vector3 t = tan1[a];
			
			Vector3.OrthoNormalize(ref n, ref t);
			tangents[a].x = t.x;
			tangents[a].y = t.y;
			tangents[a].z = t.z;
			
			tangents[a].w = ( Vector3.Dot( Vector3.Cross(n, t), tan2[a] ) < 0.0f ) ? -1.0f : 1.0f;
		}
		
		theMesh.tangents = tangents;
	}
}
