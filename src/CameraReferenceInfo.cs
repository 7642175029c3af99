/*
 * Keeps the last camera position and a hidden GameObject whose rotation serves as a control
 * reference; Reset clears both flags and the stored pose.
 */
using UnityEngine;

public class CameraReferenceInfo
{
	public bool usingPreviousCameraForward;
	public bool dataValid;
	public Vector3 lastUsedCameraPosition;
	public GameObject lastUsedControlReferenceGO;
	
	public CameraReferenceInfo()
	{
		lastUsedControlReferenceGO = new GameObject("lastUsedControlReferenceGO");
		lastUsedControlReferenceGO.hideFlags = HideFlags.HideInHierarchy;
	}
	
	public void Reset()
	{
		usingPreviousCameraForward = false;
		dataValid = false;
		lastUsedCameraPosition = Vector3.zero;
		// Only the rotation is reset; the GameObject made in the constructor is kept and reused.
		lastUsedControlReferenceGO.transform.rotation = Quaternion.identity;
	}
}
