/*
 * Moves the graphics-settings language to the next entry in the localization manager's language
 * list, wrapping after the last one, then calls NotifyChange so settings listeners see the new
 * value.
 */
using UnityEngine;

public class ChangeDisplayedLanguage : DebugCommand
{
    public ChangeDisplayedLanguage() : base(4000, KeyCode.J) { }

    public override string GetDisplayName()
    {
        return string.Format("Change displayed language");
    }

    public override void Execute()
    {
        int i = UnitySingleton<LocalizationManager>.Instance.Languages.IndexOf(SettingsManager.Instance.Data._graphicsSettings.Language);

        // A language missing from the list (index -1) is treated as index 0, so it becomes the
        // second entry; with three languages, index 2 wraps to 0.
        if (i < 0)
        {
            i = 0;
        }

        i = (i + 1) % UnitySingleton<LocalizationManager>.Instance.Languages.Count;

        SettingsManager.Instance.Data._graphicsSettings.Language = UnitySingleton<LocalizationManager>.Instance.Languages[i];
        SettingsManager.Instance.NotifyChange();
    }

    public override bool Bindable()
    {
        return true;
    }

    public override DebugState AvailableState()
    {
        return DebugState.InGame | DebugState.MainMenu;
    }
}
