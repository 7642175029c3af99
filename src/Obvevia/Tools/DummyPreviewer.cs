/*
 * Draws a translucent editor gizmo, a unit cube or a sphere of radius 0.5, each with a wire
 * outline, but only while the static showDummies flag is on; Toogle flips that one flag for every
 * instance at once.
 */
using UnityEngine;

namespace Obvevia.Tools
{
	[SelectionBase]
	public class DummyPreviewer : MonoBehaviour
	{
		public enum DrawType
		{
			Cube, Sphere
		}
		
		public DrawType drawType = DrawType.Cube;
		public Color color = new Color(.5f, .5f, .5f, .5f);
		
		public static bool showDummies;
		
		void OnDrawGizmos()
		{
			if (!showDummies)
				return;
			
			// Drawing in local space makes the unit shapes follow the object's position, rotation
			// and scale.
			Gizmos.matrix = transform.localToWorldMatrix;
			Gizmos.color = color;
			
			switch (drawType)
			{
			case DrawType.Cube:
				DrawCube();
				break;
			case DrawType.Sphere:
				DrawSphere();
				break;
			}
		}
		
		void DrawCube()
		{
			Gizmos.DrawCube(Vector3.zero, Vector3.one);
			Gizmos.DrawWireCube(Vector3.zero, Vector3.one);
		}
		
		void DrawSphere()
		{
			Gizmos.DrawSphere(Vector3.zero, .5f);
			Gizmos.DrawWireSphere(Vector3.zero, .5f);
		}
		
		public void Toogle()
		{
			showDummies = !showDummies;
		}
	}
}
