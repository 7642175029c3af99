/*
 * Binds a UI toggle directly to Unity's vSyncCount: it reads the value in Start and sets 1 or 0 as
 * the toggle changes, bypassing the settings manager.
 */
using UnityEngine;

public class VSyncToggle : ToggleSettingsHandler
{
    private void Start()
    {
        toggle.isOn = QualitySettings.vSyncCount == 1;
    }

    protected override void OnValueChanged(bool value)
    {
        base.OnValueChanged(value);
        QualitySettings.vSyncCount = (value ? 1 : 0);
    }
}
