/*
 * Turns the owning projectile into an invisible, non-colliding anchor that carries a ring of child
 * projectiles. On trigger it builds a root transform at the owner. Cluster, stealth, trailed and
 * high-velocity properties move from the owner onto each child. It then spawns nbrProj children
 * evenly spaced around the root. Each PropertyUpdate moves and spins the root and grows the radius
 * for widenDuration. It also repositions each child and releases children that were pooled,
 * parried or turned into heal pickups. The first bounced child breaks the whole ring. The owner is
 * destroyed when no children remain, and Desactivate restores the owner's saved collision flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class CircularProjectileProperty : ProjectileProperty
{
	public bool clockwise;
	public float rotationSpeed;
	public float radius;

	public float widenSpeed;
	public float widenDuration;

	private GameObject _projectilePrefab;
	private GameObject _healProjectilePrefab;

	private float _sign;
	private Transform _root;

	private bool _ownerCollidesWithEnv, _ownerCollidesWithProj, _ownerCollidesWithPawns;
	private float _widenTimer;

	/// <summary>
	/// The children are spaced 360 / nbrProj degrees apart. For example, 4 gives slots at 0, 90,
	/// 180 and 270.
	/// </summary>
	public int nbrProj = 1;

	private List<Projectile> _projs = new List<Projectile>();
	private List<Vector3> _widenDirections = new List<Vector3>();

	/// <summary>
	/// This array is indexed by child slot. When the owner is replaced by the heal option, it is
	/// read for every index below nbrProj.
	/// </summary>
	public bool[] activeHealProjectiles;

    /// <summary>
    /// These static scratch lists are shared by all instances. OnProjectileTrigger clears them and
    /// refills them on each use.
    /// </summary>
    private static List<ShootableProperty> newOwnerProperties = new List<ShootableProperty>();
    private static List<ShootablePropertyInfo> circularPropertiesInfo = new List<ShootablePropertyInfo>();

    public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
	{
		base.Init(info, shootable, speType);
		CircularPropertyInfo cpInfo = info as CircularPropertyInfo;

		clockwise = cpInfo.clockwise;
		nbrProj = cpInfo.nbrProj;
		rotationSpeed = cpInfo.rotationSpeed;
		radius = cpInfo.radius;
		widenDuration = cpInfo.widenDuration;
		widenSpeed = cpInfo.widenSpeed;
		activeHealProjectiles = cpInfo.activeHealProjectiles;

		_projectilePrefab = cpInfo.projectilePrefab;
		_healProjectilePrefab = cpInfo.healProjectilePrefab;

		_sign = clockwise ? 1 : -1;

		projectileOwner.playEOLFX = false;
		// The owner's flags are saved before being switched off so that Desactivate can restore
		// them.
		_ownerCollidesWithEnv = projectileOwner.collideWithEnvironment;
		_ownerCollidesWithProj = projectileOwner.collideWithProjectiles;
		_ownerCollidesWithPawns = projectileOwner.collideWithPawns;
		projectileOwner.collideWithEnvironment = false;
		projectileOwner.collideWithPawns = false;
		projectileOwner.collideWithProjectiles = false;

		if (projectileOwner.vfxProjectile)
		{
			projectileOwner.vfxProjectile.EnableRender(false);
		}
		else
		{
			Helper.SetRenderersActive(projectileOwner.gameObject, false);
		}

		projectileOwner.enableValidityCheck = false;
		projectileOwner.applyLifeTimeRules = false;
	}

	public override void OnProjectileTrigger()
	{
		newOwnerProperties.Clear();
        circularPropertiesInfo.Clear();

        CreateRootGameObject();

		// clear property that are sent from the root. This property will not be put on the anchor of the circle.
        for (int i = 0; i < projectileOwner.properties.Count; ++i)
        {
            ShootableProperty sp = projectileOwner.properties[i];
            if (sp.speType == SPEType.ClusterProjectileProperty
                || sp.speType == SPEType.StealthProjectileProperty
				|| sp.speType == SPEType.TrailedProjectileProperty
				|| sp.speType == SPEType.HighVelocityProjectileProperty)
            {
                circularPropertiesInfo.Add(sp.spi);
                sp.Desactivate();
            }
            else
            {
                newOwnerProperties.Add(sp);
            }
        }
        // The owner keeps only the properties that were not moved to the children. The moved ones
        // were already deactivated in the loop above.
        projectileOwner.properties.Clear();
        projectileOwner.properties.AddRange(newOwnerProperties);

        // create projectiles
        _projs.Clear();
		_widenDirections.Clear();
		float angleSplit = 360.0f / nbrProj;
		GameObject go;
		for (int i = 0; i < nbrProj; i++)
		{
			go = projectileOwner.replacedByHealOption && activeHealProjectiles[i] ? _healProjectilePrefab : _projectilePrefab;
			_projs.Add(CreateProjectile(go, i * angleSplit, circularPropertiesInfo));
			// Each child's unit local offset is stored so that a later radius change keeps the
			// child in its angular slot.
			_widenDirections.Add(_projs[i].transform.localPosition.normalized);
			_projs[i].Trigger();
		}

		_widenTimer = 0f;

		// call normal
		base.OnProjectileTrigger();
	}

	private void CreateRootGameObject()
	{
		_root = new GameObject("CircularPropertyRoot").transform;
		_root.localScale = Vector3.one;
		_root.rotation = Quaternion.identity;
		_root.position = projectileOwner.transform.position;
	}

	private Projectile CreateProjectile(GameObject prefab, float angle, List<ShootablePropertyInfo> propertiesInfos)
	{
		Projectile proj = PoolManager.Instance.GetNewGameObject<Projectile>(prefab);
		proj.transform.parent = _root;
		// Slot 0 sits opposite the original forward direction, at the current radius. The other
		// slots are that offset rotated about the up axis.
		proj.transform.localPosition = Quaternion.AngleAxis(angle, Vector3.up) * (-projectileOwner.originalForward * radius);
		// The children start with zero speed and infinite lifetime, because this property sets
		// their position and speed every frame.
		proj.Init(projectileOwner.owner, proj.transform.position, proj.transform.eulerAngles, 0f, float.PositiveInfinity, projectileOwner.flattened);
		proj.projectileParent = projectileOwner;

        if (propertiesInfos != null && propertiesInfos.Count > 0)
        {
            proj.properties.Clear();

            if (proj.properties.Capacity < propertiesInfos.Count)
                proj.properties.Capacity = propertiesInfos.Count;

            for (int i = 0; i < propertiesInfos.Count; i++)
            {
                ShootablePropertyInfo info = (ShootablePropertyInfo)propertiesInfos[i];
                ShootableProperty prop = PoolManager.Instance.GetNewBehaviour(SPETypes.GetType(info.type)) as ShootableProperty;
                prop.Init(info, proj, info.type);
                (prop as ProjectileProperty).OnProjectileTrigger();
                proj.properties.Add(prop);
            }
        }

        return proj;
	}

	public override void PropertyUpdate()
	{
		base.PropertyUpdate();

		_root.position = projectileOwner.transform.position;
		// The root rotates rotationSpeed degrees per second, with the sign taken from clockwise.
		_root.Rotate(Vector3.up, rotationSpeed * _sign * Time.deltaTime, Space.Self);

		if (_widenTimer < widenDuration)
		{
			// For example, widenSpeed 2 over widenDuration 1.5 s grows the radius by about 3
			// units.
			radius += widenSpeed * Time.deltaTime;
			_widenTimer += Time.deltaTime;
		}

		// The loop runs backward so that RemoveAt keeps _projs and _widenDirections aligned by
		// index.
		for (int i = _projs.Count - 1; i >= 0; i--)
		{
			Projectile proj = _projs[i];
			if (proj.readyToUse || proj.hasBeenParried)
			{
				proj.transform.parent = PoolManager.Instance.container;
				_projs.RemoveAt(i);
				_widenDirections.RemoveAt(i);
				if (_projs.Count <= 0) projectileOwner.Destroy();
			}
			else if (proj.isCurrentlyHealPickup)
			{
				proj.transform.parent = PoolManager.Instance.container;
				proj.projectileParent = null;

				// A heal pickup is launched along the tangent if the ring spins, or along the
				// owner's forward if the owner moves. Otherwise it is left still.
				if (rotationSpeed > 0f)
				{
					proj.SetVelocity(GetCircularDirection(proj), Tweakables.instance.projectileSettings.healPickUpSpeed);
				}
				else if (projectileOwner.currentSpeed > 0)
				{
					proj.SetVelocity(projectileOwner.transform.forward, Tweakables.instance.projectileSettings.healPickUpSpeed);
				}
				else
				{
					proj.SetVelocity(projectileOwner.transform.forward, 0);
				}

				_projs.RemoveAt(i);
				_widenDirections.RemoveAt(i);
				if (_projs.Count <= 0) projectileOwner.Destroy();
			}
			else if (proj.hasAlreadyBounce)
			{
				// A single bounced child releases every child. The loop stops because
				// BreakCircular empties _projs.
				BreakCircular();
				break;
			}
			else
			{
				proj.transform.forward = GetCircularDirection(proj);
				proj.transform.localPosition = _widenDirections[i] * radius;
				// The speed is angular speed times radius. For example, 90°/s at radius 2 gives π
				// ≈ 3.14.
				proj.UpdateSpeed(rotationSpeed * Mathf.Deg2Rad * radius);
			}
		}
	}

	private Vector3 GetCircularDirection(Projectile proj)
	{
		Vector3 dir = (proj.transform.position - _root.transform.position).normalized;
		if (clockwise)
		{
			// This rotates the radial direction by 90° in the horizontal plane. For example,
			// radial (1,0,0) becomes (0,0,-1) when clockwise and (0,0,1) otherwise.
			dir = new Vector3(dir.z, dir.y, -dir.x);
		}
		else
		{
			dir = new Vector3(-dir.z, dir.y, dir.x);
		}
		return dir;
	}

	private void BreakCircular()
	{
		for (int i = _projs.Count - 1; i >= 0; i--)
		{
			Projectile proj = _projs[i];
			proj.transform.parent = PoolManager.Instance.container;

			if (!proj.hasAlreadyBounce)
			{
				Vector3 vel = proj.GetLastVelocity();

				if (proj.projectileParent)
				{
					// The parent's last velocity is added so that the released child keeps the
					// ring's own motion.
					vel += proj.projectileParent.GetLastVelocity();
				}
				else if (!proj.readyToUse)
				{
					Debug.LogError("re #3944 projectile.projectileParent is null for " + proj);
				}

				float speed = vel.magnitude;
				proj.SetVelocity(vel.normalized, speed);
			}

			proj.projectileParent = null;
			// Every released child gets the owner's remaining lifetime, whether it bounced or not.
			proj.SetNewLifeTime(projectileOwner.remainingLifeTime, true);
			_projs.RemoveAt(i);
		}

		projectileOwner.Destroy();
	}

	public override void OnShootableEndOfLife()
	{
		base.OnShootableEndOfLife();

		for (int i = 0; i < _projs.Count; i++)
		{
			// Before the children are deactivated, the owner's end of life is passed on to each
			// child's properties.
			foreach (ProjectileProperty prop in _projs[i].properties)
			{
				prop.OnShootableEndOfLife();
			}
		}
		ClearProjectiles();
	}

	private void ClearProjectiles()
	{
		for (int i = 0; i < _projs.Count; i++)
		{
			_projs[i].transform.parent = PoolManager.Instance.container;
			_projs[i].Desactivate();
		}
		// The root is created with new GameObject rather than taken from the pool, so it is
		// destroyed here.
		GameObject.Destroy(_root.gameObject);
	}

	public override void Desactivate()
	{
		if (projectileOwner != null)
		{
			projectileOwner.collideWithEnvironment = _ownerCollidesWithEnv;
			projectileOwner.collideWithProjectiles = _ownerCollidesWithProj;
			projectileOwner.collideWithPawns = _ownerCollidesWithPawns;
		}

		base.Desactivate();
	}
}
