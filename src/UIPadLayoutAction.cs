/*
 * Keeps a pair of PS4 and Xbox button images for one action in step with the gamepad layout
 * setting. Both sprites are requested from the manager on enable and again on every layout change.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPadLayoutAction : MonoBehaviour
{
	public UIPadLayoutManager _manager;

	public UIPadActionType _actionType;

	public Image _ps4Img;

	public Image _xboxImg;

	private void OnEnable()
	{
		SettingsManager.Instance.Data._inputSettings.OnGamepadLayoutChanged += OnGamepadLayoutChanged;
		// Called directly so the images match the current layout without waiting for a change
		// event.
		OnGamepadLayoutChanged(SettingsManager.Instance.Data._inputSettings.GamepadLayout);
	}

	private void OnDisable()
	{
		SettingsManager.Instance.Data._inputSettings.OnGamepadLayoutChanged -= OnGamepadLayoutChanged;
	}

	private void OnGamepadLayoutChanged(GamepadLayout layout)
	{
		UpdateActionImages();
	}

	public void UpdateActionImages()
	{
		_ps4Img.sprite = _manager.GetInputSprite(_actionType, true);
		_xboxImg.sprite = _manager.GetInputSprite(_actionType, false);
	}
}
