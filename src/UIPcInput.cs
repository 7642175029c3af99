/*
 * Drives one keyboard rebinding row. The label shows the current binding of the configured action,
 * a click starts listening for a new key, and a GUI cancel or disabling the row stops listening.
 * While listening, the layout's cancel and delete prompts show as inactive and GUI module inputs
 * are off, and both are restored when listening ends.
 */
using InControl;
using UnityEngine;
using UnityEngine.UI;

public class UIPcInput : MonoBehaviour
{
	public InputControlManager.EBindableMCAction actionType;
	public UILocalizeText inputLabel;

	private UIControlKeyboardMenuGroup keyboardMenuGroup;
	private PlayerAction action;

	private string _uiEnterInput = "UI_PC_ENTER_INPUT";

	private void Awake()
	{
		// A null action leaves the row inert, because every handler checks it first.
		action = UnitySingleton<InputControlManager>.Instance.GetKeyboardMcAction(actionType);
		keyboardMenuGroup = GetComponentInParent<UIControlKeyboardMenuGroup>();

		if (action != null)
		{
			UpdateText();
		}
	}

	private void OnEnable()
	{
		if (action != null)
		{
			UpdateText();
		}

		GameEventManager.OnUpdatePlayerActionBinding += OnUpdateActionBinding;
	}

	private void OnDisable()
	{
		GameEventManager.OnUpdatePlayerActionBinding -= OnUpdateActionBinding;

		// Stopping here keeps the action from staying in listening mode after the row is hidden,
		// and restores the menu inputs this row turned off.
		if (action != null && action.IsListeningForBinding)
		{
			action.StopListeningForBinding();
			keyboardMenuGroup.OnBindingListeningCancel();
			DisableMenuInputs(false);
		}
	}

	private void Update()
	{
		if (action != null && action.IsListeningForBinding && UnitySingleton<InputControlManager>.Instance.GUICancelWasPressed())
		{
			action.StopListeningForBinding();
			UpdateText();

			keyboardMenuGroup.OnBindingListeningCancel();

			DisableMenuInputs(false);
		}
	}

	public void OnClick()
	{
		if (action != null && !action.IsListeningForBinding)
		{
			action.ListenForBinding();
			// This also reaches this row's OnUpdateActionBinding, which switches the label to the
			// enter-input prompt and plays the Options sound; because listening has started, it
			// leaves inputs disabled.
			GameEventManager.UpdatePlayerActionBinding(action, true);

			keyboardMenuGroup.OnBindingListeningStart();

			DisableMenuInputs(true);
		}
	}

	private void OnUpdateActionBinding(PlayerAction concernedAction, bool playSound)
	{
		if (action != null && action == concernedAction)
		{
			UpdateText();

			if (playSound)
			{
				UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Options);
			}

			// Inputs come back only for an update that arrives after listening has ended.
			if (!action.IsListeningForBinding)
			{
				DisableMenuInputs(false);
			}
		}
	}

	private void UpdateText()
	{
		if (!action.IsListeningForBinding)
		{
			inputLabel.ChangeID(UnitySingleton<InputControlManager>.Instance.GetKeyboardMcActionInputBindingDescription(action));
		}
		else
		{
			inputLabel.ChangeID(_uiEnterInput);
		}
	}

	private void DisableMenuInputs(bool disable)
	{
		GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Cancel, disable ? UIMenuInputLayout.EInputState.Inactive : UIMenuInputLayout.EInputState.Normal);
		GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Delete, disable ? UIMenuInputLayout.EInputState.Inactive : UIMenuInputLayout.EInputState.Normal);

		// The GUI module toggle is skipped when the InputControlManager singleton is not
		// available.
		if (UnitySingleton<InputControlManager>.IsAvailable())
		{
			UnitySingleton<InputControlManager>.Instance.EnableGUIModuleInputs(!disable);
		}
	}
}
