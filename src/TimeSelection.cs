/*
 * Links a three-entry selection counter to the time display mode in the graphics settings and to
 * the hits display flag set alongside it. Index 0 is No with hits hidden, while 1 is Walkthrough
 * and 2 is Session, both with hits shown. Changes are written and announced at once.
 */
using UnityEngine;

    public class TimeSelection : SelectionSettingsHandler
{
    #region Settings
    private void OnDisable()
    {
        if (!GlobalGameManager.IsClosing)
            SettingsManager.Instance.SaveIfChanged();
    }

    protected override void OnSettingsReady()
    {
        // Any mode other than the three listed falls back to index 0.
        switch (SettingsManager.Instance.Data._graphicsSettings.DisplayTime)
        {
            case SettingsManager.GraphicDuelsSettings.TimeMode.No:
                _selectionCounter.CurrentIndex = 0;
                break;
            case SettingsManager.GraphicDuelsSettings.TimeMode.Walkthrough:
                _selectionCounter.CurrentIndex = 1;
                break;
            case SettingsManager.GraphicDuelsSettings.TimeMode.Session:
                _selectionCounter.CurrentIndex = 2;
                break;
            default:
                _selectionCounter.CurrentIndex = 0;
                break;
        }

        base.OnSettingsReady();
    }

    protected override void OnIndexChanged(int index)
    {
        // An index outside 0 to 2 changes neither value, but still triggers NotifyChange and the
        // base handler.
        switch (index)
        {
            case 0:
                SettingsManager.Instance.Data._graphicsSettings.DisplayTime = SettingsManager.GraphicDuelsSettings.TimeMode.No;
                // Hits are hidden only together with the No time mode; the other two modes turn
                // them on.
                SettingsManager.Instance.Data._graphicsSettings.DisplayHits = false;
                break;
            case 1:
                SettingsManager.Instance.Data._graphicsSettings.DisplayTime = SettingsManager.GraphicDuelsSettings.TimeMode.Walkthrough;
                SettingsManager.Instance.Data._graphicsSettings.DisplayHits = true;
                break;
            case 2:
                SettingsManager.Instance.Data._graphicsSettings.DisplayTime = SettingsManager.GraphicDuelsSettings.TimeMode.Session;
                SettingsManager.Instance.Data._graphicsSettings.DisplayHits = true;
                break;
        }
        SettingsManager.Instance.NotifyChange();

        base.OnIndexChanged(index);
    }
    #endregion Settings
}
