/*
 * Drives a boss life bar and shield bar, each with a trailing ghost bar. Every frame, Update
 * writes the boss pawn's shield percentage and hp ratio into Shield and Life. A change starts a
 * Damage or Healing coroutine. After _delay, that coroutine uses iTween to move the ghost bar on
 * damage, or the main bar on healing, from the _tmp value to the new value. iTween reports back
 * through update and end methods that it finds by name. Life and shield each run their own copy of
 * this small state machine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HUDNpcLifeBarHandler : MonoBehaviour
{
	private enum State
	{
		Ready = 0,
		Healing = 1,
		Damaging = 2
	}

	private float _life;

	/// <summary>
	/// The position the animated bar currently shows; the next tween starts from here.
	/// </summary>
	private float _tmpLife;

	private float _shield;

	private float _tmpShield;

	public float _delay;

	public float _animSpeed;

	public iTween.EaseType _easeType;

	public Color _glowColor;

	public float _glowDelay;

	public float _glowFadeOut;

	private IEnumerator _shieldCoroutine;

	private IEnumerator _lifeCoroutine;

	/// <summary>
	/// Ready when idle; Healing or Damaging from the moment a coroutine starts until its tween's
	/// end callback runs.
	/// </summary>
	private State currentLifeState;

	private State currentShieldState;

	private HUDGraphicsController _hudController;

	private Pawn _npc;

	private AIPawnController _npcController;

	public float Life
	{
		get
		{
			return _life;
		}
		set
		{
			if (_life != value)
			{
				float life = _life;
				if (_lifeCoroutine != null)
				{
					// Only the latest change gets a tween; a coroutine still waiting out its delay
					// is dropped.
					StopCoroutine(_lifeCoroutine);
					_lifeCoroutine = null;
				}
				// When a change keeps the direction already running (more damage while Damaging),
				// _tmpLife keeps its tween position. Example: at 1.0 → 0.8, the ghost is at 0.95
				// when 0.6 arrives, so the next tween runs 0.95 → 0.6. A new direction restarts
				// from the old _life.
				if ((currentLifeState != State.Healing || !(_life < value)) && 
                    (currentLifeState != State.Damaging || !(_life > value)))
				{
					_tmpLife = _life;
					iTween.Stop(base.gameObject, "Life");
				}
				_life = value;
				// Compares against the value captured before assignment, which picks healing or
				// damage.
				if (life < value)
				{
					_lifeCoroutine = Healing(false);
				}
				else
				{
					_lifeCoroutine = Damage(false);
				}
				StartCoroutine(_lifeCoroutine);
			}
		}
	}

	/// <summary>
	/// Same logic as Life, but it drives the shield bars and the "Shield" tween.
	/// </summary>
	public float Shield
	{
		get
		{
			return _shield;
		}
		set
		{
			if (_shield != value)
			{
				float shield = _shield;
				if (_shieldCoroutine != null)
				{
					StopCoroutine(_shieldCoroutine);
					_shieldCoroutine = null;
				}
				if ((currentShieldState != State.Healing || !(_shield < value)) && 
                    (currentShieldState != State.Damaging || !(_shield > value)))
				{
					_tmpShield = _shield;
					iTween.Stop(base.gameObject, "Shield");
				}
				_shield = value;
                
				if (shield < value)
				    _shieldCoroutine = Healing(true);
                else
				    _shieldCoroutine = Damage(true);
				
                StartCoroutine(_shieldCoroutine);
			}
		}
	}

	/// <summary>
	/// Shared by every tween; all keys are rewritten before each ValueTo call.
	/// </summary>
	private Hashtable hashtable = new Hashtable();

	private void Awake()
	{
		GameEventManager.OnGameReset += OnGameReset;
		_hudController = GetComponent<HUDGraphicsController>();
		_life = 1f;
		_tmpLife = 1f;
		_shield = 1f;
		_tmpShield = 1f;
		_hudController.npc.SetLife(1f);
		_hudController.npc.SetLifeGhost(1f);
		_hudController.npc.SetShield(1f);
		_hudController.npc.SetShieldGhost(1f);
		currentShieldState = State.Ready;
		currentLifeState = State.Ready;
	}

	private void Start()
	{
		// If there is no arena boss, or its controller is not an AIPawnController, Update does
		// nothing.
		_npc = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
		if (_npc)
		{
			_npcController = _npc.pawnController as AIPawnController;
			if (_npcController)
			{
				_npcController.OnBossFightPhasesChanged += OnBossPhasesChanged;
				if (_npcController.bossFightPhases != null && _npcController.bossFightPhases.phases != null)
				{
					_hudController.npc.phases.InitPhasesCount(_npcController.bossFightPhases.phases.Count);
				}
			}
			
			// Challenger controllers get no shield bars.
			if (_npcController as NPCChallengerPawnController != null)
			{
				_hudController.npc.shieldGhostTr.gameObject.SetActive(false);
				_hudController.npc.shieldTr.gameObject.SetActive(false);
			}
		}
	}

	private void OnBossPhasesChanged(BossFightPhases phases)
	{
		_hudController.npc.phases.InitPhasesCount(phases.phases.Count);
	}

	private void OnDestroy()
	{
		if (_npcController)
		{
			_npcController.OnBossFightPhasesChanged -= OnBossPhasesChanged;
		}
		GameEventManager.OnGameReset -= OnGameReset;
	}

	private void Update()
	{
	    if (_npcController && _npc)
	    {
	        Shield = _npcController.GetShieldPercentage();
	        // Ratio in 0..1, e.g. 250 hp of 1000 maxHP gives 0.25.
	        Life = _npc.damageable.hp / _npc.damageable.maxHP;

	        if (_npcController.bossFightPhases)
	            _hudController.npc.phases.SetCurrentPhase(_npcController.bossFightPhases.phases.Count - _npcController.currentPhaseNumber);
	    }
	}

	/// <summary>
	/// Cancels pending and running animations and snaps all four bars back to full.
	/// </summary>
	private void OnGameReset()
	{
		if (_lifeCoroutine != null)
		{
			StopCoroutine(_lifeCoroutine);
			_lifeCoroutine = null;
		}
		if (_shieldCoroutine != null)
		{
			StopCoroutine(_shieldCoroutine);
			_shieldCoroutine = null;
		}
		iTween.Stop(base.gameObject, "Shield");
		iTween.Stop(base.gameObject, "Life");
		_hudController.npc.SetLife(1f);
		_hudController.npc.SetLifeGhost(1f);
		_hudController.npc.SetShield(1f);
		_hudController.npc.SetShieldGhost(1f);
		_life = 1f;
		_tmpLife = 1f;
		_shield = 1f;
		_tmpShield = 1f;
	}

	/// <summary>
	/// On damage, the main bar jumps straight to the new value and the ghost stays at the old
	/// position. After _delay, the ghost slides down to the new value.
	/// </summary>
	private IEnumerator Damage(bool shield)
	{
		if (shield)
		{
			currentShieldState = State.Damaging;
			_hudController.npc.SetShieldGhost(_tmpShield);
			_hudController.npc.SetShield(_shield);
		}
		else
		{
			currentLifeState = State.Damaging;
			_hudController.npc.SetLifeGhost(_tmpLife);
			_hudController.npc.SetLife(_life);
		}
		yield return Yielders.WaitForSeconds(_delay);
		// Only one tween runs per bar, so a running tween for this bar is stopped first.
		iTween.Stop(gameObject, (!shield) ? "Life" : "Shield");
		if (shield)
		{
			hashtable["name"] = "Shield";
		}
		else
		{
			hashtable["name"] = "Life";
		}
		hashtable["speed"] = _animSpeed;
		hashtable["from"] = ((!shield) ? _tmpLife : _tmpShield);
		hashtable["to"] = ((!shield) ? Life : Shield);
		hashtable["easetype"] = _easeType;
		if (shield)
		{
			hashtable["onupdate"] = "OnDamageShieldUpdate";
			hashtable["oncomplete"] = "OnDamageShieldEnd";
		}
		else
		{
			hashtable["onupdate"] = "OnNPCDamageUpdate";
			hashtable["oncomplete"] = "OnNPCDamageEnd";
		}
		iTween.ValueTo(base.gameObject, hashtable);
		// Clearing the field tells the end callback that no newer change is pending.
		if (shield)
		{
			_shieldCoroutine = null;
		}
		else
		{
			_lifeCoroutine = null;
		}
	}

	/// <summary>
	/// Called by iTween by name through the "onupdate" string, so renaming it breaks the animation.
	/// </summary>
	private void OnNPCDamageUpdate(float v)
	{
		_hudController.npc.SetLifeGhost(v);
		_tmpLife = v;
	}

	private void OnDamageShieldUpdate(float v)
	{
		_hudController.npc.SetShieldGhost(v);
		_tmpShield = v;
	}

	private void OnNPCDamageEnd()
	{
		// If a newer change has started a coroutine, that coroutine owns the ghost and the state,
		// so nothing is finalised here.
		if (_lifeCoroutine == null)
		{
			_hudController.npc.SetLifeGhost(Life);
			currentLifeState = State.Ready;
		}
	}

	private void OnDamageShieldEnd()
	{
		if (_shieldCoroutine == null)
		{
			_hudController.npc.SetShieldGhost(Shield);
			currentShieldState = State.Ready;
		}
	}

	/// <summary>
	/// On healing, the ghost jumps up to the new value at once and the bar glows. After _delay, the
	/// main bar tweens up from its current position to meet the ghost.
	/// </summary>
	private IEnumerator Healing(bool shield)
	{
		if (shield)
		{
			currentShieldState = State.Healing;
			_hudController.npc.SetShieldGhost(Shield);
		}
		else
		{
			currentLifeState = State.Healing;
			_hudController.npc.SetLifeGhost(Life);
		}
        _hudController.NPC_GlowBlink(_glowColor, _glowDelay, _glowFadeOut);
		yield return Yielders.WaitForSeconds(_delay);
		iTween.Stop(gameObject, (!shield) ? "Life" : "Shield");
		if (shield)
		{
			hashtable["name"] = "Shield";
		}
		else
		{
			hashtable["name"] = "Life";
		}
		hashtable["speed"] = _animSpeed;
		hashtable["from"] = ((!shield) ? _tmpLife : _tmpShield);
		hashtable["to"] = ((!shield) ? Life : Shield);
		hashtable["easetype"] = _easeType;
		if (shield)
		{
			hashtable["onupdate"] = "OnHealingShieldUpdate";
			hashtable["oncomplete"] = "OnHealingShieldEnd";
		}
		else
		{
			hashtable["onupdate"] = "OnNPCHealingUpdate";
			hashtable["oncomplete"] = "OnNPCHealingEnd";
		}
		iTween.ValueTo(base.gameObject, hashtable);
		if (shield)
		{
			_shieldCoroutine = null;
		}
		else
		{
			_lifeCoroutine = null;
		}
	}

	private void OnNPCHealingUpdate(float v)
	{
		_hudController.npc.SetLife(v);
		_tmpLife = v;
	}

	/// <summary>
	/// Runs only if no newer change is pending; it snaps the bar to the exact target and returns
	/// the life state to Ready.
	/// </summary>
	private void OnNPCHealingEnd()
	{
		if (_lifeCoroutine == null)
		{
			_hudController.npc.SetLife(Life);
			currentLifeState = State.Ready;
		}
	}

	private void OnHealingShieldUpdate(float v)
	{
		_hudController.npc.SetShield(v);
		_tmpShield = v;
	}

	private void OnHealingShieldEnd()
	{
		if (_shieldCoroutine == null)
		{
			_hudController.npc.SetShield(Shield);
			currentShieldState = State.Ready;
		}
	}
}
