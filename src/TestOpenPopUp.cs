/*
 * Opens a Standalone popup with fixed test texts and ok/cancel labels, passing null after each
 * label, from the game or the main menu.
 */
using UnityEngine;

public class TestOpenPopUp : DebugCommand
{
    public TestOpenPopUp() : base(4000 /* Prio */, KeyCode.N /*Key*/) { }

    public override string GetDisplayName()
    {
        return string.Format("Test Open Pop Up");
    }

    public override void Execute()
    {
        UnitySingleton<UIPopupManager>.Instance.OpenPopup("title", "do I work", "ok", null,"cancel",null,UIPopupManager.PopUpType.Standalone);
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
