/*
 * Drives the hit feedback of a fight: time-scale freezes, camera shakes, a toxic screen effect,
 * the charge-hit zoom and the frozen-projectile post effect. Start caches the arena player and
 * boss pawns and subscribes to game events; OnHit routes hits to a freeze, the charge sequence,
 * the toxic effect and a shake. A charged sword hit moves a small state machine from None to
 * SwordChargeTransitionZoomIn, to SwordChargeFreeze when the focus camera arrives, to
 * SwordChargeEndPhase on the next camera change and back to None after one unscaled second. Update
 * also re-evaluates tension mode every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ParryFxSettings
{
	public FocusPointCameraSettings focusPointCameraSettings;
	public float timeScale = 0.8f;
}

[System.Serializable]
public class ChargeHitFxSettings
{
	public float timeScale;
	public FocusPointCameraSettings focusPointCameraSettings;
	public float radialBlurAmount = 0.1f;
}

[System.Serializable]
public class FuryFxSettings
{
	public FocusPointCameraSettings focusPointCameraSettings;
}

/// <summary>
/// Picked per hit context by TriggerTimeScaleFX: delay seconds pass before timeScale is requested,
/// for MCNormalfreezeDuration or MCChargeNotFullfreezeDuration when the player lands the hit,
/// NPCFreezeDuration otherwise; a perfect parry always uses MCNormalfreezeDuration.
/// </summary>
[System.Serializable]
public class HitTimeFreezeSettings
{
	public float delay = 0.1f;
	public float timeScale = 0.1f;
	public float MCNormalfreezeDuration = 0.1f;
	public float MCChargeNotFullfreezeDuration =  0.1f;
	public float NPCFreezeDuration = 0.1f;
}

/// <summary>
/// Seconds for ToxicFx to ramp intensity up, hold it at 1 and ramp it down.
/// </summary>
[System.Serializable]
public class HitToxicSettings
{
	public float _fadeIn = 0.5f;
	public float _duration = 4f;
	public float _fadeOut = 3f;
}

[System.Serializable]
public class CameraShakeSettings
{
	public float duration = 0.2f;
	public float amplitude = 1.0f;
	public float speed = 10.0f;
}

[System.Serializable]
public class CameraImpulseSettings
{
	public float amplitude = 10.0f;
	public float speed = 20.0f;
}

/// <summary>
/// Tension needs both fighters' HP ratios above 0 and at most hpRatioThreshold; disable blocks it
/// outright.
/// </summary>
[System.Serializable]
public class TensionModeSettings
{
	public HitTimeFreezeSettings hitTimeFreeze;
	public bool disable = false;
	public float hpRatioThreshold = 0.2f;
}

[System.Serializable]
public class FrozenModeeSettings
{
	public float fadeInDuration = 1f;
	public float fadeOutDuration = 1f;
}

public class FXManager : UnitySingleton<FXManager> 
{
	public HitTimeFreezeSettings hitNormalTimeFreeze;
	public HitTimeFreezeSettings hitGuardedTimeFreeze;
	public HitTimeFreezeSettings hitBoostTimeFreeze;
	public HitTimeFreezeSettings hitTensionTimeFreeze;
	public HitTimeFreezeSettings perfectParryTimeFreeze;
	public ChargeHitFxSettings chargeFxSettings;
	public ChargeHitFxSettings chargeBoostFxSettings;
	public ChargeHitFxSettings chargeTensionFxSettings;
	public HitToxicSettings toxicFxSettings;
	/// <summary>
	/// Enumerator of the running ToxicFx, kept so a new toxic hit can stop and restart it; ToxicFx
	/// clears it when it finishes.
	/// </summary>
	IEnumerator currentToxicFx = null;
	public CameraShakeSettings knockdownHitCameraShakeSettings;
	public CameraShakeSettings swordHitCameraShakeSettings;
	public CameraShakeSettings projectileHitCameraShakeSettings;
	public TensionModeSettings tensionModeSettings;
	public FuryFxSettings furyFxSettings;
	public FrozenModeeSettings frozenModeSettings;

	#region variable
	private State currentState {get;set;}

	private Pawn player{get;set;}
	private Pawn boss{get;set;}
	private float timer{get;set;}
	
	private bool _tensionMode = false;
	/// <summary>
	/// Raises TensionModeChange only on an actual change, so ResetVariables fires it only when
	/// tension was on.
	/// </summary>
	public bool tensionMode
	{
		get { return _tensionMode; }
		private set 
		{
			if (value != _tensionMode)
			{
				_tensionMode = value;
				GameEventManager.TensionModeChange(_tensionMode);
			}
		}
	}
	
	private bool _ccm = false;
	/// <summary>
	/// Chosen by OnChargeHit and read by Update for the blur fade; only a charge hit leads to
	/// SwordChargeFreeze, so it is set whenever that state is reached.
	/// </summary>
	private ChargeHitFxSettings currentChargeFxSettings{get;set;}
	
	private Coroutine frozenModeFadeCoroutine {get;set;}
	#endregion
	
	#region GAMEOVERLOOP
	
	private enum State
	{
		None,
		SwordChargeSlowMotion,
		SwordChargeTransitionZoomIn,
		SwordChargeFreeze,
		SwordChargeEndPhase, // Bridge between charge and parry
		Parry,
	}
	private enum HitFreezeContext
	{
		Normal,
		Tension,
		Boost,
		Guarded,
	}

	private enum HitFreezeType
	{
		Normal,
		ChargeNotFull,
	}
	
	void Start () 
	{
		ResetVariables();
		
		player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
		boss = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
		
		GameEventManager.OnHit += OnHit;
		GameEventManager.OnGameReset += OnGameReset;
		GameEventManager.OnCameraWillChange += OnCameraWillChange;
		GameEventManager.OnFocusPointCameraDestinationReached += OnFocusPointCameraDestinationReached;

		GameEventManager.OnBossFuryBegins += OnBossFuryBegins;
		GameEventManager.OnBossFuryEnds += OnBossFuryEnds;

		GameEventManager.OnProjectilesFrozen += OnProjectilesFrozen;
		
		GameEventManager.OnCloseCombatModeChange += OnCloseCombatModeChange;

		GameEventManager.OnPerfectParry += OnPerfectParry;
		
	}
	
	void OnDestroy()
	{
		GameEventManager.OnHit -= OnHit;
		GameEventManager.OnGameReset -= OnGameReset;
		GameEventManager.OnCameraWillChange -= OnCameraWillChange;
		GameEventManager.OnFocusPointCameraDestinationReached -= OnFocusPointCameraDestinationReached;
		
		GameEventManager.OnBossFuryBegins -= OnBossFuryBegins;
		GameEventManager.OnBossFuryEnds -= OnBossFuryEnds;

		GameEventManager.OnProjectilesFrozen -= OnProjectilesFrozen;

		GameEventManager.OnCloseCombatModeChange -= OnCloseCombatModeChange;

		GameEventManager.OnPerfectParry -= OnPerfectParry;

	}
	
	/// <summary>
	/// Puts the state machine back to None, stops any frozen-projectile fade and clears its post
	/// effect phase, and stops the toxic effect.
	/// </summary>
	void ResetVariables()
	{
		currentState = State.None;
		timer = 0;
		tensionMode = false;
		if(frozenModeFadeCoroutine != null)
		{
			StopCoroutine(frozenModeFadeCoroutine);
		}
		if(CameraManager.Instance.postFxTimeFreeze)
		{
			CameraManager.Instance.postFxTimeFreeze.phase = 0f;
		}
		StopToxicFx();
	}
	
	void OnGameReset()
	{
		ResetVariables();
	}
	
	/// <summary>
	/// Timers use unscaledDeltaTime so the slowed time scale of the charge effect does not stretch
	/// them; they pause while the game is paused or unfocused.
	/// </summary>
	void Update()
	{
		if (currentState == State.SwordChargeEndPhase && GameManager.Instance.gameSubState != GameSubState.Paused&& GameManager.Instance.gameSubState != GameSubState.NotFocused)
		{
			timer += Time.unscaledDeltaTime;
			if(timer >= 1)
			{
				timer = 0;
				currentState = State.None;
			}
		}

		if (currentState == State.SwordChargeFreeze && GameManager.Instance.gameSubState != GameSubState.Paused && GameManager.Instance.gameSubState != GameSubState.NotFocused)
		{
			timer += Time.unscaledDeltaTime;

			// Radial blur fades from the settings amount to 0 over freezeTime; with 0.1 and 0.5 s,
			// timer 0.25 gives ratio 0.5 and blur 0.05, and the clamp holds it at 0 afterwards.
			float ratio = (timer/currentChargeFxSettings.focusPointCameraSettings.freezeTime);
			ratio = Mathf.Clamp(ratio,0,1);
			float currentRadialBlurAmount = Mathf.Lerp(currentChargeFxSettings.radialBlurAmount,0,ratio);
			CameraManager.Instance.SetRadialBlur(currentRadialBlurAmount);
		}

		if (tensionMode)
		{
			if(!CheckTensionMode())
			{
				tensionMode = false;
			}
		}
		else if(CheckTensionMode())
		{
			tensionMode = true;
		}
	}

	/// <summary>
	/// With threshold 0.2, player at 0.15 and boss at 0.2 qualify; a ratio of 0 on either side does
	/// not, nor does anything while _ccm is false or either pawn is null.
	/// </summary>
	bool CheckTensionMode ()
	{
		bool comboChecker = false;

		// condition for tension mode
		if(_ccm && player != null && boss != null && !tensionModeSettings.disable &&
			player.damageable.GetCurrentHpRatio() <= tensionModeSettings.hpRatioThreshold && player.damageable.GetCurrentHpRatio() > 0 &&
			boss.damageable.GetCurrentHpRatio() <= tensionModeSettings.hpRatioThreshold && boss.damageable.GetCurrentHpRatio() > 0)
		{
			comboChecker = true;
		}
		return comboChecker;
	}
	
	/// <summary>
	/// Parried hits go to OnParry only. For other damaging sword hits between two pawns: when
	/// unguarded and the player or boss is in a sword charge attack, a charged hit starts the
	/// charge sequence and an uncharged one a ChargeNotFull freeze; otherwise a Normal freeze. The
	/// toxic check and camera shake run for every hit.
	/// </summary>
	void OnHit(HitResolution hitResolution)
	{
		if (hitResolution.parried)
		{
			OnParry(hitResolution);
		}
		else if(hitResolution.effectiveDamage != 0 && hitResolution.hitProperties.type == HitProperties.EHitType.Sword && hitResolution.instigatorPawnOwner != null && hitResolution.targetPawnOwner != null)
		{
			if (!hitResolution.guarded && (player.pawnStateController.currentState.IsSwordChargeAttack() || (boss != null && boss.pawnStateController.currentState.IsSwordChargeAttack())))
			{
				if (hitResolution.hitProperties.charged)
				{
					OnChargeHit(hitResolution);
				}
				else
				{
					TriggerTimeScaleFX(hitResolution, HitFreezeType.ChargeNotFull);
				}
			}
			else
			{
				TriggerTimeScaleFX(hitResolution, HitFreezeType.Normal);
			}
		}

		// The toxic screen effect plays only when the player is the damaged target.
		if(hitResolution.effectiveDamage != 0 && ( hitResolution.hitProperties.specialProperty & HitProperties.ESpecialProperty.Toxic ) != 0 &&
			hitResolution.targetPawnOwner != null && hitResolution.targetPawnOwner.IsPlayer())
		{
			TriggerToxicFx();
		}
		
		OnHitCamera(hitResolution);
	}

	void TriggerToxicFx()
	{
		if(currentToxicFx != null)
		{
			StopCoroutine(currentToxicFx);
		}
		currentToxicFx = ToxicFx();
		StartCoroutine(currentToxicFx);
	}

	void StopToxicFx()
	{
		if(currentToxicFx != null)
		{
			StopCoroutine(currentToxicFx);
		}
		CameraManager.Instance.toxicIntensity = 0;
	}

	/// <summary>
	/// Fade-in adds deltaTime/_fadeIn to the current intensity, so a restart mid-effect climbs from
	/// where it was and clamps at 1; with _fadeIn 0.5 at 60 fps that is about 0.033 a frame. A zero
	/// _fadeIn or _fadeOut skips its loop instead of dividing by zero.
	/// </summary>
	IEnumerator ToxicFx()
	{
		for(float t = 0 ; t < toxicFxSettings._fadeIn ; t += Time.deltaTime)
		{
			CameraManager.Instance.toxicIntensity = Mathf.Clamp(CameraManager.Instance.toxicIntensity + (Time.deltaTime/toxicFxSettings._fadeIn),0,1);
			yield return Yielders.EndOfFrame;
		}

		CameraManager.Instance.toxicIntensity = 1;

		yield return Yielders.WaitForSeconds(toxicFxSettings._duration);

		for(float t = 0; t < toxicFxSettings._fadeOut ; t += Time.deltaTime)
		{
			CameraManager.Instance.toxicIntensity = 1 - t/((float) toxicFxSettings._fadeOut);
			yield return Yielders.EndOfFrame;
		}

		CameraManager.Instance.toxicIntensity = 0;
		
		currentToxicFx = null;
	}

	public bool IsPlayingToxicFX()
	{
		return (currentToxicFx != null);
	}
	
	/// <summary>
	/// Priority is Guarded, then Boost, then Tension, else Normal.
	/// </summary>
	HitFreezeContext GetCurrentContext(HitResolution hitResolution)
	{
		HitFreezeContext currentContext = HitFreezeContext.Normal;
		if(hitResolution.guarded)
		{
			currentContext = HitFreezeContext.Guarded;
		}
		else if((hitResolution.hitProperties.specialProperty & HitProperties.ESpecialProperty.BoostAttack) != 0)
		{
			currentContext = HitFreezeContext.Boost;
		}
		else if(tensionMode)
		{
			currentContext = HitFreezeContext.Tension;
		}
		return currentContext;
	}
	
	/// <summary>
	/// Example: a player's normal hit in tension mode uses
	/// hitTensionTimeFreeze.MCNormalfreezeDuration; a hit with no instigator pawn gets no freeze.
	/// Each hit starts its own delay coroutine.
	/// </summary>
	void TriggerTimeScaleFX(HitResolution hitResolution, HitFreezeType hitType)
	{
		Pawn instigatorPawn = hitResolution.instigatorPawnOwner;
		if(instigatorPawn != null)
		{
			HitFreezeContext currentContext = GetCurrentContext(hitResolution);
			HitTimeFreezeSettings currentHitTimeFreezeSettings;
			if(currentContext == HitFreezeContext.Guarded)
			{
				currentHitTimeFreezeSettings = hitGuardedTimeFreeze;
			}
			else if(currentContext == HitFreezeContext.Normal)
			{
				currentHitTimeFreezeSettings = hitNormalTimeFreeze;
			}
			else if(currentContext == HitFreezeContext.Tension)
			{
				currentHitTimeFreezeSettings = hitTensionTimeFreeze;
			}
			else
			{
				currentHitTimeFreezeSettings = hitBoostTimeFreeze;
			}
				
			float freezeDuration;
			if(instigatorPawn.IsPlayer())
			{
				if(hitType == HitFreezeType.Normal)
				{
					freezeDuration = currentHitTimeFreezeSettings.MCNormalfreezeDuration;
				}
				else //HitFreezeType.ChargeNotFull
				{
					freezeDuration = currentHitTimeFreezeSettings.MCChargeNotFullfreezeDuration;
				}
			}
			else
			{
				freezeDuration = currentHitTimeFreezeSettings.NPCFreezeDuration;
			}
			StartCoroutine(DelayTimeScaleFx(currentHitTimeFreezeSettings.delay, currentHitTimeFreezeSettings.timeScale, freezeDuration));
		}
	}
	
	IEnumerator DelayTimeScaleFx(float delay, float timeScale, float duration) 
	{
		yield return Yielders.WaitForSeconds(delay);
		
		GameEventManager.RequestTimeScaleChange(timeScale, duration);
	}
	
	/// <summary>
	/// Needs damage and a target; knockdown wins over sword, and every other hit type uses the
	/// projectile shake.
	/// </summary>
	void OnHitCamera(HitResolution hitResolution)
	{
		if(hitResolution.effectiveDamage != 0 && hitResolution.targetPawnOwner != null)
		{
			if(hitResolution.hitProperties.isKnockdown)
			{
				CameraManager.Instance.RequestCameraShake(knockdownHitCameraShakeSettings);
			}
			else if(hitResolution.hitProperties.type == HitProperties.EHitType.Sword)
			{
				CameraManager.Instance.RequestCameraShake(swordHitCameraShakeSettings);
			}
			else
			{
				CameraManager.Instance.RequestCameraShake(projectileHitCameraShakeSettings);
			}
		}
	}
	
	/// <summary>
	/// Only advances a zoom already in progress, restarting the timer for the blur fade.
	/// </summary>
	void OnFocusPointCameraDestinationReached()
	{
		if (currentState == State.SwordChargeTransitionZoomIn)
		{
			currentState = State.SwordChargeFreeze;
			timer = 0;
		}
	}

	/// <summary>
	/// From SwordChargeFreeze it enters the one-second end phase; a camera change before the zoom
	/// arrives aborts to None and requests time scale 1 indefinitely. Both clear the radial blur.
	/// </summary>
	void OnCameraWillChange(CameraManager.CameraType nextCameraType)
	{
		if(currentState == State.SwordChargeFreeze)
		{
			timer = 0;
			currentState = State.SwordChargeEndPhase;
			
			CameraManager.Instance.SetRadialBlur(0);
		}
		else if(currentState == State.SwordChargeTransitionZoomIn)
		{
			currentState = State.None;
			
			CameraManager.Instance.SetRadialBlur(0);
			GameEventManager.RequestTimeScaleChange(1, TimeManager.indefiniteDuration);
		}
	}
	
	/// <summary>
	/// Picks tension first, then boost, unlike GetCurrentContext where boost beats tension. The
	/// slowed time scale is requested with indefinite duration; within this class only the
	/// aborted-zoom branch of OnCameraWillChange requests 1 again.
	/// </summary>
	void OnChargeHit(HitResolution hitResolution)
	{
		if(tensionMode)
		{
			currentChargeFxSettings = chargeTensionFxSettings;
		}
		else if((hitResolution.hitProperties.specialProperty & HitProperties.ESpecialProperty.BoostAttack) != 0)
		{
			currentChargeFxSettings = chargeBoostFxSettings;
		}
		else
		{
			currentChargeFxSettings = chargeFxSettings;
		}
		
		GameEventManager.RequestTimeScaleChange(currentChargeFxSettings.timeScale, TimeManager.indefiniteDuration);
		CameraManager.Instance.SetCameraFocusPoint(currentChargeFxSettings.focusPointCameraSettings);
		CameraManager.Instance.SetRadialBlur(currentChargeFxSettings.radialBlurAmount);
		
		currentState = State.SwordChargeTransitionZoomIn;
	}

	void OnPerfectParry()
	{
		StartCoroutine(DelayTimeScaleFx( perfectParryTimeFreeze.delay, perfectParryTimeFreeze.timeScale, perfectParryTimeFreeze.MCNormalfreezeDuration));
	}
	
	void OnParry(HitResolution hitResolution)
	{
	}

	private void OnCloseCombatModeChange(bool boolValue)
	{
		_ccm = boolValue;
	}

	/// <summary>
	/// Level settings, when present, override this component's fury focus camera settings.
	/// </summary>
	void OnBossFuryBegins(bool trueFuryPattern)
	{
		FocusPointCameraSettings settings;
		if(LevelSettingsManager.Instance.currentLevelSettings != null)
		{
			settings = LevelSettingsManager.Instance.currentLevelSettings.furyFocusPointCameraSettings;
		}
		else
		{
			settings = furyFxSettings.focusPointCameraSettings;
		}
		CameraManager.Instance.SetCameraFocusPoint(settings);
	}

	void OnBossFuryEnds()
	{

	}

	/// <summary>
	/// Any running fade is stopped and a new one starts from the current phase, so toggling
	/// mid-fade reverses smoothly; e.g. phase 0.4 with frozen off fades to 0 over fadeOutDuration.
	/// No fade starts when the phase is already at its target.
	/// </summary>
	void OnProjectilesFrozen(bool frozenOn)
	{
		if(frozenModeFadeCoroutine != null)
		{
			StopCoroutine(frozenModeFadeCoroutine);
		}
		if(frozenOn && CameraManager.Instance.postFxTimeFreeze.phase != 1f)
		{
			frozenModeFadeCoroutine = StartCoroutine(FrozenModeFade(CameraManager.Instance.postFxTimeFreeze.phase, 1f, frozenModeSettings.fadeInDuration));
		}
		else if(!frozenOn && CameraManager.Instance.postFxTimeFreeze.phase != 0f)
		{
			frozenModeFadeCoroutine = StartCoroutine(FrozenModeFade(CameraManager.Instance.postFxTimeFreeze.phase, 0f, frozenModeSettings.fadeOutDuration));
		}
	}

	/// <summary>
	/// Waits one frame first, then uses scaled deltaTime, so slow motion stretches the fade.
	/// Mathf.Lerp clamps ratio, so an overshooting last frame still lands exactly on toValue before
	/// the loop breaks.
	/// </summary>
	IEnumerator FrozenModeFade(float fromValue, float toValue, float duration)
	{
		float timer = 0f;
		yield return null;
		while(true)
		{
			timer += Time.deltaTime;
			float ratio = timer / duration;
			CameraManager.Instance.postFxTimeFreeze.phase = Mathf.Lerp(fromValue, toValue, ratio);
			if(ratio >= 1)
			{
				break;
			}
			yield return null;
		}
	}

}
#endregion
