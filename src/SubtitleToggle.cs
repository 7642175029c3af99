/*
 * Mirrors the audio subtitles flag onto a UI toggle in both directions: toggling writes the flag,
 * and SubtitlesChanged from the settings updates the toggle.
 */
using UnityEngine;

public class SubtitleToggle : ToggleSettingsHandler
{
    #region Settings
    protected override void OnSettingsReady()
    {
        base.OnSettingsReady();

        // Setting isOn raises the toggle's onValueChanged when the value differs, which writes the
        // same value back through OnValueChanged.
        toggle.isOn = SettingsManager.Instance.Data._audioSettings.Subtitles;
        SettingsManager.Instance.Data._audioSettings.SubtitlesChanged += OnSubtitlesChanged;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (!GlobalGameManager.IsClosing)
            SettingsManager.Instance.Data._audioSettings.SubtitlesChanged -= OnSubtitlesChanged;
    }

    private void OnSubtitlesChanged(bool newValue)
    {
        toggle.isOn = newValue;
    }

    protected override void OnValueChanged(bool value)
    {
        base.OnValueChanged(value);

        SettingsManager.Instance.Data._audioSettings.Subtitles = value;
    }
    #endregion Settings
}
