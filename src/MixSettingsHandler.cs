/// <summary>
/// Maps the selection counter index directly to the audio MixSettings enum, storing each change and
/// flagging it for saving. Both overrides call the base method before doing their own work.
/// </summary>
public class MixSettingsHandler : SelectionSettingsHandler
{
    private void OnDisable()
    {
        if (!GlobalGameManager.IsClosing)
        {
            SettingsManager.Instance.SaveIfChanged();
        }
    }

    protected override void OnSettingsReady()
    {
        base.OnSettingsReady();
        _selectionCounter.CurrentIndex = (int)SettingsManager.Instance.Data._audioSettings.Mix;
    }

    protected override void OnIndexChanged(int index)
    {
        base.OnIndexChanged(index);
        SettingsManager.Instance.Data._audioSettings.Mix = (SettingsManager.AudioDuelsSettings.MixSettings)index;
        SettingsManager.Instance.NotifyChange();
    }
}
