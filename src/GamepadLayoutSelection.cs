/*
 * Ties a selection counter to the gamepad layout setting, using the counter index directly as the
 * GamepadLayout value, and shows the current label inside localized text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamepadLayoutSelection : SelectionSettingsHandler
{
	public Text _text;

	public string _id;

	private void OnEnable()
	{
		OnLabelChanged(_selectionCounter.CurrentLabel);
	}

	private void OnDisable()
	{
		if (!GlobalGameManager.IsClosing)
		{
			SettingsManager.Instance.SaveIfChanged();
		}
	}

	protected override void OnSettingsReady()
	{
		_selectionCounter.CurrentIndex = (int)SettingsManager.Instance.Data._inputSettings.GamepadLayout;
		base.OnSettingsReady();
	}

	protected override void OnIndexChanged(int index)
	{
		SettingsManager.Instance.Data._inputSettings.GamepadLayout = (GamepadLayout)index;
		SettingsManager.Instance.NotifyChange();
		base.OnIndexChanged(index);
	}

	protected override void OnLabelChanged(string label)
	{
		// The localized text for _id is a format string whose {0} receives the counter label.
		_text.text = string.Format(UnitySingleton<LocalizationManager>.Instance.GetText(_id), label);
	}
}
