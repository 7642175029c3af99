/// <summary>
/// Button that opens the engagement screen for a profile change on Click. Its two user-change
/// handlers each remove both handlers from the XboxOneUserManager, so whichever fires first ends
/// the wait. A change to a non-null user opens the screen once, guarded by
/// _goingToEngagementScreen.
/// </summary>
public class XBoxSelectProfileButton : UnityEngine.MonoBehaviour
{
    bool _goingToEngagementScreen;
    
    public void Click()
    {
        UnitySingleton<GlobalGameManager>.Instance.GoToEngagementScreen(EngagementPopupType.ProfileChange);
    }

    void OnXboxOneUserChange(Users.User currentUser)
    {
        UnitySingleton<XboxOneUserManager>.Instance.OnXboxOneUserChange -= OnXboxOneUserChange;
        UnitySingleton<XboxOneUserManager>.Instance.OnXboxOneUserDidntChange -= OnXboxOneUserDidntChange;

        if(!_goingToEngagementScreen && currentUser != null)
        {
            _goingToEngagementScreen = true;
            UnitySingleton<GlobalGameManager>.Instance.GoToEngagementScreen(EngagementPopupType.ProfileChange);
        }
    }

    void OnXboxOneUserDidntChange(Users.User currentUser)
    {
        UnitySingleton<XboxOneUserManager>.Instance.OnXboxOneUserChange -= OnXboxOneUserChange;
        UnitySingleton<XboxOneUserManager>.Instance.OnXboxOneUserDidntChange -= OnXboxOneUserDidntChange;
    }
}
