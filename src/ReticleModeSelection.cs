/*
 * Keeps a two-entry selection counter in step with the reticle control mode in the input settings.
 * A change is either written immediately or held as pending data until the base class confirms or
 * reverts it.
 */
using UnityEngine;

/// <summary>
/// Two-entry selector: index 1 is Radial, anything else is Screen.
/// </summary>
public class ReticleModeSelection : SelectionSettingsHandler
{
    #region Settings
    protected override void OnSettingsReady()
    {
        _selectionCounter.CurrentIndex = SettingsManager.Instance.Data._inputSettings.ReticleMode == ReticleControlType.Radial ? 1 : 0;
        base.OnSettingsReady();
    }

    #region Settings
    private void OnDisable()
    {
        if (!GlobalGameManager.IsClosing)
            SettingsManager.Instance.SaveIfChanged();
    }

    protected override void OnIndexChanged(int index)
    {
        // In confirmation mode only the pending enum value is kept; the setting itself is written
        // later in OnConfirmModification.
        if (RequireConfirmation)
            _dataToConfirm = (index == 1 ? ReticleControlType.Radial : ReticleControlType.Screen);
        else
        { 
            SettingsManager.Instance.Data._inputSettings.ReticleMode = (index == 1 ? ReticleControlType.Radial : ReticleControlType.Screen);
            SettingsManager.Instance.NotifyChange();
        }

        base.OnIndexChanged(index);
    }

    protected override void OnConfirmModification()
    {
        SettingsManager.Instance.Data._inputSettings.ReticleMode = (ReticleControlType)_dataToConfirm;
        SettingsManager.Instance.NotifyChange();
    }

    protected override void OnRevertModification()
    {
        // Revert moves only the counter back to the stored mode; the settings are left untouched.
        _selectionCounter.CurrentIndex = SettingsManager.Instance.Data._inputSettings.ReticleMode == ReticleControlType.Radial ? 1 : 0;
    }
    #endregion Settings
    #endregion Settings
}
