/*
 * Drives a menu group's open and close through Animator triggers. Each transition finishes when
 * the Opened or Closed event from the animator states reports this group's own Animator. Those
 * events are static and shared by every group, so each callback compares the Animator before
 * ending the transition.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class UIAnimatorMenuGroup : UIMenuGroup
{
    Animator _animator;

    int lastState = 0;

    readonly int _openHash = Animator.StringToHash("Open");
    readonly int _closeHash = Animator.StringToHash("Close");

    public override void Awake()
    {
        base.Awake();

        _animator = GetComponent<Animator>();

        UIMenuStateOpen.Opened += OnStateOpened;
        UIMenuStateClose.Closed += OnStateClosed;
    }

    void OnDestroy()
    {
        UIMenuStateOpen.Opened -= OnStateOpened;
        UIMenuStateClose.Closed -= OnStateClosed;
    }

    protected override void OnOpenStart()
    {
        base.OnOpenStart();

        _animator.SetTrigger(_openHash);
    }

    protected override void OnCloseStart()
    {
        base.OnCloseStart();

        _animator.SetTrigger(_closeHash);
    }

    void OnStateOpened(Animator animator)
    {
        if(_animator == animator)
            OnOpenEnd();
    }

    void OnStateClosed(Animator animator)
    {
        if (_animator == animator)
            OnCloseEnd();
    }
}
