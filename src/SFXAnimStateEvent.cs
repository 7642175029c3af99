/*
 * Once the base checks pass and SoundManager is available, posts a sound event on the actor's root
 * bone, or on the actor itself when it has no IGSPawn.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Duels", "SFX", CinemaGlobalSettings.NotPlayable)]
public class SFXAnimStateEvent : AnimStateEvent
{
    public AkEventReference soundEvent;
    private Transform _rootBone;

    public override void Initialize(GameObject Actor)
    {
        base.Initialize(Actor);
        _rootBone = Actor.transform;

        IGSPawn pawn = Actor.GetComponent<IGSPawn>();
        if(pawn != null)
            _rootBone = pawn.rootBone;
    }

    public override void TriggerForUs(GameObject actor)
    {
        if (SoundManager.IsAvailable() && _rootBone)
        {
            SoundManager.Instance.PostEvent(soundEvent, _rootBone.gameObject);
        }
    }
}
