#if UNITY_EDITOR
using UnityEditor;
#endif
using System.Collections;
using UnityEngine;

public class FuryManager : UnitySingleton<FuryManager>
{
	[Header("Debug")]
	public bool updateTweakablesInEditor = false;
	public float currentFuryLerp = 0;

	private bool furyIsInit = false;
	private float lerpValue = 0;
	private FurySettings.Guardian currentFurySetup = null;
	private int currentFuryIndex = -1;

	private string activeBossPawnName
	{
		get
		{
			if(!UnitySingleton<PawnManager>.IsAvailable())
			{
				return string.Empty;
			}
			if (PawnManager.Instance.GetBossPawn(GameState.Arena) == null)
			{
				return null;
			}
			return PawnManager.Instance.GetBossPawn(GameState.Arena).pawnName;
		}
	}
	private AIPawnController aiPawnController
	{
		get
		{
			if(!UnitySingleton<PawnManager>.IsAvailable())
			{
				return null;
			}
			if (PawnManager.Instance.GetBossPawn(GameState.Arena) == null)
			{
				return null;
			}
			return PawnManager.Instance.GetBossPawn(GameState.Arena).aiPawnController;
		}
	}

	private IEnumerator Start()
	{
		yield return Yielders.EndOfFrame;
		InitFury(false);
	}

	private void OnEnable()
	{
		StartCoroutine(OnEnableDelayed());
	}

	private IEnumerator OnEnableDelayed()
	{
		yield return Yielders.WaitForSeconds(1);

		GameEventManager.OnBossFuryBegins += HandleOnBossFuryBegins;
		GameEventManager.OnBossFuryEnds += HandleOnBossFuryEnds;

		GameEventManager.OnRequestChangeGameState += HandleOnRequestChangeGameState;
		GameEventManager.OnGameReset += HandleOnGameReset;

		GameState currentOrNextGameState = GameManager.Instance.gameState;
		if (currentOrNextGameState == GameState.None)
		{
			if (GlobalGameManager.Instance.CurrentGameMode == GameMode.Practice || GlobalGameManager.Instance.CurrentGameMode == GameMode.Speedrun)
			{
				currentOrNextGameState = GameState.Arena;
			}
			else
			{
				currentOrNextGameState = GameManager.Instance.initialGameState;
			}
		}
		HandleOnRequestChangeGameState (currentOrNextGameState);
	}

	private void OnDisable()
	{
		StopAllCoroutines();

		GameEventManager.OnBossFuryBegins -= HandleOnBossFuryBegins;
		GameEventManager.OnBossFuryEnds -= HandleOnBossFuryEnds;

		GameEventManager.OnRequestChangeGameState -= HandleOnRequestChangeGameState;
		GameEventManager.OnGameReset -= HandleOnGameReset;
	}

	private void HandleOnGameReset()
	{
		InitFury();
	}

	private void HandleOnRequestChangeGameState(GameState gameState)
	{
		if (aiPawnController == null)
		{
			return;
		}
		if (gameState == GameState.Arena)
		{
			aiPawnController.OnPhaseChanged += HandleOnPhaseChanged;
		}
		else
		{
			aiPawnController.OnPhaseChanged -= HandleOnPhaseChanged;
			if(!furyIsInit)
			{
				InitFury();
			}
			if(UseFuryTag()) return;			
			StopAllCoroutines();
			StartCoroutine(FuryTransition(false));
		}
	}

	private bool UseFuryTag()
	{
		return currentFurySetup == null || !currentFurySetup.ignoreFuryTag;
	}

	private void HandleOnPhaseChanged(int phaseCount)
	{
		if(!furyIsInit)
		{
			InitFury();
		}
		if(UseFuryTag()) return;
		phaseCount += 1;
		if(phaseCount == currentFurySetup.GetFuryPhase())
		{
			StopAllCoroutines();
			StartCoroutine(FuryTransition(true));
		}
		else
		{
			StopAllCoroutines();
			StartCoroutine(FuryTransition(false));
		}
	}

	private void HandleOnBossFuryBegins (bool trueFuryPattern)
	{
		if(!furyIsInit)
		{
			InitFury();
		}
		if(!UseFuryTag()) return;
		if(!trueFuryPattern) return;

		StopAllCoroutines();
		StartCoroutine(FuryTransition(true));
	}

	private  void HandleOnBossFuryEnds()
	{
		if(!UseFuryTag()) return;
		StopAllCoroutines();
		StartCoroutine(FuryTransition(false));
	}
		
	public void InitFury(bool stopCoroutines = true)
	{
		if(stopCoroutines)
		{
			StopAllCoroutines();
		}
		
		InitFurySetup();
		SetFuryLerp(0);
	}

	private void InitFurySetup()
	{
		furyIsInit = false;

		if(!GotTweakablesReference())
		{
			return;
		}
		
		if(SkyboxManager.Instance != null)
		{
			SkyboxManager.Instance.SetFurySettings(currentFuryIndex);
		}
		if(MainDirectionalLightManager.Instance != null)
		{
			MainDirectionalLightManager.Instance.SetFurySettings(currentFuryIndex);
		}
		if(AmbientManager.Instance != null)
		{
			AmbientManager.Instance.SetFurySettings(currentFuryIndex);
		}
		furyIsInit = true;
	}

	private bool GotTweakablesReference()
	{
		if(PawnManager.Instance.GetBossPawn(GameState.Arena) == null)
		{
			return false;
		}

		currentFuryIndex = -1;
		string bossPawnName = activeBossPawnName;
		
		for(int i = 0; i < Tweakables.instance.vfxSettings.furySettings.guardians.Length; i++)
		{
			if (bossPawnName == Tweakables.instance.vfxSettings.furySettings.guardians[i].pawnName)
			{
				currentFuryIndex = i;
			}
		}
		
		if(currentFuryIndex > -1)
		{
			currentFurySetup = Tweakables.instance.vfxSettings.furySettings.guardians[currentFuryIndex].ShallowCopy();
			return true;
		}
		
		if(currentFurySetup == null || !currentFurySetup.ignoreFury)
		{
			Debug.LogWarning("Can't find Fury Settings for " + bossPawnName);
		}
		return false;
	}

	private IEnumerator FuryTransition(bool bActive)
	{
		if(!furyIsInit || currentFurySetup.ignoreFury) yield break;

		float tempLerp = lerpValue;

		while((tempLerp > 0 && !bActive) || (tempLerp < 1 && bActive))
		{
			tempLerp += Time.unscaledDeltaTime * (bActive ? 1 : -1 ) * (1 / (bActive ? currentFurySetup.defaultSetup.fadeDuration : currentFurySetup.furySetup.fadeDuration));
			SetFuryLerp(tempLerp);
			yield return null;
		}
	}

	public void SetFuryLerp(float _lerpValue = 0)
	{
		if(_lerpValue == lerpValue)
		{
			return;
		}
		lerpValue = Mathf.Clamp01(_lerpValue);
		currentFuryLerp = lerpValue;

		if (SkyboxManager.Instance != null)
		{
			SkyboxManager.Instance.SetFuryLerp(lerpValue);
		}
		if (MainDirectionalLightManager.Instance != null)
		{
			MainDirectionalLightManager.Instance.SetFuryLerp(lerpValue);
		}
		if (AmbientManager.Instance != null)
		{
			AmbientManager.Instance.SetFuryLerp(lerpValue);
		}
	}
}
