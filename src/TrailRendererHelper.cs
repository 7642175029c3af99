/*
 * Clears the sibling TrailRenderer each time this component is enabled, in edit mode too, and can
 * draw a unit gizmo sphere.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TrailRendererHelper : MonoBehaviour
{
	protected TrailRenderer trail;
	
	public bool drawGizmos = true;
	
	
	void OnEnable()
	{
		trail = gameObject.GetComponent<TrailRenderer>();
		if (trail == null)
			return;
		
		trail.Clear();
	}
	
	void OnDrawGizmos()
	{
		if (drawGizmos)
			Gizmos.DrawSphere(transform.position, 1f);
	}
}
