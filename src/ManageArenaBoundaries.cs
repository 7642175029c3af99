/*
 * Toggles the arena boundaries through ArenaBoundariesManager and is constructed with KeyCode.B.
 * It is activable only while that manager exists, and its enabled state mirrors the manager's
 * Enabled flag.
 */
using UnityEngine;

public class ManageArenaBoundaries : DebugCommand
{
    public ManageArenaBoundaries() : base(5000, KeyCode.B)
    {
    }

    public override string GetDisplayName()
    {
        return "Enable/Disable ArenaBoundaries";
    }

    public override void Execute()
    {
        if (UnitySingleton<ArenaBoundariesManager>.IsAvailable())
        {
            UnitySingleton<ArenaBoundariesManager>.Instance.ToggleBoundaries();
        }
    }

    public override bool Activable()
    {
        return UnitySingleton<ArenaBoundariesManager>.IsAvailable();
    }

    public override bool IsEnabled()
    {
        // Availability is checked first, so Instance is never requested when no manager exists.
        return UnitySingleton<ArenaBoundariesManager>.IsAvailable() && UnitySingleton<ArenaBoundariesManager>.Instance.Enabled;
    }

    public override bool Bindable()
    {
        return true;
    }
}
