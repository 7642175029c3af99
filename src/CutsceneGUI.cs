/*
 * Shows a cutscene skip prompt. The object is active only while the game state is a cutscene. Any
 * key, mouse or gamepad input reveals _view, and it hides again after _timeToScreen seconds of
 * real time. A skip press while the prompt is shown advances the game state and skips the cutscene
 * audio.
 */
using InControl;
using UnityEngine;

public class CutsceneGUI : MonoBehaviour
{
	public float _timeToScreen = 3f;

	private float _lastButtonPressed;

	public GameObject _view;

	private bool _show;

	private void Awake()
	{
		GameEventManager.OnChangeGameState += OnChangeGameState;
		// The static event subscription stays live while the object is inactive, so
		// OnChangeGameState can switch it back on.
		base.gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		GameEventManager.OnChangeGameState -= OnChangeGameState;
	}

	private void OnChangeGameState(GameState previous, GameState current)
	{
		if (GameManager.IsGameStateCutscene(current))
		{
			base.gameObject.SetActive(true);
			// Every cutscene starts with the prompt hidden.
			ShowView(false);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	private void Update()
	{
		if (UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen())
		{
			return;
		}
		// realtimeSinceStartup ignores timeScale; with the default 3, a prompt revealed at 10.0 s
		// hides at 13.0 s.
		if (_show && Time.realtimeSinceStartup - _lastButtonPressed >= _timeToScreen)
		{
			ShowView(false);
		}
		if (UnitySingleton<GameManager>.Instance.gameSubState != GameSubState.Paused && 
            UnitySingleton<GameManager>.Instance.gameSubState != GameSubState.Loading && 
            UnitySingleton<GameManager>.Instance.gameSubState != GameSubState.Transition && 
            UnitySingleton<GameManager>.Instance.gameSubState != GameSubState.NotFocused &&
			UnitySingleton<GameManager>.Instance.gameState != GameState.WingEndingCutscene)
		{
			// The 0.1 s gap keeps the same press that revealed the prompt from also skipping the
			// cutscene.
			if (_show && UnitySingleton<InputControlManager>.Instance.UISkipCutsceneWasPressed() && 
                Time.realtimeSinceStartup - _lastButtonPressed > 0.1f)
			{
				ShowView(false);
				GameEventManager.GoToNextGameState();
				UnitySingleton<SoundManager>.Instance.SkipCutscene();
			}
			else if (!_show && (
                Input.anyKey || 
                (UnitySingleton<InputControlManager>.Instance.currentInputDevice != null && 
				(UnitySingleton<InputControlManager>.Instance.currentInputDevice.LastChangeTick == InputManager.CurrentTick || 
                UnitySingleton<InputControlManager>.Instance.currentInputDevice.AnyButton.IsPressed || 
                UnitySingleton<InputControlManager>.Instance.currentInputDevice.AnyButton.WasReleased)) || 
                Input.GetMouseButton(0) || 
                Input.GetMouseButton(1) || 
                Input.GetMouseButton(2)))
			{
				// Each reveal restarts the hide timer.
				_lastButtonPressed = Time.realtimeSinceStartup;
				ShowView(true);
			}
		}
		else if (_show)
		{
			ShowView(false);
		}
	}

	private void ShowView(bool show)
	{
		_view.SetActive(show);
		_show = show;
	}
}
