/*
 * Once the base checks pass, sets the actor's local position and its local rotation from Euler
 * angles in degrees. There is no play-mode check, so it also applies in the editor.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Duels", "Set Local Transform", CinemaGlobalSettings.NotPlayable)]
public class SetLocalTransformAnimStateEvent : AnimStateEvent
{
    public Vector3 Position;
    public Vector3 Rotation;

    public override void TriggerForUs(GameObject actor)
    {
        if (actor != null)
        {
            actor.transform.localPosition = Position;
            actor.transform.localRotation = Quaternion.Euler(Rotation);
        }
    }
}
