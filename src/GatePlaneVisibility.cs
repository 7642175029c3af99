/*
 * Tells the gate controller to allow camera rendering only while this object's renderer is visible
 * to a camera.
 */
using UnityEngine;

public class GatePlaneVisibility : MonoBehaviour
{
	public GateController gateController;

	void OnBecameVisible ()
	{
		gateController.AllowCameraRender (true);
	}

	void OnBecameInvisible ()
	{
		gateController.AllowCameraRender (false);
	}
}
