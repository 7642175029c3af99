using UnityEngine;

[RequireComponent (typeof(Camera))]
public class GateSceneCamera : MonoBehaviour 
{
	[Tooltip("The Gate prefab from the Scene that the player sees (link Gate Plane child)")]
	public Transform SceneGate;
	[Tooltip("Dummy Gate object acting as a point reference into the other dimension view")]
	public Transform DimensionGateRef;
	
	Camera mGateCam;
	
	/// <summary>
	/// The dummy gate is only a transform reference; it is deactivated so it never renders or runs
	/// its own components.
	/// </summary>
	void Awake()
	{
		mGateCam = this.GetComponent<Camera>();
		// Make sure the dummy gate reference is not active
		DimensionGateRef.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Follows Camera.main every frame; with no camera tagged main, the gate camera keeps its last
	/// pose.
	/// </summary>
	void Update () 
	{
		if (Camera.main != null)
		{
			UpdateCam(Camera.main);
		}
	}
	
	void UpdateCam(Camera sceneCamera)
	{
		if (mGateCam != null && sceneCamera != null)
		{
			mGateCam.fieldOfView = sceneCamera.fieldOfView;		
			// Transform first get the position vector3d in relation to the scene gate space (world to local matrix)
			Vector3 localPos = SceneGate.worldToLocalMatrix.MultiplyVector(sceneCamera.transform.position-SceneGate.position);
			// Then transforms that vector into the world space from our dummy gate reference, thus we retain the same proportional position relative to the gate
			localPos = DimensionGateRef.localToWorldMatrix.MultiplyVector(localPos);
			// MultiplyVector ignores translation, so the gate positions are subtracted before and
			// added back here; scale on either gate scales the offset.
			mGateCam.transform.position = DimensionGateRef.position + localPos;
			
			// The view direction is mapped the same way; up comes from the dummy gate, so roll
			// relative to the scene gate is not carried over.
			Vector3 forwardVec = SceneGate.worldToLocalMatrix.MultiplyVector(sceneCamera.transform.forward);
			forwardVec = DimensionGateRef.localToWorldMatrix.MultiplyVector(forwardVec);			
			mGateCam.transform.rotation = Quaternion.LookRotation(forwardVec, DimensionGateRef.up);
		}
	}
}
