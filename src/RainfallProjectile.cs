/*
 * One falling projectile of a rainfall attack, driven by its own timer through three phases. In
 * the warning phase a shadow marks the target. In the fall it moves at fixed speed, snaps onto the
 * target and starts the impact and fire-ring effects. In the area phase it tests the player
 * against a radius each frame. The owning RainfallProjectiles receives player hits and the end
 * notification, and soft deactivation lets the fire ring fade before the object returns to the
 * pool.
 */
using UnityEngine;
using System.Collections;

public class RainfallProjectile : GameplayObjectOwner, IPoolable
{
	public ParticleSystem[] trails;
	public VFXTimeline impact;
	public VFXTimeline shadow;
	public VFXTimeline fireRing;
	public Altatia.VFX.VFXScaler shadowScaler;
	public Altatia.VFX.VFXScaler fireRingScaler;

	public static readonly float desactivationWaitTime = 1f;

	private Vector3 _target;
	private float _aoeLifeTime;
	private float _aoeRadius;
	private float _aoeSqrRadius;
	private float _timer;
	private bool _hasExploded;
	private bool _isActive;
	private RainfallProjectiles _rainfallOwner;
	private PlayerPawn _player;
	private SpecialShotSettings.Rainfall _settings;
	public bool drawWithGizmos = true;


	public override void Awake()
	{
		base.Awake();
		_settings = Tweakables.instance.specialShotSettings.rainfall;
	}

	public void Init(Vector3 target, float aoeLifeTime, float aoeRadius, RainfallProjectiles rainfall)
	{
		// Starts speed × timeToReachTarget above the target so the fall lands on it exactly on
		// time; speed 20 and 0.5 s give 10 units up.
		transform.position = target + Vector3.up * _settings.speed * _settings.timeToReachTarget;
		_target = target;
		_aoeLifeTime = aoeLifeTime;
		_rainfallOwner = rainfall;
		_aoeRadius = aoeRadius;

		if (UnitySingleton<PawnManager>.Instance != null)
		{
			_player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
		}
		
		_aoeSqrRadius = _aoeRadius * _aoeRadius;

		_timer = 0;
		_hasExploded = false;
		_isActive = true;
		PlayEvent(EventHash.Projectile.SimpleShot);
		if (shadow != null)
		{
			shadow.HardStop();
			if (shadowScaler != null)
			{
				shadowScaler.Scale = _aoeRadius;
			}
			shadow.transform.position = _target;
			shadow.Play(false);
		}
		if (fireRing != null)
		{
			fireRing.Stop();
		}
	}
		
	void Update()
	{
        if (drawWithGizmos)
        {
            DrawWithGizmos();
        }

		// The fall begins once signDuration has passed; before then only the timer advances.
		if (!_hasExploded && _timer >= _settings.signDuration)
		{
			if (trails.Length > 0)
			{
				if (!trails[0].emission.enabled)
				{
					ToggleTrail(true);
				}
			}

			transform.Translate(Vector3.down * _settings.speed * Time.deltaTime, Space.World);
			if (shadow != null)
			{
				shadow.transform.position = _target;
			}

			if (_timer >= _settings.timeToReachTarget + _settings.signDuration)
			{
				transform.position = _target;

				_hasExploded = true;
				// Rebasing the timer keeps this frame's overshoot, so from here it counts area
				// time against _aoeLifeTime.
				_timer -= _settings.timeToReachTarget + _settings.signDuration;

				if (shadow != null)
				{
					shadow.HardStop();
				}
                
                if (impact != null)
				{
					impact.Play(false);
				}
                
                if (fireRing != null)
				{
                    if (fireRingScaler != null)
                    {
                        fireRingScaler.Scale = _aoeRadius;
                    }
					fireRing.duration = _aoeLifeTime;
					fireRing.Play(false);
				}
			}
		}
		else if (_hasExploded && _isActive)
		{
			if (_timer >= _aoeLifeTime)
			{
				SoftDesactivate();
				_rainfallOwner.OnProjectileEnd(this);
			}
			else if (UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.Normal)
			{
				CheckForPlayerHit();
			}
		}

		_timer += Time.deltaTime;
	}

	void CheckForPlayerHit()
	{
		if (!_player.pawnStateController.currentState.IsFalling() && !_player.pawnStateController.currentState.IsDodging())
		{
			Vector3 vectorProj = transform.position - _player.transform.position;
			// Compares the full 3D distance from the landed projectile to the player, squared,
			// against the radius. The owner is notified on every frame the player stays inside.
			if (vectorProj.sqrMagnitude <= _aoeSqrRadius)
			{
				_rainfallOwner.OnAoEPlayerHit();
			}
		}
	}

	public bool readyToUse
	{
		get
		{
			// Inactive pooled instances count as available.
			return !this.gameObject.activeSelf;
		}
	}

	IEnumerator PlayEndOfLife()
	{
		if (fireRing != null)
		{
			fireRing.Stop();
			// Gives the fire ring a second to fade before the object is disabled.
			yield return Yielders.WaitForSeconds(desactivationWaitTime);
		}
		Desactivate();
	}

	public void SoftDesactivate()
	{
		_isActive = false;
		StartCoroutine(PlayEndOfLife());
	}

	public void HardDesactivate()
	{
		_isActive = false;
		if (fireRing != null)
		{
			fireRing.HardStop();
		}
		Desactivate();
	}

	public void Desactivate()
	{
        ToggleTrail(false);
        StopEvent(EventHash.Projectile.SimpleShot);
        gameObject.SetActive(false);
	}

	public void PoolableReset()
	{
		gameObject.SetActive(true);
	}

	public void OnGameReset()
	{
		if (this.gameObject.activeSelf)
			HardDesactivate();
	}

	private void DrawWithGizmos()
	{
		if (!_hasExploded)
		{
			VFXGizmos.DrawSphere(transform.position, 0.15f, Color.red);
			// Circle alpha rises from 0 toward 0.8 as the timer nears the moment of impact.
			VFXGizmos.DrawCircle(_target + (Vector3.up * 0.15f), _aoeRadius, Vector3.up, new Color(0.7f, 0.7f, 0, _timer/(_settings.timeToReachTarget+_settings.signDuration) * 0.8f));
		}
		else
		{
			VFXGizmos.DrawCircle(_target + (Vector3.up * 0.15f), _aoeRadius, Vector3.up, Color.yellow);
		}
	}

	private void ToggleTrail(bool on)
	{
	    if (trails.Length > 0)
	    {
			for (int i = 0; i < trails.Length; i++)
			{
				if (trails[i] != null)
				{
					ParticleSystem.EmissionModule emi = trails[i].emission;
					emi.enabled = on;
				}
			}
		}
	}
}
