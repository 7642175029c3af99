/*
 * Binds a slider to the HUD position offset setting. While the slider is shown during Arena mode,
 * it also hides the listed objects and the pause menu blur. Enabling hides them only in Arena
 * mode, but disabling turns them and the blur back on whatever the mode. RestoreDefault goes
 * through the slider, so the default reaches the settings through OnValueChanged like any user
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDPositionSlider : MonoBehaviour
{
	public float _defaultValue;

	private Slider _slider;

	public PauseMenu _pauseMenu;

	public GameObject[] _deactivateInArena;

	private void Awake()
	{
		_slider = GetComponent<Slider>();
		if (SettingsManager.Instance.IsReady)
		{
			OnSettingsReady();
		}
		else
		{
			SettingsManager.Instance.OnSettingsReady += OnSettingsReady;
		}
	}

	private void OnEnable()
	{
		if (IsInArenaMode() && _deactivateInArena != null)
		{
			GameObject[] deactivateInArena = _deactivateInArena;
			foreach (GameObject gameObject in deactivateInArena)
			{
				if (gameObject != null)
				{
					gameObject.SetActive(false);
				}
			}
			if (_pauseMenu != null)
			{
				_pauseMenu.SetBlurActive(false);
			}
		}
	}

	private void OnSettingsReady()
	{
		SettingsManager.Instance.OnSettingsReady -= OnSettingsReady;
		_slider.value = SettingsManager.Instance.Data._graphicsSettings.HUDPositionOffset;
		// Listening starts after the stored offset is loaded, so the load itself is not treated as
		// a change.
		_slider.onValueChanged.AddListener(OnValueChanged);
	}

	private void OnDisable()
	{
		if (!GlobalGameManager.IsClosing)
		{
			SettingsManager.Instance.SaveIfChanged();
		}
		if (_deactivateInArena != null)
		{
			GameObject[] deactivateInArena = _deactivateInArena;
			foreach (GameObject gameObject in deactivateInArena)
			{
				if (gameObject != null)
				{
					gameObject.SetActive(true);
				}
			}
			if (_pauseMenu != null)
			{
				_pauseMenu.SetBlurActive(true);
			}
		}
	}

	private void OnDestroy()
	{
		if (_slider != null)
		{
			_slider.onValueChanged.RemoveListener(OnValueChanged);
		}
		else
		{
			Debug.LogError("_slider object is null in OnDestroy");
		}
	}

	private void OnValueChanged(float value)
	{
		if (value != SettingsManager.Instance.Data._graphicsSettings.HUDPositionOffset)
		{
			SettingsManager.Instance.Data._graphicsSettings.HUDPositionOffset = value;
			SettingsManager.Instance.NotifyChange();
		}
	}

	public void RestoreDefault()
	{
		_slider.value = _defaultValue;
	}

	private bool IsInArenaMode()
	{
		// During loading the game manager's state is not consulted, and arena mode counts as off.
		if (UnitySingleton<GlobalGameManager>.Instance.GlobalGameState == GlobalGameState.Loading)
		{
			return false;
		}
		return UnitySingleton<GameManager>.Instance.gameState == GameState.Arena;
	}
}
