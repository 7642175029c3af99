/*
 * Labels one physical gamepad input with the action it performs under the current layout. On
 * enable and on each layout change it asks InputControlManager which action the input maps to. It
 * then sets the localization ID and the text color from the manager's values for that action.
 */
using InControl;
using UnityEngine;
using UnityEngine.UI;

public class UIPadLayoutInput : MonoBehaviour
{
	private UILocalizeText _loc;

	private Text _text;

	public UIPadLayoutManager _manager;

	public InputControlType _inputType;

	private UIPadActionType _actionType;

	private void Awake()
	{
		// Both components are cached here; UpdateInputType dereferences them without a null check.
		_loc = GetComponent<UILocalizeText>();
		_text = GetComponent<Text>();
	}

	private void OnEnable()
	{
		SettingsManager.Instance.Data._inputSettings.OnGamepadLayoutChanged += OnGamepadLayoutChanged;
		OnGamepadLayoutChanged(SettingsManager.Instance.Data._inputSettings.GamepadLayout);
	}

	private void OnDisable()
	{
		SettingsManager.Instance.Data._inputSettings.OnGamepadLayoutChanged -= OnGamepadLayoutChanged;
	}

	private void OnGamepadLayoutChanged(GamepadLayout layout)
	{
		_actionType = UnitySingleton<InputControlManager>.Instance.GetActionFromInput(layout, _inputType);
		UpdateInputType(_actionType);
	}

	public void UpdateInputType(UIPadActionType type)
	{
		_loc.ChangeID(_manager.GetActionLoc(type));
		_text.color = _manager.GetActionColor(type);
	}
}
