/*
 * Starts a given thunder element on its manager each time this object is enabled.
 */
using UnityEngine;
using Altatia.VFX;

public class TriggerThunderOnEnable : MonoBehaviour
{
	public VFXThunder ThunderManager;
	public VFXThunderElement ThunderElement;

	void OnEnable()
	{
		if (ThunderManager != null && ThunderElement != null)
		{
			ThunderManager.StartElement(ThunderElement, true);
		}
	}
}
