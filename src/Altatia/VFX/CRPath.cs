using UnityEngine;
using System.Collections.Generic;

namespace Altatia.VFX
{
	public class CRPath : MonoBehaviour 
	{
		/*
         * List of points to be used in the interpolation function.
         * For a starting/ending point other than the first or last node,
         * the second point will be used.
         */
		public List<Vector3> nodes;

		/*
         * Whether the path it to be a closed loop,
         * i.e. the first and last nodes are joined.
        */
		public bool closedPath;

		/*
         * Whether the end control points of an open path are derived from neighbouring nodes
         */
		public bool smoothEnds;

		private Vector3[] interpPath;
		private Vector3[] cachedInterpPath;
		private float cachedApproxLength;
		
		/*
         * For scene view gizmos, whether to draw interpolated
         * path, node points, etc.
         */
		public bool pathVisible;
		public bool pointsVisible;
		public bool handlesVisible;
		public bool nodesFoldout;

		private Vector3[] previewPath;

		public CRPath()
		{
			List<Vector3> tempPath = new List<Vector3>();
			tempPath.Add(Vector3.zero);
			tempPath.Add(Vector3.one);
			nodes = tempPath;
			closedPath = true;
			smoothEnds = true;
			pathVisible = true;
			pointsVisible = true;
			handlesVisible = true;
		}

		void OnDrawGizmosSelected()
		{
			DrawEditorPreview(pathVisible, pathVisible && pointsVisible);
		}

		public void DrawEditorPreview(bool showPath = true, bool showPoints = false)
		{
			Matrix4x4 localToWorld = this.transform.localToWorldMatrix;
			if(nodes.Count > 0)
			{
				Gizmos.color = Color.white;

				if(showPath)
				{
					Vector3 start = Vector3.zero;
					Vector3 finish = Vector3.zero;
					int resolution = (nodes.Count)*20;
					for(int i=0;i<=resolution;i++)
					{
						finish = this.Lerp((float)i/resolution, false);
						if(i>0)
							Gizmos.DrawLine(finish, start);
						start = finish;
					}
				}

				if(showPoints)
				{
					for(int i=0;i<nodes.Count;i++)
					{
						Gizmos.DrawSphere(localToWorld.MultiplyPoint(nodes[i]), 0.01f);
					}
				}
			}
		}

		/*
         * Need at least 4 points for the interpolation function to work.
         * If needed, throw in a few placeholders calculated
         * from existing points to avoid extra checks.
         */
		public Vector3 Lerp(float t, bool constantSpeed=true)
		{
			// The line after this returns early for two nodes, using a straight line and ignoring
			// closedPath and smoothEnds.
			t = Mathf.Clamp01(t);
			if(nodes.Count==2)
				return this.transform.TransformPoint(Vector3.Lerp(nodes[0], nodes[1], t));
		
			// Lerp rebuilds the world-space control points on every call, so it follows changes to
			// the nodes or the transform at the cost of extra work per sample.
			interpPath = GenerateInterpPath();

			if(constantSpeed)
			{
				float approxLength = GetApproxArcLength();
				// Turns the requested fraction into a distance along the curve, then finds the t
				// at which that distance is reached.
				float constantT = ConstantSpeedIterations(t*approxLength);
				t = constantT;
			}

			return internalLerp(interpPath, t);
		}

		/// <summary>
		/// Builds the control points and the length once and then reuses them, so later changes to
		/// the nodes or the transform are ignored.
		/// </summary>
		public Vector3 LerpCached(float t, bool constantSpeed=true)
		{
			t = Mathf.Clamp01(t);
			if(nodes.Count==2)
				return this.transform.TransformPoint(Vector3.Lerp(nodes[0], nodes[1], t));
		
			if(cachedInterpPath == null)
			{
				cachedInterpPath = GenerateInterpPath();
				cachedApproxLength = GetApproxArcLength();
			}
				
			if(constantSpeed)
			{
				// ConstantSpeedIterations samples through Lerp, not through the cached path, so
				// this step still rebuilds the path on every call.
				t = ConstantSpeedIterations(t*cachedApproxLength);
			}

			return internalLerp(cachedInterpPath, t);
		}

