/*
 * Each snap casts a ray down from one unit above the root transform returned by
 * Helper.GetGameplayObjectOwner and moves only this object's height onto the hit point, keeping x
 * and z. With onlyOnAwake set, the snap runs on Awake and on each enable; otherwise it runs every
 * physics step.
 */
using UnityEngine;

public class GroundSnapper : MonoBehaviour
{
	private Transform root;
	public bool onlyOnAwake = false;
	public float rayLength = 10;
	
	void Awake ()
	{
		root = Helper.GetGameplayObjectOwner (gameObject).transform;

		if (onlyOnAwake)
			SnapPosition ();
	}

	private void OnEnable ()
	{
		if (onlyOnAwake)
			SnapPosition ();
	}

	void FixedUpdate ()
	{
		if (onlyOnAwake)
			return;

		SnapPosition ();
	}

	private void SnapPosition ()
	{
		RaycastHit hit;
		if (Physics.Raycast (root.position + Vector3.up, -Vector3.up, out hit, rayLength))
		{
			transform.position = new Vector3 (transform.position.x, hit.point.y, transform.position.z);
		}
	}
}
