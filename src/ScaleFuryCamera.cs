/*
 * Arena camera that supplies its own tag for the boss fake position.
 */
using UnityEngine;

public class ScaleFuryCamera : ArenaCamera
{

    protected override string GetTagForBossFakePosition()
    {
        return NORRELIAStrings.tagCameraArenaScaleFuryFakePosition;
    }
}
