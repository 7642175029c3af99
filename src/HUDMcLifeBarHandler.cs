/*
 * Animates the MC life bar whenever the player's health changes. Health arrives as a 0..1 fraction
 * through the Life property. Damage drops the life slots at once and, after a delay, an iTween
 * named "MC" drains the heal-coloured trail down to them. Healing jumps the trail up and tweens
 * the life slots to meet it. _tmpLife holds the value the running tween has reached, so a new
 * change in the same direction continues from there. The handler also resets the bars on game
 * reset and maps player credits onto the phase slots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HUDMcLifeBarHandler : MonoBehaviour
{
	//health prop

	private float _life;

	public float Life
	{
		get 
		{ 
			return _life; 
		}
		set
		{
			// Each change cancels the pending delay coroutine. If the running animation goes the
			// same way as the new change, _tmpLife keeps its progress. Otherwise the tween is
			// stopped and the animation restarts from the last settled life. Example: damage from
			// 1 to 0.6, then a hit to 0.4 while the trail is at 0.8. The trail then tweens from
			// 0.8 to 0.4.
			if (_life != value)
			{
				float preval = _life;

				if (_currentCoroutine != null)
				{
					StopCoroutine(_currentCoroutine);
					_currentCoroutine = null;
				}
				if (currentState == State.Healing && (_life < value))
				{
				}
				else if (currentState == State.Damaging && (_life > value))
				{
				}
				else
				{
					_tmpLife = _life;
					iTween.Stop(gameObject, "MC");
				}

				// _life must be set before the coroutine starts, because Damage and Healing read
				// Life as the target.
				_life = value;

				if (preval < value)
				{
					_currentCoroutine = Healing();
				}
				else
				{
					_currentCoroutine = Damage();
				}

				StartCoroutine(_currentCoroutine);
			}
		}
	}

	private float _tmpLife;

	public Color _damageColor;

	public Color _healColor;

	public float _delay;

	public float _animSpeed;

	public iTween.EaseType _easeType;

	public float _glowDelay;

	public float _glowFadeOut;

	private State currentState;

	private HUDGraphicsController _hudController;

	private IEnumerator _currentCoroutine;

	private PlayerPawn _player;

    private void Awake()
	{
		GameEventManager.OnGameReset += OnGameReset;
		_hudController = GetComponent<HUDGraphicsController>();
		_life = 1f;
		_tmpLife = 1f;
	}

	private void Start()
	{
		// Everything after this lookup depends on a player being found. Without one the bars still
		// animate from direct Life writes, but credits and health events never arrive.
		_player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);

		if (_player)
		{
			_player.damageable.OnHealthChanged += OnHealthChanged;
			GameEventManager.OnPlayerCreditsChanged += OnCreditChanged;
			_hudController.mc.phases.InitPhasesCount(_player.maxCredits);
		}
	}

	void OnDestroy()
	{
		if (_player)
		{
			_player.damageable.OnHealthChanged -= OnHealthChanged;
			GameEventManager.OnPlayerCreditsChanged -= OnCreditChanged;
		}

		GameEventManager.OnGameReset -= OnGameReset;
	}


	private void OnGameReset()
	{
		if (_currentCoroutine != null)
		{
			StopCoroutine(_currentCoroutine);
			_currentCoroutine = null;
		}

		// Resets without animation. The coroutine and the tween are both stopped first, so neither
		// can overwrite the full bars set below.
		iTween.Stop(gameObject, "MC");

		if (_player != null)
		{
            _hudController.mc.phases.InitPhasesCount(_player.maxCredits);
        }

		_hudController.mc.SetHealColor(_damageColor);
		_hudController.mc.SetLife(1);
		_hudController.mc.SetHeal(1);
		_life = 1f;
		_tmpLife = 1f;
	}

	private IEnumerator Damage()
	{
		currentState = State.Damaging;

		_hudController.mc.SetHealColor(_damageColor);


		_hudController.mc.SetLife(Life);
		// The trail stays at where the previous animation had got to, which shows the lost health
		// in the damage colour.
		_hudController.mc.SetHeal(_tmpLife);

		yield return Yielders.WaitForSeconds(_delay);

		iTween.Stop(gameObject, "MC");

		Hashtable args = new Hashtable();
		args["name"] = "MC";
		args["speed"] = _animSpeed;
		args["from"] = _tmpLife;
		args["to"] = Life;
		args["easetype"] = _easeType;
		// iTween calls these methods by name, so renaming them breaks the callbacks without a
		// compile error.
		args["onupdate"] = "OnDamageUpdate";
		args["oncomplete"] = "OnDamageEnd";
		iTween.ValueTo(gameObject, args);

		// Marks the delay as finished. The end handlers act only while this is null, so a tween
		// finishing after a newer change has started does nothing.
		_currentCoroutine = null;
	}

	private void OnDamageUpdate(float v)
	{
		if (currentState == State.Damaging)
		{
			_hudController.mc.SetHeal(v);
			_tmpLife = v;
		}
	}

	private void OnDamageEnd()
	{
		if ((_currentCoroutine == null) && (currentState == State.Damaging))
		{
			_hudController.mc.SetHeal(Life);
			currentState = State.Ready;
		}
	}

	private IEnumerator Healing()
	{
		currentState = State.Healing;

		// When healing, the trail jumps straight to the new value in the heal colour, and the life
		// slots catch up through the tween.
		_hudController.mc.SetHeal(Life);
		_hudController.mc.SetHealColor(_healColor);
		_hudController.MC_GlowBlink(_healColor, _glowDelay, _glowFadeOut);

		yield return new WaitForSeconds(_delay);

		iTween.Stop(gameObject, "MC");


		Hashtable args = new Hashtable();
		args["name"] = "MC";
		args["speed"] = _animSpeed;
		args["from"] = _tmpLife;
		args["to"] = Life;
		args["easetype"] = _easeType;
		args["onupdate"] = "OnHealingUpdate";
		args["oncomplete"] = "OnHealingEnd";
		iTween.ValueTo(gameObject, args);

		_currentCoroutine = null;
	}

	private void OnHealingUpdate(float v)
	{
		if (currentState == State.Healing)
		{
			_hudController.mc.SetLife(v);
			_tmpLife = v;
		}
	}

	private void OnHealingEnd()
	{
		if ((_currentCoroutine == null) && (currentState == State.Healing))
		{
			_hudController.mc.SetLife(Life);
			currentState = State.Ready;
		}
	}

	private void OnHealthChanged(float HP)
	{
		UpdatePlayerHUD(HP);
	}

	private void UpdatePlayerHUD(float HP)
	{
		// The health is turned into a 0..1 fraction of maxHP. Writing only when the fraction
		// differs keeps an identical event from restarting the animation.
		if (Life != (HP / _player.damageable.maxHP))
		{
			Life = HP / _player.damageable.maxHP;
		}
	}

	private void OnCreditChanged(int oldCredits, int credits)
	{
		// The event's arguments are ignored, and the count is read from the player.
		_hudController.mc.phases.SetCurrentPhase(_player.CurrentCredits);
	}

	private enum State
	{
		Ready,
		Healing,
		Damaging
	}
}
