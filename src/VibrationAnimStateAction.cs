/*
 * Adds vibrationSettings to the VibrationManager singleton on every cutscene time update, once the
 * animation state has matched at trigger and the application is playing.
 */
using System;
using CinemaDirector;
using UnityEngine;

[CutsceneItem("Duels", "Vibration Action", new CutsceneItemGenre[] { CutsceneItemGenre.ActorItem })]
public class VibrationAnimStateAction : AnimStateAction
{
    public Vector2 vibrationSettings;

    public override void UpdateTime(GameObject Actor, float runningTime, float deltaTime)
    {
        if (forUs && Application.isPlaying)
        {
            UnitySingleton<VibrationManager>.Instance.AddFrameVibration(vibrationSettings);
        }
    }
}
