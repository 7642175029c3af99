/*
 * Schedules and fires a rainfall of RainfallProjectile instances over a time window. Trigger moves
 * the spawner next to its owner, or next to the boss when there is no owner, and builds a sorted
 * list of random fire times; Update fires every time that has passed. Each shot picks a random
 * ground point in a disc, avoiding spots still reserved by earlier shots, and reserves its own
 * spot until its area ends. Projectiles report player hits and their end back here, and the
 * spawner deactivates itself once the window is over and none remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class RainfallProjectiles : SpecialShoot
{
	public float startTime;
	public float duration;
	public int projectilesNumber;
	public float rainfallAreaRadius;
	public float projectileAoERadius;
	public float projectileAoEDuration;
	public GameObject projectilePrefab;
	public Vector3 startPositionOffset;
	public const int randomPositionTryMaxCount = 10;


	/// <summary>
	/// Sorted fire times in seconds from Trigger; _currentIndex points at the next one not yet
	/// fired.
	/// </summary>
	private List<float> _fireTimes = new List<float>();
	private int _currentIndex;
	private float _timer;
	private List<RainfallProjectile> _projectiles = new List<RainfallProjectile>();
	private LayerMask _groundMask;

    struct UnavailableArea
    {
        public Vector3 position;
        public float endTime;

        public UnavailableArea(Vector3 position, float endTime)
        {
            this.position = position;
            this.endTime = endTime;
        }
    }

    /// <summary>
    /// Spots reserved by recent shots, each until its area effect ends; pruned before every shot.
    /// </summary>
    private List<UnavailableArea> uaList = new List<UnavailableArea>();

	public override void Awake()
	{
		base.Awake();
		InitLayerMaskToCast();
	}

	private void InitLayerMaskToCast()
	{
		List<string> layers = new List<string>();
		layers.Add(NORRELIAStrings.layerDodgeable);
		layers.Add(NORRELIAStrings.layerBreakableGPE);
		layers.Add(NORRELIAStrings.layerFloor);
		_groundMask.value = LayerMask.GetMask(layers.ToArray());
		// Adding 1 sets bit 0, which is layer 0, in the mask, provided that bit was clear after
		// GetMask.
		++_groundMask.value;
	}

	public override void Init(SpecialShootInfo data, GameplayObjectOwner owner)
	{
		base.Init(data, owner);
		ProjectilesRainfallInfo projectilesRainfallInfo = data as ProjectilesRainfallInfo;

		duration = projectilesRainfallInfo.duration;
		projectilesNumber = projectilesRainfallInfo.projectilesNumber;
		rainfallAreaRadius = projectilesRainfallInfo.rainfallAreaRadius;
		projectileAoERadius = projectilesRainfallInfo.projectileAoERadius;
		projectileAoEDuration = projectilesRainfallInfo.projectileAoEDuration;
		projectilePrefab = projectilesRainfallInfo.projectilePrefab;
		startPositionOffset = projectilesRainfallInfo.startPositionOffset;
	}

	public override void Trigger()
	{
		base.Trigger();

		Vector3 projStartPos = Vector3.zero;
		if (owner != null)
		{
			// The offset is applied along the owner's right, up and forward axes, so it turns with
			// the owner.
			projStartPos = owner.transform.position + (owner.transform.right * startPositionOffset.x)
				+ (owner.transform.up * startPositionOffset.y)
				+ (owner.transform.forward * startPositionOffset.z);
		}
		else
		{
			AIPawn boss = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
			if (boss != null)
			{
				projStartPos = boss.transform.position + (boss.transform.right * startPositionOffset.x)
					+ (boss.transform.up * startPositionOffset.y)
					+ (boss.transform.forward * startPositionOffset.z);
			}
			else
			{
				Debug.LogError("RainfallProjectiles : don't have an owner and can't find the boss to set Rainfall start position. Rainfall desactivated");
				Desactivate();
			}
		}
		
		transform.position = projStartPos;
		
		CalculateFireTimes();
		_timer = 0;
		_currentIndex = 0;
		uaList.Clear();
	}

	private void Update()
	{
		// A loop rather than an if, so a long frame fires every overdue shot at once.
		while (_currentIndex < _fireTimes.Count && _timer >= _fireTimes[_currentIndex])
		{
			Fire();
			_currentIndex++;
		}

		_timer += Time.deltaTime;
	}

	private void CalculateFireTimes()
	{
		_fireTimes.Clear();
		// Worked case with 13 shots. Two are fixed at 0 and duration, leaving 11; that is odd, so
		// one goes in [0.1×duration, duration] and 10 remain. Ranges double from 2 while more than
		// 3 shots per range would remain, giving 4 ranges of 2 shots each. The 10 % 4 = 2
		// leftovers are spread over halves of the window.
		if (projectilesNumber > 2)
		{
			int projToManage = projectilesNumber - 2;
			//Le premier et le dernier tir seront toujours effectués en 0 et en "duration"
			_fireTimes.Add(0);
			_fireTimes.Add(duration);

			//Si on a un nombre impair d'attaques, le nombre - 1 doit être pair. On peut faire un test avec un modulo
			if (projToManage % 2 > 0)
			{
				// On ferme le nombre d'attaques
				projToManage--;
				//On ajoute la première attaque
				_fireTimes.Add(Random.Range(duration * 0.1f, duration));
			}
			//Nombre de ranges de tirs à calculer, doit être une puissance de 2.
			int rangesNumber = 2;
			while ((projToManage / rangesNumber) > 3)
			{
                rangesNumber *= 2;
			}
			//Nombre de tirs par ranges.
			int projectilesPerRange = projToManage / rangesNumber;
			//Nouveau nombre de tirs à calculer.
			projToManage %= rangesNumber;
			//Durée des ranges
			float fireRangeDuration = duration / rangesNumber;

			//Calcul des tirs par range
			for (int i = 0; i < rangesNumber; i++)
			{
				for (int j = 0; j < projectilesPerRange; j++)
				{
					_fireTimes.Add(Random.Range(i * fireRangeDuration, (i + 1) * fireRangeDuration));
				}
			}
			//Calcul des tirs restants. Comme les ranges de tirs sont des puissances de 2, le nombre de tirs restants sera inférieur au nombre de ranges de tirs.
			fireRangeDuration = duration / projToManage;
			// Leftovers are fewer than the range count, so each gets its own slice of duration /
			// leftovers.
			for (int i = 0; i < projToManage; i++)
			{
				_fireTimes.Add(Random.Range(i * fireRangeDuration, (i + 1) * fireRangeDuration));
			}
			//On trie les tirs dans l'ordre temporel
			_fireTimes.Sort();
		}
		else
		{
			// Counts of 0 or below leave no fire times and deactivate the spawner.
			switch (projectilesNumber)
			{
				case 2:
					_fireTimes.Add(0);
					_fireTimes.Add(duration);
					break;
				case 1:
					_fireTimes.Add(0);
					break;
				default:
					Debug.LogWarning("Can't make Rainfall Projectiles with " + projectilesNumber + " projectiles. Cancelling...");
					Desactivate();
					break;
			}
		}
	}
	
	private void Fire()
	{
		Vector3 projPos;
		RainfallProjectile proj = UnitySingleton<PoolManager>.Instance.GetNewGameObject<RainfallProjectile>(projectilePrefab);
        CleanUsedAreaList();
        
        // Keeps drawing positions until a ray from just above the point finds ground within 2
        // units; after randomPositionTryMaxCount draws the last position is used.
        int groundTryCount = 0;
        do
        {
            projPos = GetProjectilePosition();
            groundTryCount++;
        }
        while (!Physics.Raycast(projPos + (Vector3.up * 0.15f), Vector3.down, 2f, _groundMask) && groundTryCount < randomPositionTryMaxCount);

        // The spawner's drawGizmos flag is copied to the projectile's debug drawing switch.
        proj.Init(projPos, projectileAoEDuration, projectileAoERadius, this);
        proj.drawWithGizmos = drawGizmos;
    
        _projectiles.Add(proj);
		// The reservation ends when the projectile's area does: warning, fall and area durations
		// added to the current time.
		uaList.Add(new UnavailableArea(projPos, Time.time + Tweakables.instance.specialShotSettings.rainfall.signDuration + Tweakables.instance.specialShotSettings.rainfall.timeToReachTarget + projectileAoEDuration));
	}
	
	private Vector3 GetProjectilePosition()
	{
		Vector3 vect;
		Vector3 pos = transform.position;
		for (int i = 0; i < randomPositionTryMaxCount; i++)
		{
			// Random point in a disc of rainfallAreaRadius, laid flat on the XZ plane around the
			// spawner.
			vect = Random.insideUnitCircle * rainfallAreaRadius;
			vect = new Vector3(vect.x, 0, vect.y);
			pos = transform.position + vect;

			if (!IsCurrentlyUsed(pos))
			{
				return pos;
			}
		}
		
		//Normally, this coordinates are chosen randomly for the player to dodge the shot
		return pos;
	}
	
	private bool IsCurrentlyUsed(Vector3 position)
	{
		if (uaList.Count > 0)
		{      
            // Points closer than 2.5 area radii to a reserved spot are rejected; radius 2 gives 5
            // units, compared as 25.
            float dd_radius = projectileAoERadius * 2.5f;
            dd_radius = dd_radius * dd_radius;
			for (int i = 0; i < uaList.Count; i++)
			{
				if ((position - uaList[i].position).sqrMagnitude < dd_radius)
				{
					return true;
				}
			}
		}
		
		return false;
	}
	

    private void CleanUsedAreaList()
    {
        for (int i = uaList.Count - 1; i >= 0; i--)
        {
            if (Time.time >= uaList[i].endTime)
            {
                uaList.RemoveAt(i);
            }
        }
    }

    public void OnProjectileEnd(RainfallProjectile proj)
	{
		_projectiles.Remove(proj);
		// The window must be over too, so a projectile that ends early does not close the attack
		// before later shots are fired.
		if (_timer >= duration && _projectiles.Count <= 0)
		{
			Desactivate();
		}
	}

	public void OnAoEPlayerHit()
	{
		// Called each frame a projectile finds the player in its area; the hit resolver gets the
		// player object.
		hitResolver.ProcessGameObject(UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).gameObject);
	}

	public override void Desactivate()
	{
		base.Desactivate();
		// Remaining projectiles fade out on their own rather than vanishing with the spawner.
		for (int i = 0; i < _projectiles.Count; i++)
		{
			_projectiles[i].SoftDesactivate();
		}
		_projectiles.Clear();
		gameObject.SetActive(false);
	}

	public override void PoolableReset()
	{
		base.PoolableReset();
		gameObject.SetActive(true);
	}

	public override void OnGameReset()
	{
		if (this.gameObject.activeSelf)
			Desactivate();
	}
}
