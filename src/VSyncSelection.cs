/*
 * Maps a two-entry selection counter to the VSync count in the graphics settings, with 0 for off
 * and 1 for on. Changes are written immediately or go through the base class's pending confirm and
 * revert path.
 */
using UnityEngine;

public class VSyncSelection : SelectionSettingsHandler
{
    #region Settings
    private void OnDisable()
    {
        if (!GlobalGameManager.IsClosing)
            SettingsManager.Instance.SaveIfChanged();
    }

    protected override void OnSettingsReady()
    {
        int vsync = SettingsManager.Instance.Data._graphicsSettings.VSync;

        // Stored counts above 1 are shown as the on entry; for example, 2 selects index 1.
        if (vsync > 1)
            vsync = 1;

        _selectionCounter.CurrentIndex = vsync;
        base.OnSettingsReady();
    }

    protected override void OnIndexChanged(int index)
    {
        // Indices other than 0 and 1 leave the setting alone but still reach the base handler.
        if (index >= 0 && index < 2)
        {
            if (RequireConfirmation)
                _dataToConfirm = (index == 0 ? 0 : 1);
            else
            {
                SettingsManager.Instance.Data._graphicsSettings.VSync = (index == 0 ? 0 : 1);
                SettingsManager.Instance.NotifyChange();
            }
        }

        base.OnIndexChanged(index);
    }

    protected override void OnConfirmModification()
    {
        SettingsManager.Instance.Data._graphicsSettings.VSync = (int)_dataToConfirm;
        SettingsManager.Instance.NotifyChange();
    }

    protected override void OnRevertModification()
    {
        _selectionCounter.CurrentIndex = SettingsManager.Instance.Data._graphicsSettings.VSync;
    }
    #endregion Settings
}
