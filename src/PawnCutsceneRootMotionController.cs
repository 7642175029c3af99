/*
 * Applies the Animator's root motion to the parent transform on each animation update, adding the
 * position delta and composing any non-identity rotation delta.
 */
using UnityEngine;
using DG.Tweening;
#pragma warning disable 618

public class PawnCutsceneRootMotionController : MonoBehaviour
{
    Transform t;
    Animator animator;

    // Use this for initialization
    void Awake()
    {
        t = transform.parent;
        animator = GetComponent<Animator>();
    }

    void OnAnimatorMove()
    {
        t.position += animator.deltaPosition;

        Quaternion deltaRotation = animator.deltaRotation;
        if (!deltaRotation.Equals(Quaternion.identity))
            t.rotation = t.rotation * deltaRotation;
    }
}
