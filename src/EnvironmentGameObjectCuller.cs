/*
 * Activates or deactivates objectToCull each physics step, based on how the first camera in
 * Camera.allCameras sees this object's box. The object is hidden when the camera is farther than
 * cameraDistance, when the box lies outside the camera frustum, or both, depending on which tests
 * are enabled. The BoxCollider only marks out the region. It is disabled at Awake so it takes no
 * part in physics, and its bounds are rebuilt by hand from its size and center.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class EnvironmentGameObjectCuller : MonoBehaviour
{
	public GameObject objectToCull;
	public bool basedOnCameraDistance = true;
	public float cameraDistance = 50.0f;
	public bool basedOnCameraFrustrum = true;
	Camera cam;
	Plane[] planes;
	bool culled;

	void Awake()
	{
		GetComponent<Collider>().enabled = false;
	}

	void FixedUpdate()
	{
		if(!objectToCull)
			return;
		if(Camera.allCameras.Length < 1)
			return;
		cam = Camera.allCameras[0];
		if(!cam)
			return;
		
		planes = GeometryUtility.CalculateFrustumPlanes(cam);
		
		bool cull = false;
		if(basedOnCameraDistance)
		{
			// Distance is measured to this object's pivot, not to the box.
			cull = Vector3.Distance(cam.transform.position, transform.position) > cameraDistance ? true : false;
		}

		if(basedOnCameraFrustrum)
		{
			if(!GeometryUtility.TestPlanesAABB(planes, BoxWorldBounds()))
				cull = true;
		}

		SetCulled(cull);
	}

	// World-space bounds of the box, computed from its shape so it works while the collider is disabled.
	Bounds BoxWorldBounds()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		Vector3 e = box.size * 0.5f;
		Bounds b = new Bounds(transform.TransformPoint(box.center), Vector3.zero);
		// Each bit of i picks the min or max side on one axis, so the eight values visit every
		// corner; for example, i = 5 gives (+x, -y, +z).
		for(int i = 0; i < 8; i++)
			b.Encapsulate(transform.TransformPoint(box.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
		return b;
	}

	public void SetCulled(bool value)
	{
		// Skips SetActive when the state has not changed, so the object is toggled only on
		// transitions.
		if(value == culled)
		   return;
		culled = value;

		objectToCull.SetActive(!culled);
	}

	void OnDrawGizmosSelected()
	{
		Gizmos.color = new Color(1f, 1f, 1f, 0.1f);
		Gizmos.DrawCube(GetComponent<Collider>().bounds.center, GetComponent<Collider>().bounds.size);
		Gizmos.DrawWireCube(GetComponent<Collider>().bounds.center, GetComponent<Collider>().bounds.size);
		
		if(!basedOnCameraDistance)
			return;
		
		Gizmos.color = new Color(1f, 1f, 1f, 0.1f);
		Gizmos.DrawSphere(transform.position, cameraDistance);
		Gizmos.DrawWireSphere(transform.position, cameraDistance);	
	}
}
