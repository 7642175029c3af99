/*
 * Reports a boss stance change, passing stance as both arguments. It skips this only when the
 * actor sits under an IGSActorHandler that is not a cutscene handler and the scene is a game
 * scene.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Duels", "Pawn Stance", CinemaGlobalSettings.NotPlayable)]
public class SetStanceAnimStateEvent : AnimStateEvent
{
    public int stance;

    public override void TriggerForUs(GameObject actor)
    {
        IGSActorHandler handler = actor.GetComponentInParent<IGSActorHandler>();

        if (handler == null || handler.isCutsceneHandler || !Helper.IsInGameScene())
        {
            GameEventManager.BossStanceChanged(stance, stance);
        }
    }
}
