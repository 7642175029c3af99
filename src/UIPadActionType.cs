/// <summary>
/// Actions available in player controls.
/// </summary>
public enum UIPadActionType
{
    /// <summary>
    /// NONE is 0 and is the value of an unassigned action.
    /// </summary>
    NONE = 0,
    MOVE,
    SHOOT,
    SLASH,
    DODGE,
    PARRY,
    CHARGEDSHOT
}
