/*
 * Keeps an object's hit points between 0 and maxHP, reports each change through OnHealthChanged,
 * and kills the object when damage brings them to 0, either by deactivating it through its pool or
 * by destroying it, unless a subclass opts out. Awake subscribes to game reset on the owning
 * GameplayObjectOwner or, when there is none, on the global DelegateManager, and OnDestroy undoes
 * the same choice. OnEnable refills health and subscribes to full-regeneration requests.
 * OnRegenFullHP turns each request into a coroutine that adds 0.5 HP per step until health is
 * full.
 */
using UnityEngine;
using System.Collections;

public class Damageable : ProxyDamageable, IDamageable
{
	public delegate void HealthChangedHandler (float floatValue);

	public event HealthChangedHandler OnHealthChanged;

	private IPoolable poolable;

	private float _HP;
	/// <summary>
	/// The setter clamps to 0..maxHP and raises OnHealthChanged only when the stored value really
	/// changes; with maxHP 10 and hp 10, setting 12 clamps to 10 and fires nothing.
	/// </summary>
	public float hp
	{
		get
			{return _HP;}
		set
		{
			if (_HP != value) 
			{
				float clampHP = Mathf.Clamp (value, 0f, maxHP);
				if (clampHP != _HP) 
				{
					_HP = clampHP;
					HealthChanged (_HP);
				}
			}
		}
	}

	private void HealthChanged (float newHP)
	{
		if( OnHealthChanged != null )
		{
			this.OnHealthChanged (newHP);
		}

	}

	public float maxHP = 10f;

	bool regenFullHP;
	float regenTimeStep;
	float regenTimer;

	UnityEngine.Coroutine regenCoroutine;

	private FloatDelegateSubscriber onFullRegenDS = new FloatDelegateSubscriber();

	private GameEventDelegateSubscriber onGameResetDS = new GameEventDelegateSubscriber();
	private GameplayObjectOwner _owner = null;
	
	public virtual void Awake()
	{
		if (_owner == null)
		{
			GameObject o = Helper.GetGameplayObjectOwner(gameObject);
			if (o)
			{
				_owner = o.GetComponent<GameplayObjectOwner>();
			}		
		}

		onGameResetDS.Callback = OnGameReset;
		onFullRegenDS.Callback = OnRegenFullHP;
		
		if (_owner != null)
		{
			_owner.OnGameResetDM.Subscribe(onGameResetDS);
		}
		else
		{
			UnitySingleton<DelegateManager>.Instance.SubscribeOnGameReset(onGameResetDS);
		}
	}
	

	public virtual void OnDestroy()
	{
		if (_owner != null)
		{
			_owner.OnGameResetDM.Unsubscribe(onGameResetDS);
		}
		else if (UnitySingleton<DelegateManager>.IsAvailable())
		{
			UnitySingleton<DelegateManager>.Instance.UnsubscribeOnGameReset(onGameResetDS);
		}
	}

	public override void OnEnable()
	{
		hp = maxHP;

		if (CanRegen())
		{
			UnitySingleton<DelegateManager>.Instance.SubscribeOnRegenFullHP(onFullRegenDS);
		}

		if (poolable == null)
			poolable = GetComponent (typeof(IPoolable)) as IPoolable;

		base.OnEnable();
	}
	
	public override void OnDisable()
	{
		if (CanRegen() && UnitySingleton<DelegateManager>.IsAvailable())
		{
			UnitySingleton<DelegateManager>.Instance.UnsubscribeOnRegenFullHP(onFullRegenDS);
		}
		base.OnDisable();
	}

	protected virtual void OnGameReset()
	{
		if (gameObject.activeInHierarchy)
		{
			regenFullHP = false;
			GiveFullHP();
		}

		if (regenCoroutine != null)
		{
			StopCoroutine(regenCoroutine);
		}
	}

	/// <summary>
	/// Adds 0.5 HP each time the accumulated frame time reaches regenTimeStep, keeps the leftover
	/// time for the next step, and stops once hp equals maxHP or regenFullHP is cleared.
	/// </summary>
	IEnumerator RegenCoroutine()
	{
		while (regenFullHP)
		{
			regenTimer += Time.deltaTime;
			if(regenTimer >= regenTimeStep)
			{
				GiveHP(0.5f);

				if (hp == maxHP)
					regenFullHP = false;
				else
					regenTimer -= regenTimeStep;
			}

			yield return null;
		}
	}

	protected virtual bool CanRegen()
	{
		return true;
	}
	
	public virtual EDamage ApplyDamage(ref HitResolution hitResolution)
	{
		return ApplyDamageDirect(hitResolution.hitProperties.hitDamage, Helper.GetFloatDamageModifier(hitResolution), hitResolution);
	}
	
	public EDamage ApplyDamageDirect(EDamage damage, float floatModifier, HitResolution hitResolution)
	{
		bool isPlayer = this is PawnDamageable && (this as PawnDamageable).pawn.IsPlayer();
		ApplyDamageDirect(Helper.GetDamageFloat(damage, isPlayer) * floatModifier, hitResolution);
		return damage;
	}
	
	public virtual void ApplyDamageDirect(float damage, HitResolution hitResolution)
	{	        
		hp -= damage;
		if (damage == float.PositiveInfinity)
			hp = 0f;
		// Any call while hp is already 0 reaches KillDamageable again, even with zero damage.
		if (hp <= 0f)
		{
			KillDamageable();
		}
	}

	public void GiveHP(float amount)
	{
		hp += amount;
	}
    
	public virtual void GiveFullHP()
	{
		hp = maxHP;		
	}
    
	public virtual void OnRegenFullHP(float duration)
	{
		if (duration == 0f)
		{
			GiveFullHP();
			return;
		}

		// Example: maxHP 10 and hp 4.3 give 5.7 needed and ceil(11.4) = 12 ticks, so a 3 s
		// duration gives 0.25 s steps; the last tick is clamped to maxHP.
		float hpNeeded = maxHP - hp;
		if (hpNeeded > 0f)
		{
			int tickAmount = Mathf.CeilToInt(hpNeeded / 0.5f);

			regenTimeStep = (duration / tickAmount);
			regenTimer = 0f;
			regenFullHP = true;
			// A running regeneration is stopped first, so only the newly started coroutine adds
			// HP.
			if (regenCoroutine != null)
				StopCoroutine(regenCoroutine);

			regenCoroutine = StartCoroutine(RegenCoroutine());
		}
	}

	public void SetMaxHP(int _maxHP)
	{
		maxHP = _maxHP;
	}

	protected virtual bool ShouldDestroyOnKill()
	{
		return true;
	}

	public void KillDamageable()
	{
		// Pooled objects are deactivated instead of destroyed; the IPoolable is looked up in
		// OnEnable.
		if(ShouldDestroyOnKill())
		{
			if (poolable != null)
				poolable.Desactivate ();
			else
				Destroy (gameObject);
		}
	}

	public float GetCurrentHpRatio()
	{
		return hp / maxHP;
	}

    public bool IsEnabled()
    {
        return this.enabled;
    }

	public bool IsRegenerating()
	{
		return regenFullHP;
	}
}
