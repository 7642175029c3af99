/*
 * Runs the wing boss's pole shield. It registers itself on the boss controller, tracks how many
 * poles still stand and drives the spherical shield VFX's Life toward that fraction. Pole
 * destruction events lower the count and start stronger shoot patterns, and at zero poles the
 * shield hides itself. Enabling the object, or a full-HP regen during the shield phase, restores
 * all poles and fades the VFX in from its current Life.
 */
using UnityEngine;

public class WingShield : MonoBehaviour 
{
	#region Attribut

	public WingShieldPole[] 			poles;
	public Collider						pawnLimit;
	public ShootPatternPlayer[]			spPlayers;
	public int 							poleCount {get; set;}

	private int 						_layerProjectile;
	private Projectile 					_otherProjectile;

	VFXSphericalEnergyShield 			_vfx;

	NPCWingPawnController 				wingController;
	bool 								isInShieldPhase;

	float 								shieldVFXAppearStartValue;
	float 								shieldVFXAppearTimer = -1;
	public float						shieldVFXAppearDuration = 1;

	#endregion




	#region MonoBehaviour API

	void Awake()
	{
		_layerProjectile = LayerMask.NameToLayer(NORRELIAStrings.layerProjectileMC);

		GameEventManager.OnGameReset += OnGameReset;
		GameEventManager.OnRegenFullHP += OnRegenFullHP;
		GameEventManager.OnWingShieldPoleDestroyed += HandleOnWingShieldPoleDestroyed;

		// The boss's controller is cast to NPCWingPawnController. The first shield takes its
		// shield slot, and any later one only logs an error.
		wingController = (NPCWingPawnController)UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController;
		if(wingController.shield == null)
		{
			wingController.shield = this;
		}
		else
		{
			Debug.LogError("Error: more than one WingShield in scene.");
		}
	
		_vfx = Helper.FindComponent(wingController, typeof(VFXSphericalEnergyShield), true) as VFXSphericalEnergyShield;

		// spPlayers is indexed 0 to 2 directly, so it needs at least three entries.
		spPlayers[0].Stop();
		spPlayers[1].Stop();
		spPlayers[2].Stop();
	}

	void OnDestroy()
	{
		GameEventManager.OnGameReset -= OnGameReset;
		GameEventManager.OnRegenFullHP -= OnRegenFullHP;
		GameEventManager.OnWingShieldPoleDestroyed -= HandleOnWingShieldPoleDestroyed;
	}

	void Start()
	{
		CharacterController otherController = wingController.GetComponent<CharacterController>();
		// Stops the pawnLimit collider from blocking the boss's own CharacterController.
		Physics.IgnoreCollision(pawnLimit, otherController);
	}

	void OnEnable()
	{
		isInShieldPhase = true;
		for (int i = 0; i < poles.Length; i++)
		{
			poles[i].gameObject.SetActive(true);
		}
		spPlayers[0].Play();

		poleCount = poles.Length;

		_vfx.Life = 0;

		shieldVFXAppearTimer = shieldVFXAppearDuration;
		shieldVFXAppearStartValue = 0;
	}

	void OnGameReset()
	{
		isInShieldPhase = false;
		poleCount = 0;
		
		_vfx.Life = 0;

		spPlayers[0].Stop();
		spPlayers[1].Stop();
		spPlayers[2].Stop();
	}

	void OnRegenFullHP(float duration)
	{
		if(isInShieldPhase)
		{
			PlayerPawn player = PawnManager.Instance.GetPlayerPawn(GameManager.Instance.gameState);
			float playerMinimumDistance = 8.5f;
			Vector3 playerToNpcDirection = player.transform.position - transform.position;
			playerToNpcDirection.y = 0;
			float vectorMagnitude = playerToNpcDirection.sqrMagnitude;
			// The player is pushed out to 8.5 units horizontally: a player 3 units away ends up
			// 8.5 units away in the same direction, and a player exactly on the centre is moved
			// along world forward.
			if (vectorMagnitude < Helper.Square(playerMinimumDistance))
			{
				Vector3 dirToPlayer = Vector3.forward;
				if (vectorMagnitude > 0)
					dirToPlayer = playerToNpcDirection.normalized;

				player.transform.position = transform.position + dirToPlayer * playerMinimumDistance;
			}
			
			// If the shield was inactive, this runs OnEnable first, which zeroes Life, so the fade
			// below starts from 0.
			gameObject.SetActive(true);

			shieldVFXAppearStartValue = _vfx.Life;
			shieldVFXAppearTimer = shieldVFXAppearDuration;

			for (int i = 0; i < poles.Length; i++)
			{
				poles[i].OnRegenGiveFullHP();
				poles[i].gameObject.SetActive(true);
			}

			poleCount = poles.Length;
			spPlayers[0].Stop();
			spPlayers[1].Stop();
			spPlayers[2].Stop();
		}
	}

	void HandleOnWingShieldPoleDestroyed(GameObject go)
	{
		poleCount--;
		((WingPhase)wingController.currentPhase).OnNewPolesAmount(poleCount);

		// Two poles left starts the second pattern and one left starts the third; the first
		// pattern is started on enable.
		if (poleCount == 2)
			spPlayers[1].Play();
		else if (poleCount == 1)
			spPlayers[2].Play();
	}

	void Update()
	{
		// The first pattern is restarted whenever it has stopped and the player is off the ground.
		if(!spPlayers[0].IsPlaying() && ! PawnManager.Instance.GetPlayerPawn(GameState.Arena).pawnStateController.currentState.IsOnGround(false)) 
		{
			spPlayers[0].Play();
		}


		if (shieldVFXAppearTimer > 0 && poleCount > 0)
		{
			shieldVFXAppearTimer -= Time.deltaTime;
			shieldVFXAppearTimer = Mathf.Max(0f, shieldVFXAppearTimer);
			// Life lerps from the start value to poleCount/poles.Length as the timer runs down;
			// e.g. 3 of 3 poles, start 0, duration 1 and timer 0.75 give 0.25.
			_vfx.Life = shieldVFXAppearStartValue + (poleCount / (float)poles.Length - shieldVFXAppearStartValue) * (1f - (shieldVFXAppearTimer / shieldVFXAppearDuration));
		}

		if (poleCount <= 0)
		{
			_vfx.Life = 0;
			gameObject.SetActive(false);
			for (int i = 0; i < poles.Length; i++)
				poles[i].OnShieldDestroy();

			for (int i = 0; i < spPlayers.Length; i++)
			{
                spPlayers[i].Stop();
			}
		}
		else if(shieldVFXAppearTimer <= 0)
		    _vfx.Life = (float)poleCount / (float)poles.Length;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == _layerProjectile)
		{
			_otherProjectile = Helper.FindComponent(other, typeof(Projectile), false) as Projectile;
			if(_otherProjectile != null)
			{
				// MC-owned projectiles entering the shield are destroyed; other projectiles on
				// this layer pass through untouched.
				if(_otherProjectile.ownedByMC)
				{
					_otherProjectile.Destroy();
				}
			}
			else
			{
				Debug.LogWarning("[WingPoleCollisionsHandler] OnTriggerEnter : Object on layer Projectile without being a projectile. Can't process game object. Cancelling...");
			}
		}
	}

	#endregion
}
