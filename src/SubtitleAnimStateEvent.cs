/*
 * In play mode, once the base checks pass, shows a subtitle in one of two ways. Normally it posts
 * a subtitle sound event on the actor's root bone. For work-in-progress dialog, it waits
 * _delayBefore seconds, then posts the localized text for _stay.
 */
using UnityEngine;
using CinemaDirector;
using System.Collections;

[CutsceneItem("Duels", "Subtitle", CinemaGlobalSettings.NotPlayable)]
public class SubtitleAnimStateEvent : AnimStateEvent
{
    public AkEventReference _stEvent;
    public bool _wipSubtitle;
    [Tooltip("Use for wip subtitle instead of subtitle event")]
    public PMVoiceSpeekDebug.DialogInfo _dialog;
    private Transform _rootBone;

    public override void Initialize(GameObject Actor)
    {
        base.Initialize(Actor);
        // Falls back to the actor itself when it has no IGSPawn; TriggerForUs posts the subtitle
        // event on this object.
        _rootBone = Actor.transform;

        IGSPawn pawn = Actor.GetComponent<IGSPawn>();
        if (pawn != null)
            _rootBone = pawn.rootBone;
    }
    
    public override void TriggerForUs(GameObject actor)
    {
        if (!Application.isPlaying)
        {
            return;
        }

        if (!_wipSubtitle)
        {
            SoundManager.Instance.PostSubtitleEvent(_stEvent.ID, _rootBone.gameObject);
        }
        else
        {
            StartCoroutine(ShowWipDialog());
        }
    }

    IEnumerator ShowWipDialog()
    {
        yield return new WaitForSeconds(_dialog._delayBefore);
        SubtitlesManager.Instance.PostSubtitle(
            LocalizationManager.Instance.GetText(_dialog._dialogID),
            _dialog._stay);
    }
}
