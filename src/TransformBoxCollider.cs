/*
 * Oriented box volume tested with math instead of physics. Its size must be set through the
 * property so the cached half and squared sizes stay in step. Contains maps a world point into
 * local space and checks each axis against half the size. Gizmos draw the box's twelve edges,
 * green when enabled and grey when not. Registration with TransformColliderManager comes from the
 * base class Start.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class TransformBoxCollider : TransformCollider
{
	[SerializeField]
	protected Vector3 _size, _halfSize;
	[SerializeField]
	protected Vector3 _sqrSize, _sqrHalfSize;

    public Vector3 size { 
		get { return _size; }
		set 
		{
			_size = value;
			_sqrSize = new Vector3(_size.x * _size.x, _size.y * _size.y, _size.z * _size.z);
			_halfSize = new Vector3(_size.x * 0.5f, _size.y * 0.5f, _size.z * 0.5f);
			_sqrHalfSize = new Vector3(_halfSize.x * _halfSize.x, _halfSize.y * _halfSize.y, _halfSize.z * _halfSize.z);
		}
	}
	
    public Vector3 halfSize
    {
        get { return _halfSize; }
    }

	public override bool Contains(Vector3 position)
	{
		// InverseTransformPoint also undoes the transform's scale, so the box grows with it. With
		// a scale of 2 and halfSize.x of 1, the box reaches 2 world units along right.
		Vector3 localPosition = transform.InverseTransformPoint(position);

		// The bounds are inclusive, so a point exactly on a face counts as inside.
		return -_halfSize.x <= localPosition.x && localPosition.x <= _halfSize.x
							  && -_halfSize.y <= localPosition.y && localPosition.y <= _halfSize.y
							  && -_halfSize.z <= localPosition.z && localPosition.z <= _halfSize.z;
	}

	protected virtual void OnDrawGizmos()
	{
        // Inactive objects draw nothing.
        if (!gameObject.activeInHierarchy)
            return;

        // Corners p1 to p4 lie on the +right side and p5 to p8 on the -right side; within each
        // group the signs of up and forward run (+,+), (+,-), (-,+), (-,-).
        Vector3 p1 = transform.position + transform.right * _halfSize.x + transform.up * _halfSize.y + transform.forward * _halfSize.z;
		Vector3 p2 = transform.position + transform.right * _halfSize.x + transform.up * _halfSize.y - transform.forward * _halfSize.z;
		Vector3 p3 = transform.position + transform.right * _halfSize.x - transform.up * _halfSize.y + transform.forward * _halfSize.z;
		Vector3 p4 = transform.position + transform.right * _halfSize.x - transform.up * _halfSize.y - transform.forward * _halfSize.z;

		Vector3 p5 = transform.position - transform.right * _halfSize.x + transform.up * _halfSize.y + transform.forward * _halfSize.z;
		Vector3 p6 = transform.position - transform.right * _halfSize.x + transform.up * _halfSize.y - transform.forward * _halfSize.z;
		Vector3 p7 = transform.position - transform.right * _halfSize.x - transform.up * _halfSize.y + transform.forward * _halfSize.z;
		Vector3 p8 = transform.position - transform.right * _halfSize.x - transform.up * _halfSize.y - transform.forward * _halfSize.z;

		Gizmos.color = enabled ? Color.green : Color.gray;
		Gizmos.DrawLine(p1, p2);
		Gizmos.DrawLine(p1, p5);
		Gizmos.DrawLine(p1, p3);

		Gizmos.DrawLine(p5, p6);
		Gizmos.DrawLine(p5, p7);
		Gizmos.DrawLine(p7, p8);
		Gizmos.DrawLine(p7, p3);

		Gizmos.DrawLine(p8, p6);
		Gizmos.DrawLine(p8, p4);
		Gizmos.DrawLine(p4, p2);

		Gizmos.DrawLine(p6, p2);
		Gizmos.DrawLine(p4, p3);
	}
}
