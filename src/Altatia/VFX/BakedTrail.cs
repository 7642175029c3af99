/*
 * Stores trail definitions as a serializable asset, with each trail anchored to a transform that
 * is saved as a name path rather than as a reference. SetTrails copies the given array and records
 * each trail's parent path. GetTrails and EditorLoad later resolve those paths with Transform.Find
 * on a character instance and assign trailParent. Start and end points are offsets in the parent's
 * local space, and become world positions when a parent is set.
 */
using UnityEngine;
using System;

namespace Altatia.VFX
{

	public class BakedTrail : ScriptableObject
	{
		[Serializable]
		public class TrailProperties
		{
			/// <summary>
			/// The reference is not saved; it is restored from trailParentPath when trails are
			/// loaded.
			/// </summary>
			[NonSerialized]
			public Transform trailParent;
			public string trailParentPath;
			public Vector3 trailStartOffset = Vector3.zero;
			public Vector3 trailEndOffset = Vector3.one;

			/// <summary>
			/// With no parent, the offset itself is returned and treated as a world position.
			/// </summary>
			public Vector3 trailStart 				{ get { return trailParent != null ? trailParent.transform.localToWorldMatrix.MultiplyPoint(trailStartOffset) : trailStartOffset; } }
			public Vector3 trailEnd 				{ get { return trailParent != null ? trailParent.transform.localToWorldMatrix.MultiplyPoint(trailEndOffset) : trailEndOffset; } }
			
			public float trailStartTime 			= 0;
			public float trailEndTime 				= 0.1f;
			public float trailFadeOut				= 1;

			public int crPathNodeCount				= 24;

			public bool editOffsets					= false;
			public Material trailMaterial 			= null;
			public bool trailAlternateTriangulation;
			public bool trailFlipUV;
			public bool trailCurved;
			public bool trailReverse;
			public bool pointsVisible				= true;
			public bool foldoutOpen 				= true;
			public Gradient trailGradient			= new Gradient();
			public float trailLength				= 1;
			public int trailQuadCount               = 32;

			public void ReparentTrailPositions(Transform newParent)
			{
				// Works out the world point with the old parent, then expresses it in the new
				// parent's space, so the trail stays fixed in the world; a null new parent keeps
				// world coordinates.
				Vector3 worldStart = trailParent != null ? trailParent.transform.localToWorldMatrix.MultiplyPoint(trailStartOffset) : trailStartOffset;
				trailStartOffset = newParent != null ? newParent.worldToLocalMatrix.MultiplyPoint(worldStart) : worldStart;

				Vector3 worldEnd = trailParent != null ? trailParent.transform.localToWorldMatrix.MultiplyPoint(trailEndOffset) : trailEndOffset;
				trailEndOffset = newParent != null ? newParent.worldToLocalMatrix.MultiplyPoint(worldEnd) : worldEnd;

				// Assigned last because the conversions above need the old parent.
				trailParent = newParent;
			}

			public void FindTrailParentPath()
			{
				FindTrailParentPath(trailParent);
			}

			// Compile path to given transform.
			public void FindTrailParentPath(Transform parent)
			{
				string path = string.Empty;

				// Walks up to the root, prepending each non-root name and trimming the trailing
				// slash at the root, so Hand under Root/Body gives "Body/Hand/" then "Body/Hand";
				// the root name is left out, and a null parent gives an empty path.
				for (var t = parent; t != null; t = t.parent)
				{
					if (t.parent != null)
						path = t.name + "/" + path;
					else
						path = path.TrimEnd('/');
				}

				trailParentPath = path;
			}

			// Copy constructor with clean defaults.
			public TrailProperties Clone()
			{
				// Material and gradient are class references, so the copy shares them with the
				// source.
				var newCopy = new TrailProperties();

				newCopy.trailParent 				= this.trailParent;
				newCopy.trailParentPath				= this.trailParentPath;
				newCopy.trailStartOffset			= this.trailStartOffset;
				newCopy.trailEndOffset				= this.trailEndOffset;
				newCopy.trailStartTime				= this.trailStartTime;
				newCopy.trailEndTime				= this.trailEndTime;
				newCopy.trailFadeOut 				= this.trailFadeOut;
				newCopy.crPathNodeCount				= this.crPathNodeCount;
				newCopy.trailMaterial				= this.trailMaterial;
				newCopy.trailGradient				= this.trailGradient;
				newCopy.trailLength					= this.trailLength;
				newCopy.trailAlternateTriangulation = this.trailAlternateTriangulation;
				newCopy.trailFlipUV					= this.trailFlipUV;
				newCopy.trailCurved					= this.trailCurved;
				newCopy.trailReverse				= this.trailReverse;
				newCopy.trailQuadCount              = this.trailQuadCount;

				// Reset state stuff
				newCopy.pointsVisible				= true;
				newCopy.editOffsets					= false;
				newCopy.foldoutOpen					= true;

				return newCopy;
			}
		}

		[SerializeField]
		private TrailProperties[] _Trails;
		public TrailProperties[] Trails { get { return _Trails; } }

		/// <summary>
		/// Starts with an empty array so a fresh asset has no trails rather than null.
		/// </summary>
		public BakedTrail()
		{
			_Trails = new TrailProperties[0];
		}

		public void SetTrails(TrailProperties[] trails)
		{
			_Trails = new TrailProperties[trails.Length];
			trails.CopyTo(_Trails, 0);

			// The copied array holds the same objects, so setting each path here also updates the
			// stored trails.
			for (int i = 0; i < trails.Length; i++)
			{
				trails[i].FindTrailParentPath(trails[i].trailParent);
			}
		}

		public TrailProperties[] GetTrails(Transform characterInstance)
		{
			if (_Trails == null) // Pulling data from blank file.
				return null;

			// Only the array is new; the elements are shared with _Trails, so the parents set
			// below also land on the stored trails.
			var arr = new TrailProperties[_Trails.Length];
			_Trails.CopyTo(arr, 0);

			for (int i = 0; i < arr.Length; i++)
			{
				// A path that does not resolve gives a null parent, and trailStart and trailEnd
				// then return the raw offsets.
				Transform inst = characterInstance.Find(arr[i].trailParentPath);
				arr[i].trailParent = inst;
			}

			return arr;
		}

		// Only used to resolve parents while loading in GUI. Doesn't have to copy.
		public void EditorLoad(Transform characterInstance)
		{
			if (characterInstance == null)
				return;

			foreach (var trail in Trails)
			{
				Transform inst = characterInstance.Find(trail.trailParentPath);
				trail.trailParent = inst;
			}
		}
	}
}
