/*
 * Runs a pressure plate that arms when the player pawn stands in its trigger and is not dodging.
 * Trigger enter and exit set CheckForMC, and Update then calls Emit. Emit marks the plate
 * activated and starts WaitAndReset, which clears it after the activation length and starts a
 * cooldown counted down by _timer. The property setters raise the public events on state changes,
 * and frozen pauses the whole cycle during close-combat mode and true boss fury.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Flagstones : MonoBehaviour 
{
	#region Private Attributes

	private bool		_checkForMC			= false;
	/// <summary>
	/// Cooldown counter, positive while cooling down. Update keeps decrementing it while it is
	/// &gt;= 0, so it settles just below zero, and _timer &lt; 0 means ready.
	/// </summary>
	private float		_timer				= 0;
	private bool		_activated			= false;
	private bool		_frozen				= false;

	#endregion


	#region Accessors / Events

	public event Action Activable;

	public event Action Pressed;

	public event Action Unpressed;

	public event Action Activate;

	public event Action Disabled;

	private bool CheckForMC
	{
		get { return _checkForMC; }
		set
		{
			// Events fire only on a real change; leaving the plate first raises Activate if the
			// plate is activated, then raises Unpressed.
			if (_checkForMC != value)
			{
				// Switch off agression
				if (value == false)
				{
					if (_activated)
					{
						if (Activate != null)
							Activate();
					}

					if (Unpressed != null)
						Unpressed();
				}

				_checkForMC = value;
			}
		}
	}

	public bool activated
	{
		get { return _activated; }
		private set
		{
			if (value != _activated)
			{
				// Trigger agression
				if (value == true)
				{
					if (Pressed != null && _checkForMC == true)
						Pressed();
				}
				// Disable agression
				else
				{
					if (Disabled != null)
						Disabled();
				}

				_activated = value;
			}
		}
	}

	private bool frozen
	{
		get { return _frozen; }
		set
		{
			// Trigger if state changed
			if (_frozen != value)
			{
				_frozen = value;
				// If becomes frozen
				if (_frozen)
				{
					// Freezing while active ends the activation at once through StopEmit, which
					// also starts the cooldown.
					if (activated)
						StopEmit();
					else
					{
						if (_timer < 0 && Disabled != null)
							Disabled();
					}
				}
				// Else if becomes unfrozen
				else
				{
					if (_timer < 0 && Activable != null)
						Activable();
				}
			}
		}
	}

	#endregion




	#region Unity API

	void Awake()
	{
		// Subscribe to events
		GameEventManager.OnNemesisFlagstoneAttackEnd += OnNemesisFlagstoneAttackEnd;
		GameEventManager.OnGameReset += OnGameReset;
		GameEventManager.OnCloseCombatModeChange += OnCCMChanged;
		GameEventManager.OnBossFuryBegins += HandleOnBossFuryBegins;
		GameEventManager.OnBossFuryEnds += HandleOnBossFuryEnds;
	}

	void OnDestroy()
	{
		// Unsubscribe to events
		GameEventManager.OnNemesisFlagstoneAttackEnd -= OnNemesisFlagstoneAttackEnd;
		GameEventManager.OnGameReset -= OnGameReset;
		GameEventManager.OnCloseCombatModeChange -= OnCCMChanged;
		GameEventManager.OnBossFuryBegins -= HandleOnBossFuryBegins;
		GameEventManager.OnBossFuryEnds -= HandleOnBossFuryEnds;
	}

	void OnNemesisFlagstoneAttackEnd(GameObject go)
	{
		if (go == gameObject && activated)
			StopEmit();
	}

	void OnTriggerEnter(Collider other)
	{		
		// Get parent gameplay object or self
		GameObject other_go = Helper.GetGameplayObjectOwner(other.gameObject);
		if (other_go == null)
			other_go = other.gameObject;
		
		// If is MC
		PlayerPawn player = PawnManager.Instance.GetPlayerPawn(GameState.Arena);
		if (player && player.gameObject == other_go)
			CheckForMC = true;
	}

	void OnTriggerExit(Collider other)
	{		
		// Get parent gameplay object or self
		GameObject other_go = Helper.GetGameplayObjectOwner(other.gameObject);
		if (other_go == null)
			other_go = other.gameObject;
		
		// If is MC
		PlayerPawn player = PawnManager.Instance.GetPlayerPawn(GameState.Arena);
		if (player && player.gameObject == other_go)
			CheckForMC = false;
	}

	void Update()
	{
		if (frozen)
			return;

		// Emit if mc is in range and falgstone is not activate
		if (CheckForMC && !PawnManager.Instance.GetPlayerPawn(GameState.Arena).pawnStateController.currentState.IsDodging() && _timer <= 0 && !activated)
			Emit();

		// Send activable signal when timer expires
		if (Activable != null && _timer > 0 && _timer - Time.deltaTime <= 0)
			Activable();

		// Decrement cooldown
		if (_timer >= 0)
			_timer -= Time.deltaTime;
	}
	
	#endregion



	#region Public API

	void Emit()
	{
		activated = true;
		GameEventManager.FlagstoneActivated(gameObject);

		// Restarting keeps a single WaitAndReset pending.
		StopAllCoroutines();
		StartCoroutine(WaitAndReset());
	}

	void StopEmit()
	{
		StopAllCoroutines();
		// Ends the activation before WaitAndReset would, e.g. when the nemesis attack on this
		// flagstone finishes.
		_timer = Tweakables.instance.gpeSettings.flagstoneCooldown;
		activated = false;
		GameEventManager.FlagstoneDeactivated(gameObject);
	}

	#endregion



	#region Coroutines

	void OnDisable()
	{
		// A disable cancels a pending WaitAndReset, so activated keeps its value until StopEmit or
		// a game reset.
		StopAllCoroutines();
	}

	IEnumerator WaitAndReset()
	{
		yield return Yielders.WaitForSeconds(Tweakables.instance.gpeSettings.flagstoneActivationLength);

		_timer = Tweakables.instance.gpeSettings.flagstoneCooldown;
		activated = false;
		GameEventManager.FlagstoneDeactivated(gameObject);
	}

	#endregion



	#region Events

	void OnGameReset()
	{
		StopAllCoroutines();
		// _frozen is written directly, so unfreezing here raises none of the frozen setter's
		// events; CheckForMC still goes through its setter.
		this._frozen = false;
		this.CheckForMC = false;
		
		if (activated)
		{
			activated = false;
			GameEventManager.FlagstoneDeactivated(gameObject);
			if (Disabled != null)
				Disabled();
		}

		// A small positive timer makes Update raise Activable roughly 0.1 seconds after the reset.
		_timer = 0.1f;
	}

	void OnCCMChanged(bool ccm)
    {
        frozen = ccm;
    }

	void HandleOnBossFuryBegins(bool trueFuryPattern)
	{
		if (trueFuryPattern)
			frozen = true;
	}

	void HandleOnBossFuryEnds()
	{
		// The end of the fury only unfreezes the plate when close-combat mode is off.
		frozen = UnitySingleton<GameManager>.Instance.closeCombatModeOn;
	}


	#endregion
}
