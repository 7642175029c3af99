/*
 * Cutscene action that starts event eventID on the given owner when the action begins and stops
 * the same event when it ends; with no owner it does nothing.
 */
using UnityEngine;

using CinemaDirector;

[CutsceneItem("Duels", "Hash Event", CinemaGlobalSettings.NotPlayable)]
public class CineDirHashEvent : CinemaActorAction
{
    public int eventID;
    public GameplayObjectOwner owner;
    public override void Trigger(GameObject Actor)
    {
        if(owner!=null)
            owner.PlayEvent(eventID);
    }

    public override void End(GameObject Actor)
    {
        if (owner != null)
            owner.StopEvent(eventID);
    }
}
