/// <summary>
/// Saves pending settings when disabled unless the game is closing; its other overrides only
/// forward to the base class or do nothing, so no setting is stored here.
/// </summary>
public class PS4VSyncSelection : SelectionSettingsHandler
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
    }

    protected override void OnIndexChanged(int index)
    {
        base.OnIndexChanged(index);
    }

    protected override void OnConfirmModification()
    {
    }

    protected override void OnRevertModification()
    {
    }
}
