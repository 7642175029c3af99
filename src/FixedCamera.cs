/*
 * Camera path that, when selected, turns its own GameObject on, clears the duels camera flag and
 * reapplies any enabled FloatingTransform offset; when deselected it turns the object off again.
 */
using UnityEngine;

public class FixedCamera : NORRELIACameraPath
{
	private void OnEnable()
    {
		gameObject.tag = "MainCamera";
	}

	protected override void EnableCamera()
	{
		base.EnableCamera(); //sets the flag

        // Setting Duel Flag...
        UnitySingleton<CameraManager>.Instance.SetDuelsCamera(false);

        gameObject.SetActive(true); //turns the camera gameobject on
		FloatingTransform floatStupid = GetComponent<FloatingTransform>();
		if (floatStupid != null && floatStupid.enabled)
            floatStupid.ApplyOffset();
	}

	protected override void DisableCamera()
	{
		base.DisableCamera();
		gameObject.SetActive(false);
	}
}
