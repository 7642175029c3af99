/*
 * Runs in edit mode too. Each frame it scales the object uniformly by range, and if a quad
 * renderer is set, it packs the slice direction, angle and attenuation values into two vectors on
 * that renderer's shared material.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RingShaderController : MonoBehaviour {
	
	public Renderer quad = null;
	public float innerMaskRange = 0;
	public float range = 1;
	public float innerMaskMul = 10;
	[Range(0,360f)]
	public float angle = 90;
	[Range(0,1f)]
	public float angleSoftness = 0.05f;
	[Range(0,100f)]
	public float linearAtten = 10;
	[Range(0,100f)]
	public float uniformAtten = 1;
	
	// Update is called once per frame
	void Update ()
	{
		transform.localScale = Vector3.one * range;
		
		if(!quad)
			return;
		
		Vector2 LEFT_DIR = new Vector2(Mathf.Sin((quad.transform.localEulerAngles.y + 90)* Mathf.PI / 180), -Mathf.Cos((quad.transform.localEulerAngles.y + 90) * Mathf.PI / 180));
		// For angle 90 this is |π − π/4| ≈ 2.356; angle 0 gives π, and 360 gives 0.
		float angleSlice = Mathf.Abs(Mathf.PI - angle * Mathf.PI / 360);
		
		Vector4 sliceData = new Vector4(-LEFT_DIR.x, -LEFT_DIR.y, angleSlice, Mathf.Max(0, angleSoftness));
		Vector4 angleAtten = new Vector4(linearAtten, uniformAtten, Mathf.Max(0, innerMaskRange), innerMaskMul);
		// Writing to sharedMaterial changes every renderer that uses this material.
		quad.sharedMaterial.SetVector("_Params1",sliceData);
		quad.sharedMaterial.SetVector("_Params2",angleAtten);
	}
}
