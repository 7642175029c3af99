/*
 * Saves the legacy Animation's clip, its playback time and whether it was playing, and restores
 * all three on game reset.
 */
using UnityEngine;

public class ResetAnimationLegacy : ResetComponent
{
    private AnimationClip _clip;
    private float _time;
    private bool _isPlaying;

    #region GameEvents

    protected override void OnGameReset()
    {
        // Stopping first clears the current playback, so the saved time is set on a stopped clip
        // before any restart.
        GetComponent<Animation>().Stop();
        GetComponent<Animation>().clip = _clip;
        // The saved clip must not be null, because its name indexes the clip's AnimationState here
        // and when saving.
        GetComponent<Animation>()[_clip.name].time = _time;
        if (_isPlaying) GetComponent<Animation>().Play();

        base.OnGameReset();
    }

    protected override void OnSaveState()
    {
        _clip           = GetComponent<Animation>().clip;
        _time           = GetComponent<Animation>()[_clip.name].time;
        _isPlaying      = GetComponent<Animation>().isPlaying;

        base.OnSaveState();
    }

    #endregion
}