		private Vector3 internalLerp(Vector3[] path, float t)
		{
			// Each Catmull-Rom section needs four consecutive points, so a path of n points has
			// n-3 sections. Five points give two sections.
			int numSections = path.Length-3;
			// Clamped so that t=1 stays in the last section with u=1 instead of reading past the
			// end of the array.
			int currPt = Mathf.Min(Mathf.FloorToInt(t*(float)numSections), numSections-1);
			float u = t*(float)numSections - currPt;

			Vector3 a = path[currPt];
			Vector3 b = path[currPt+1];
			Vector3 c = path[currPt+2];
			Vector3 d = path[currPt+3];

			// Standard uniform Catmull-Rom basis. The segment runs from b at u=0 to c at u=1.
			return .5f*(
				(-a + 3f*b - 3f*c + d)*(u*u*u)
				+(2f*a - 5f*b + 4f*c - d)*(u*u)
				+(-a + c)*u
				+2f*b
				);
		}

		private Vector3[] GenerateInterpPath()
		{
			Matrix4x4 localToWorld = this.transform.localToWorldMatrix;

			// An open path adds one control point at each end. A closed path wraps with the last
			// node in front and the first two nodes after, so it also passes through the closing
			// segment.
			Vector3[] path = new Vector3[closedPath ? nodes.Count+3 : nodes.Count+2];

			if(!closedPath)
			{
				// With smoothEnds the end control point is the end node offset by the difference of
				// the next two nodes. An open path with smoothEnds needs at least three nodes.
				path[0] = smoothEnds ? localToWorld.MultiplyPoint(nodes[0]+nodes[1]-nodes[2]) : localToWorld.MultiplyPoint(nodes[0]);

				for (int i = 0; i < nodes.Count; i++) 
				{
					path[i+1] = localToWorld.MultiplyPoint(nodes[i]);
				}

				path[path.Length-1] = smoothEnds ? localToWorld.MultiplyPoint(nodes[nodes.Count-1]+nodes[nodes.Count-2]-nodes[nodes.Count-3]) : localToWorld.MultiplyPoint(nodes[nodes.Count-1]);
			}

			else
			{
				path[0] = localToWorld.MultiplyPoint(nodes[nodes.Count-1]);
				for(int i=0;i<nodes.Count;i++)
				{
					path[i+1] = localToWorld.MultiplyPoint(nodes[i]);
				}
				path[path.Length-2] = localToWorld.MultiplyPoint(nodes[0]);
				path[path.Length-1] = localToWorld.MultiplyPoint(nodes[1]);
			}

			return path;
		}

		public float GetApproxArcLength(float precision = 0.01f)
		{
			// The first sample is measured from the curve start.
			Vector3 prevPoint = this.Lerp(0f, false);
			float t = 0f;
			float distance = 0f;
			// Samples t in steps of the given precision, and the last sample lies just under 1, so
			// the final short piece of the curve is left out.
			while(t<1)
			{
				Vector3 currPoint = this.Lerp(t, false);
				float currentDistance = Vector3.Distance(currPoint, prevPoint);
				distance += currentDistance;
				prevPoint = currPoint;
				t += precision;
			}
			return distance;
		}

		public float ConstantSpeedIterations(float distance, float precision = 0.01f)
		{
			if(distance==0)
				return 0f;

			Vector3 prevPoint = this.Lerp(0f, false);
			float t = 0f;
			float arcLength = 0f;
			while(t<1)
			{
				Vector3 currPoint = this.Lerp(t, false);
				float currentDistance = Vector3.Distance(currPoint, prevPoint);
				arcLength += currentDistance;
				prevPoint = currPoint;
				t += precision;
				// Returns the t after the step in which the distance was reached, so the result
				// can overshoot by up to one step.
				if(arcLength >= distance)
				{
					return t;
				}
			}
			return 1;
		}
	}
}
