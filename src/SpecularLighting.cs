/*
 * Every frame, in the editor and in play, copies the light's forward direction into the water's
 * shared material as _WorldLightDir; since the material is shared, every renderer using it gets
 * the change.
 */
using UnityEngine;
[ExecuteInEditMode]
[RequireComponent(typeof(WaterBase))]
public class SpecularLighting : MonoBehaviour
{
	public Transform specularLight;
	private WaterBase waterBase;
	public SpecularLighting()
	{
	}
	public void Start()
	{
		waterBase = (WaterBase)gameObject.GetComponent(typeof(WaterBase));
	}
	public void Update()
	{
		// Fetches the component again when it is missing, e.g. in the editor before Start has run.
		if (!waterBase)
		{
			waterBase = (WaterBase)gameObject.GetComponent(typeof(WaterBase));
		}
		if (specularLight)
		{
			if (waterBase.sharedMaterial)
			{
				waterBase.sharedMaterial.SetVector("_WorldLightDir", specularLight.transform.forward);
			}
		}
	}
}
