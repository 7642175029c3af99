/*
 * In play mode, once the base checks pass and GrabManager is available, sets its
 * transitionToCombat2D flag; this class never resets it.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Duels", "Set Combat2D", CinemaGlobalSettings.NotPlayable)]
public class SetCombat2DAnimStateEvent : AnimStateEvent
{
    public override void TriggerForUs(GameObject actor)
    {
        if (Application.isPlaying && GrabManager.IsAvailable())
        {
            GrabManager.Instance.transitionToCombat2D = true;
        }
    }
}
