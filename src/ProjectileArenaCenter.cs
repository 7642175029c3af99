using UnityEngine;

public class ProjectileArenaCenter : UnitySingleton<ProjectileArenaCenter>
{
	public float radius;
	float _sqrRadius;

	void Start()
	{
		// Cached squared radius so the per-call arena test can compare squared distances without a
		// square root; changing radius at runtime has no effect after Start.
		_sqrRadius = radius * radius;
	}

	/// <summary>
	/// Returns true if the given position is in the projectile arena.
	/// </summary>
	public bool IsInArena(Vector3 position)
	{
		return Helper.GetSqrDistance2DFromPoints(transform.position, position) <= _sqrRadius;
	}
}
