using HutongGames.PlayMaker;

/// <summary>
/// Sets the on/off state of the player path guide
/// </summary>
[ActionCategory(ActionCategory.Editor)]
[Tooltip("Set Player Guide Path state")]
public class PMSetPlayerPathGuideState : FsmStateAction {
    public bool autoPathMoveEnable;

    public override void OnEnter() {
        base.OnEnter();
        // Pending blocks guidance, so enabling the guide clears it; reset to false on game reset
        // and state change.
        PathNavigationManager.pending = !autoPathMoveEnable;
    }
}
