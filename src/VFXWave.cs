/*
 * Drives a ring shader controller as either an angular wave or a full 360-degree shock wave. Awake
 * gives the quad its own clone of a material loaded from Resources under Materials, and each frame
 * writes size, inner mask range and angle.
 */
using UnityEngine;

[ExecuteInEditMode]
public class VFXWave : MonoBehaviour
{

		public RingShaderController ringController;
		public VFXWave.Type type;
		public string materialName = "RingClip";
		public float size = 1f;
		public float width = 0.25f;

		public float angle = 20f;

		private void Init()
		{
				ringController.quad.material = Resources.Load(
						"Materials/" + materialName ,
						typeof (Material) ) as Material;

				// The clone becomes the shared material, so later changes through the controller
				// touch only this object's copy.
				Material material = new Material( ringController.quad.sharedMaterial );
				material.name = material.name + "sharedClone";
				ringController.quad.sharedMaterial = material;
		}

		private void Awake()
		{
				Init();

				if (type == Type.ShockWave360) {
						angle = 360f;
				}
		}

		private void Update()
		{
				if (type == Type.AngularWave) {
						ringController.range = size;
						ringController.innerMaskRange = size - width;
						ringController.angle = angle;
				}

				if (type == Type.ShockWave360) {
						ringController.range = size;
						// ShockWave360 treats width as a fraction of size: size 2 and width 0.25
						// give an inner range of 1.5, where AngularWave would give 1.75.
						ringController.innerMaskRange = size - width * size;
						ringController.angle = angle;
				}
		}

		public enum Type
		{
				AngularWave,
				ShockWave360
		}
}
