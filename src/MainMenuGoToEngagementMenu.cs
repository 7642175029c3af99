/// <summary>
/// Does the same as InGameGoToEngagementMenu: it opens the engagement screen for ProfileChange when
/// a GlobalGameManager exists. It is offered only in the main menu, and IsEnabled is fixed at
/// false.
/// </summary>
public class MainMenuGoToEngagementMenu : DebugCommand
{
    public MainMenuGoToEngagementMenu() : base (5002) {}

    public override string GetDisplayName ()
    {
        return "Go to engagement menu";
    }

    public override void Execute()
    {
        if (UnitySingleton<GlobalGameManager>.IsAvailable())
        {
            UnitySingleton<GlobalGameManager>.Instance.GoToEngagementScreen(EngagementPopupType.ProfileChange);
        }
    }

    public override bool Activable()
    {
        return true;
    }

    public override bool IsEnabled()
    {
        return false;
    }

    public override bool Bindable()
    {
        return true;
    }

    public override DebugState AvailableState()
    {
        return DebugState.MainMenu;
    }
}
