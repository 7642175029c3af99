/*
 * Raises the static Closed event with the animator whenever a state carrying this behaviour exits;
 * one instance serves every animator.
 */
using System;
using UnityEngine;

[SharedBetweenAnimators]
public class UIMenuStateClose : StateMachineBehaviour
{
    public static event Action<Animator> Closed = null;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);

        if (Closed != null)
        {
            Closed(animator);
        }
    }
}
