/*
 * Singleton holding the registered TransformColliders and answering whether any enabled one
 * contains a point. Register also reparents each collider under the manager's transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class TransformColliderManager : UnitySingleton<TransformColliderManager>
{
	public List<TransformCollider> colliders;
	
	public override void Init()
	{
		base.Init();

		colliders = new List<TransformCollider>();
	}

	public void Register(TransformCollider collider)
	{
		colliders.Add(collider);
		collider.transform.parent = transform;
	}

    public bool Contains(Vector3 position)
	{
		for (int i = 0; i < colliders.Count; i++)
		{
			// Disabled colliders are skipped, and the search stops at the first match.
			if(colliders[i].enabled && colliders[i].Contains(position))
				return true;
		}

		return false;
	}
}
