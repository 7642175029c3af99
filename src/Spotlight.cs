/*
 * Registers with SpotlightsManager at Start and reports whether its Light currently reaches a
 * given object. The light must be enabled, and for a spot light the object must be inside the
 * cone; point lights accept any direction. The object must be closer than range, and a raycast
 * must first hit the object or one of its children. Other light types always return false.
 */
using UnityEngine;

public class Spotlight : MonoBehaviour
{
    Light linkedLight;

    void Start()
    {
        linkedLight = GetComponent<Light>();
        UnitySingleton<SpotlightsManager>.Instance.RegisterSpotlight(this);
    }

    void Update()
    {
    }

	public bool IsLightning (GameObject go)
	{
		if(linkedLight.enabled)
		{
			RaycastHit hit;

			// The inverted mask below makes the ray pass through colliders on these three layers.
			string[] layers = new string[]{NORRELIAStrings.layerPlayerCharController, NORRELIAStrings.layerPlayer, NORRELIAStrings.layerSword};

			// Half the spot angle is compared with an angle measured from the centre axis, so the
			// cone tested matches the light's.
			if(linkedLight.type == LightType.Point || (linkedLight.type == LightType.Spot && Vector3.Angle(linkedLight.transform.forward, go.transform.position - transform.position) <= linkedLight.spotAngle * 0.5f))
			{
				// Squared distance is compared with squared range, so no square root is taken.
				if((go.transform.position - transform.position).sqrMagnitude < Helper.Square(linkedLight.range)
				   && Physics.Raycast(transform.position, go.transform.position - transform.position, out hit, linkedLight.range, ~LayerMask.GetMask(layers))
				   && hit.transform.IsChildOf(go.transform))
				{
					return true;
				}
			}
		}

		return false;
	}
}
