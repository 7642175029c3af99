/*
 * Each Execute flips the static flag DebugDodgeDestination.DebugDodgeDestinationActive, and
 * IsEnabled reads that same flag, so the command's enabled state always matches the current
 * toggle.
 */
using UnityEngine;

public class ActivateDodgeDestinationDebug : DebugCommand
{
    public ActivateDodgeDestinationDebug() : base(5001)
    {
    }

    public override string GetDisplayName()
    {
        return "Enable/Disable Dodge debug";
    }

    public override void Execute()
    {
        DebugDodgeDestination.DebugDodgeDestinationActive = !DebugDodgeDestination.DebugDodgeDestinationActive;
    }

    public override bool Activable()
    {
        return true;
    }

    public override bool IsEnabled()
    {
        return DebugDodgeDestination.DebugDodgeDestinationActive;
    }

    public override bool Bindable()
    {
        return true;
    }
}
