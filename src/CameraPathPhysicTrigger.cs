using UnityEngine;

/// <summary>
/// Selects its camera path from physics contact instead of the raycast polling of the base class.
/// </summary>
public class CameraPathPhysicTrigger : CameraPathTrigger
{
	/// <summary>
	/// Overridden empty so the base raycast and shared refresh never run for this trigger.
	/// </summary>
	protected override void Update()
	{
		//don't do anything
	}

	/// <summary>
	/// Empty so the base count of enabled triggers leaves this one out, as it never joins their update pass.
	/// </summary>
	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	void OnTriggerStay(Collider trigger)
	{
		if (cameraPath.IsCurrent)
			alreadyActive = true;

		// Lock keeps scripted camera changes from being overridden by the zone.
		if (!cameraPath.IsCurrent && !Lock)
		{
			cameraPath.SelectCamera();
			if(currentTrigger != null && currentTrigger.OnCameraPathExit != null)
				currentTrigger.OnCameraPathExit();
            if (OnCameraChanged != null)
                OnCameraChanged(cameraPath);
            currentTrigger = this;
			alreadyActive = true;
		}
	}
}
