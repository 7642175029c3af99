/*
 * Maps a selection counter to the audio subtitles flag, where index 0 means off and any higher
 * index means on. Each change is written and announced at once, without the confirmation path.
 */
using UnityEngine;

public class SubtitlesSelection : SelectionSettingsHandler
{
    #region Settings
    private void OnDisable()
    {
        if (!GlobalGameManager.IsClosing)
            SettingsManager.Instance.SaveIfChanged();
    }

    protected override void OnSettingsReady()
    {
        _selectionCounter.CurrentIndex = SettingsManager.Instance.Data._audioSettings.Subtitles ? 1 : 0;
        base.OnSettingsReady();
    }

    protected override void OnIndexChanged(int index)
    {
        SettingsManager.Instance.Data._audioSettings.Subtitles = index > 0;
        SettingsManager.Instance.NotifyChange();

        base.OnIndexChanged(index);
    }
    #endregion Settings
}
