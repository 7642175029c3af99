/*
 * Builds a ribbon mesh between two CRPath splines by sampling both at the same parameters and
 * pairing the points. UpdateObject rebuilds the mesh: it fills the interleaved vertex list,
 * optionally reverses it, then writes vertices, UVs, colors and triangles into the MeshFilter's
 * mesh. Points are shifted by an optional origin offset and converted into this object's local
 * space.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Altatia.VFX 
{	
	[RequireComponent(typeof(MeshFilter))]
	[RequireComponent(typeof(MeshRenderer))]
	public class TwoSplinesMesh : MonoBehaviour 
	{
		public CRPath Spline1;
		public CRPath Spline2;

		public bool UseGradient;
		public Color VertexColor = new Color(1,1,1,1);
		public Gradient VertexColors = new Gradient();
		public bool ConstantSpeedLerp;

		public bool FlipUVs;
		/// <summary>
		/// These are the V coordinates for the first and second vertex of each pair, and FlipUVs
		/// swaps them.
		/// </summary>
		private int uv0 = 0;
		private int uv1 = 1;

		public bool CurvedTrail;

		public bool ReversePath;

		public int QuadsCount = 32;

		public bool CenterOrigin;
		public bool ManualOrigin;
		public Transform ManualOriginTransform;

		private List<Vector3> mVerticesList = new List<Vector3>();
		private Mesh mMesh;

		void OnEnable()
		{
			
		}

		void OnDisable()
		{

		}

		public void UpdateObject()
		{
			// Using QuadsCount+1 sample pairs gives QuadsCount quads: 32 gives 33 pairs, 66
			// vertices and 64 triangles.
			UpdateVerticesList(QuadsCount+1);
			// Reversing the interleaved list also swaps the order within each pair, so Spline2
			// points move to the even indices.
			if (ReversePath)
				mVerticesList.Reverse();
			UpdateMesh();
		}

		private void UpdateVerticesList(int quads)
		{
			mVerticesList.Clear();

			Vector3 centerOrigin = Vector3.zero;
			if (CenterOrigin)
			{
				// The midpoint of the two spline objects, taken relative to this object.
				centerOrigin = (Spline2.transform.position + Spline1.transform.position) / 2 - transform.position;
			}
			else if (ManualOrigin && ManualOriginTransform != null)
			{
				centerOrigin = ManualOriginTransform.position - transform.position;
			}

			for(int i=0;i<quads;i++)
			{
				// Runs from 0 at the first pair to 1 at the last.
				float perc = (float)i/(float)(quads-1);
				Vector3 pos1 = Spline1.Lerp(perc, ConstantSpeedLerp);
				Vector3 pos2 = Spline2.Lerp(perc, ConstantSpeedLerp);

				if (CenterOrigin || ManualOrigin)
				{
					pos1 -= centerOrigin;
					pos2 -= centerOrigin;
				}

				// The spline samples are world positions, so they are converted into this mesh's
				// local space.
				mVerticesList.Add(this.transform.worldToLocalMatrix.MultiplyPoint3x4(pos1));
				mVerticesList.Add(this.transform.worldToLocalMatrix.MultiplyPoint3x4(pos2));
			}
		}

		private void UpdateMesh()
		{
			GetMesh();
			if(mMesh==null)
				return;

			mMesh.Clear();
			
			// Fewer than two pairs cannot form a quad, and the mesh is left cleared.
			if(mVerticesList.Count<4)
			{
				Debug.LogWarning("TwoSplinesMesh: not enough vertices to build mesh.");
				return;
			}

			// Each pair after the first adds two triangles.
			int trianglesCount = mVerticesList.Count-2;
			Vector3[] vertices = mVerticesList.ToArray();

			
			if(CurvedTrail)
			{
				for(int i=0; i<vertices.Length; i+=2)
				{
					// Pulls each even vertex toward its partner, by less further along the list.
					// With 66 vertices, vertex 0 equals vertex 1, and vertex 64 keeps about 97% of
					// its own position, so the ribbon tapers to a point at its start.
					vertices[i] = Vector3.Lerp(vertices[i+1], vertices[i], (float)i/(float)vertices.Length);
				}
			}

			if(FlipUVs)
			{
				uv0 = 1;
				uv1 = 0;
			}
			else
			{
				uv0 = 0;
				uv1 = 1;
			}

			Color32[] colors = new Color32[vertices.Length];
			Vector2[] uvs = new Vector2[vertices.Length];
			int[] triangles = new int[trianglesCount*3];

			int i1 = vertices.Length/2;
			for(int i=0; i<i1; i++)
			{
				// U runs from 1 at the first pair down to 0 at the last; with 33 pairs, pair 16
				// gets 0.5.
				float u0 = 1-((float)i/(float)(vertices.Length/2-1));
				uvs[i*2] = new Vector2(u0, uv0);
				uvs[(i*2)+1] = new Vector2(u0, uv1);

				// The gradient is sampled at 1-u, so the first pair takes the gradient's start
				// color.
				Color32 c = UseGradient ? VertexColors.Evaluate(1-u0) : VertexColor;
				colors[i*2] = c;
				colors[(i*2)+1] = c;
			}
			i1 = trianglesCount / 2;
			for(int i=0; i<i1; i++)
			{
				// Quad i joins pairs i and i+1 with triangles (2i, 2i+1, 2i+2) and (2i+2, 2i+1,
				// 2i+3).
				triangles[i*6] 		= i*2;
				triangles[(i*6)+1] 	= (i*2)+1;
				triangles[(i*6)+2] 	= (i*2)+2;
				triangles[(i*6)+3] 	= (i*2)+2;
				triangles[(i*6)+4] 	= (i*2)+1;
				triangles[(i*6)+5] 	= (i*2)+3;
			}
			mMesh.vertices = vertices;
			mMesh.colors32 = colors;
			mMesh.uv = uvs;
			mMesh.triangles = triangles;

			mMesh.RecalculateNormals();
			mMesh.RecalculateBounds();
		}

		private void GetMesh() 
		{
			MeshFilter mf = GetComponent<MeshFilter>();
			if (mf==null)
			{
				Debug.LogWarning("TwoSplinesMesh: No MeshFilter found on the GameObject. You need one to generate the mesh!");
				return;
			}
			if (mf.sharedMesh == null)
			{
				Debug.LogWarning("TwoSplinesMesh: No mesh found in the MeshFilter component. You need a modifiable mesh to generate the trail!");
				return;
			}

			// The shared mesh is edited in place, so every renderer using that mesh asset sees the
			// changes.
			mMesh = mf.sharedMesh;
		}
    }
}
