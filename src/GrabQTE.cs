/*
 * Starts a grab QTE through the GrabManager singleton when the matched animation state triggers,
 * and ends it when the action ends. Both steps do nothing unless the transform is in the game
 * scene.
 */
using CinemaDirector;
using UnityEngine;

[CutsceneItem("Duels", "Grab QTE", new CutsceneItemGenre[] { CutsceneItemGenre.ActorItem })]
public class GrabQTE : AnimStateAction
{
    public GrabQTEProperties grabQTEProperties;

    public override void TriggerForUs(GameObject actor)
    {
        if (!Helper.IsInGameScene(base.transform))
        {
            return;
        }
        // Without properties no start is sent, yet EndForUs still calls GrabQTEEnd.
        if ((bool)grabQTEProperties)
        {
            UnitySingleton<GrabManager>.Instance.GrabQTEStart(grabQTEProperties);
        }
        else
        {
            Debug.LogWarning("OnGrabQTEStart cancelled because no GrabQTEProperties was provided");
        }
    }

    public override void EndForUs(GameObject actor)
    {
        if (!Helper.IsInGameScene(base.transform))
        {
            return;
        }
        UnitySingleton<GrabManager>.Instance.GrabQTEEnd();
    }
}
