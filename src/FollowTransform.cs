/*
 * Cutscene action that moves the actor to TransformToFollow's world position on trigger and on
 * every update, then zeroes that transform's local position. On end it returns the actor to the
 * position TransformToFollow had at trigger time.
 */
using UnityEngine;

using CinemaDirector;

[CutsceneItem("Transform", "Follow Transform", CinemaGlobalSettings.Playable, CinemaGlobalSettings.Scenes)]
public class FollowTransform : CinemaActorAction
{

    public Transform TransformToFollow;
    public Vector3 initialPosition;

    public override void Trigger(GameObject Actor)
    {
        initialPosition = TransformToFollow.position;
        Follow(Actor);
    }

    public override void UpdateTime(GameObject Actor, float runningTime, float deltaTime)
    {
        Follow(Actor);
    }

    public override void End(GameObject Actor)
    {
        Actor.transform.position = initialPosition;
        TransformToFollow.localPosition = Vector3.zero;
    }

    private void Follow(GameObject Actor)
    {
        Actor.transform.position = TransformToFollow.position;
        TransformToFollow.localPosition = Vector3.zero;
    }
}
