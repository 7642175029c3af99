/*
 * Spawns a burst of projectiles when the owning projectile reaches end of life, one for each
 * configured ProjectileInfo, at the shootable's position. Each child's yaw is chosen by
 * precedence. If faceMCAtStart is set, the child faces the player. If the parent has a circular
 * property, it points away from the parent. Otherwise relativeRotation picks the shootable's yaw,
 * and the fallback is originalForward.y. Each info then adds its own y rotation. When there is
 * more than one child, the children can share a group list.
 */
using UnityEngine;

public class ClusterProjectileProperty : ProjectileProperty
{
	public bool faceMCAtStart;
	public AkEventReference akEventReference;

	private ProjectileInfo[] _projectiles;

	public bool relativeRotation = true;

	public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
	{
		base.Init(info, shootable, speType);
		// Entries in info.shootables that are not ProjectileInfo become null after the conversion.
		_projectiles = System.Array.ConvertAll(info.shootables, item => item as ProjectileInfo);
		projectileOwner.PlayfadeAtEOL = false;

        ClusterPropertyInfo cpi = info as ClusterPropertyInfo;
        relativeRotation = cpi.relativeRotation;
        akEventReference = cpi.akEventReference;
        faceMCAtStart = cpi.faceMCAtStart;
	}

	public override void OnShootableEndOfLife()
	{
		FireProjectiles();
	}

    private System.Collections.Generic.List<Projectile> clusteringProjs;
	private void FireProjectiles()
	{
		if (akEventReference != null && akEventReference.ID != 0)
		{
			// A configured sound is posted once for the whole burst. In that case each child's own
			// shoot event is turned off further down.
			SoundManager.Instance.PostSpawnEvent(akEventReference.ID, shootableOwner.transform.position);
		}

		Projectile proj;
		float angle = 0;
		float playerAngle = 0;
		bool cluster = false;
		clusteringProjs = null;
		if (_projectiles.Length > 1)
		{
			// A group list is only requested when more than one projectile is spawned.
			clusteringProjs = GroupProjectilesListsManager.GetAvailableGroupProjectilesList(_projectiles.Length);
		}
		var randomColor = Helper.GetRandomDebugProjectileColor();
		if (projectileOwner.projectileParent != null)
		{
			for (int i = 0; i < projectileOwner.projectileParent.properties.Count; i++)
			{
				if (projectileOwner.projectileParent.properties[i].speType == SPEType.CircularProjectileProperty)
				{
					cluster = true;
					break;
				}
			}
		}

		if (faceMCAtStart)
		{
			playerAngle = Quaternion.LookRotation(Helper.GetFlatVectorBetweenPoints(projectileOwner.transform.position, PawnManager.Instance.GetPlayerPawn(GameState.Arena).transform.position)).eulerAngles.y;
		}

		foreach (ProjectileInfo projectileInfo in _projectiles)
		{
			proj = PoolManager.Instance.GetNewGameObject<Projectile>(projectileInfo.prefab);
			angle = 0;

			if (faceMCAtStart)
			{
				angle = playerAngle;
			}
			else if (cluster)
			{
				// The yaw is the flat direction from the parent (the ring centre) to this
				// projectile, so children fly outward from the ring.
				angle = Quaternion.LookRotation(Helper.GetFlatVectorBetweenPoints(projectileOwner.projectileParent.transform.position, projectileOwner.transform.position)).eulerAngles.y;
			}
			else if (relativeRotation)
			{
				angle = shootableOwner.transform.rotation.eulerAngles.y;
			}
			else
			{
				angle = projectileOwner.originalForward.y;
			}

			// For example, a base yaw of 90 with eulerRotation.y 30 gives the child a yaw of 120.
			angle += projectileInfo.eulerRotation.y;

			proj.useOverlapTimeMethod = projectileInfo.useOverlapTimeMethod;
			proj.overlapTimeFirstBatch = projectileInfo.overlapTimeFirstBatch;
			proj.overlapTimeAngle = projectileInfo.overlapTimeAngle;
			proj.Init(projectileOwner.owner, shootableOwner.transform.position, new Vector3(0, angle, 0), projectileInfo.speed, projectileInfo.lifeTime, projectileInfo.flattened, clusteringProjs, randomColor);
			proj.OwnerPattern = projectileOwner.OwnerPattern;

			if (projectileInfo.properties != null)
			{
				// The pooled projectile's previous properties are replaced by fresh pooled ones
				// built from this info.
				proj.properties.Clear();
				
				if (proj.properties.Capacity < projectileInfo.properties.Length)
					proj.properties.Capacity = projectileInfo.properties.Length;
				
				for (int i = 0; i < projectileInfo.properties.Length; i++)
				{
					ProjectileProperty prop = PoolManager.Instance.GetNewBehaviour(SPETypes.GetType(projectileInfo.properties[i].type)) as ProjectileProperty;
					prop.Init(projectileInfo.properties[i], proj, projectileInfo.properties[i].type);
					proj.properties.Add(prop);
				}
			}

			if (akEventReference != null && akEventReference.ID != 0) // if event is missing, trigger sound with projectile
			{
				proj.triggerProjectileShootEvent = false;
			}
			proj.Trigger();
            // Children that use the overlap-time method are kept out of the shared group list.
            if(clusteringProjs != null && !proj.useOverlapTimeMethod)
            {
                clusteringProjs.Add(proj);
            }

        }
	}
}
