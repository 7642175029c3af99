/*
 * Sphere volume at the transform position that counts points on the surface as inside and draws a
 * wire gizmo, green when enabled.
 */
using UnityEngine;

public class TransformSphereCollider : TransformCollider
{
	public float radius;

    public override bool Contains(Vector3 position)
    {
        // Squared distance is compared with squared radius, so no square root is taken.
        return (position - transform.position).sqrMagnitude <= radius * radius;
	}
	
	private void OnDrawGizmos()
	{
		Gizmos.color = enabled ? Color.green : Color.gray;
		Gizmos.DrawWireSphere(transform.position, radius);
	}
}
