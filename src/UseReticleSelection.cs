/*
 * Binds a two-entry selection counter to whether the reticle sets action direction: index 1 turns
 * it on, and any other index turns it off. With confirmation, the boolean is held as pending data
 * and written in OnConfirmModification. Without it, the setting is written and announced at once.
 */
using UnityEngine;

public class UseReticleSelection : SelectionSettingsHandler
{
    #region Settings
    protected override void OnSettingsReady()
    {
        _selectionCounter.CurrentIndex = SettingsManager.Instance.Data._inputSettings.UseReticleForActionDirection ? 1 : 0;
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
        if (RequireConfirmation)
            _dataToConfirm = (index == 1);
        else
        {
            SettingsManager.Instance.Data._inputSettings.UseReticleForActionDirection = (index == 1);
            SettingsManager.Instance.NotifyChange();
        }

        base.OnIndexChanged(index);
    }

    protected override void OnConfirmModification()
    {
        SettingsManager.Instance.Data._inputSettings.UseReticleForActionDirection = (bool)_dataToConfirm;
        SettingsManager.Instance.NotifyChange();
    }

    protected override void OnRevertModification()
    {
        // Revert resets only the counter to the stored value; the base clears the pending data
        // afterwards.
        _selectionCounter.CurrentIndex = SettingsManager.Instance.Data._inputSettings.UseReticleForActionDirection ? 1 : 0;
    }
    #endregion Settings
    #endregion Settings
}
