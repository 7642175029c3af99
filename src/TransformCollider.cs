/*
 * Abstract base for volumes that answer Contains without physics; Start registers each instance
 * with TransformColliderManager.
 */
using UnityEngine;

public abstract class TransformCollider : MonoBehaviour
{
	public abstract bool Contains(Vector3 position);

	protected virtual void Start()
	{
		UnitySingleton<TransformColliderManager>.Instance.Register(this);
	}
}
