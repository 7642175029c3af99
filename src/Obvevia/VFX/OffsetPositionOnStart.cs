/*
 * Shifts the object once at Start by offset, in parent space when localOffset is set and in world
 * space otherwise.
 */
using UnityEngine;

namespace Obvevia.VFX
{
	public class OffsetPositionOnStart : MonoBehaviour 
	{
		public Vector3 offset;
		public bool localOffset;

		void Start() 
		{
			if(localOffset)
				transform.localPosition += offset;
			else
				transform.position += offset;
		}
	}
}
