/*
 * Saves the current state of the Animator's first layer and plays that state again on game reset.
 * Playback time is not captured.
 */
using UnityEngine;

public class ResetAnimationMecanim : ResetComponent
{
    private Animator    _animator;
    private int         _hashCode;

    private AnimationClip _clip;
    private float _time;
    private bool _isPlaying;

    #region GameEvents

    protected override void OnGameReset()
    {
        // Plays the saved state hash with no layer or time given.
        _animator.Play(_hashCode);

        base.OnGameReset();
    }

    protected override void OnSaveState()
    {
        _animator           = GetComponent<Animator>();
        // fullPathHash identifies the state on layer 0 only, so other layers are not snapshotted.
        _hashCode           = _animator.GetCurrentAnimatorStateInfo(0).fullPathHash;

        base.OnSaveState();
    }

    #endregion
}
