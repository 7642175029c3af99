/*
 * In edit mode and at play, on enable, gives this object's renderer a shared transparent diffuse
 * material tinted with color. The material is not serialized, so it is recreated when missing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MeshCreator : MonoBehaviour
{
	public Mesh mesh;
	[System.NonSerialized]
	public Material meshMaterial;
	public Color color = Color.white;

	void OnEnable ()
	{
		Renderer renderer = GetComponent<Renderer>();
		if( meshMaterial == null )
		{
			meshMaterial = new Material( Shader.Find("Legacy Shaders/Transparent/Diffuse") );
		}
		if( renderer )
		{
			renderer.sharedMaterial = meshMaterial;
		}
		meshMaterial.color = color;
	}
}
