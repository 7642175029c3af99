/*
 * Routes the parent pawn's animator root motion: position deltas go into the controller's frame
 * accumulator through ExecuteRootMotionMove, while rotation deltas are applied to the pawn
 * transform immediately.
 */
using UnityEngine;
#pragma warning disable 618

public class PawnRootMotionController : MonoBehaviour
{
    Pawn pawn;
    public bool disabled = false;
    public bool ignoreNextOnAnimatorMove = false;

    // Use this for initialization
    void Awake()
    {
        pawn = GetComponentInParent<Pawn>();
        GameEventManager.OnGameReset += OnGameReset;
    }

    void OnDestroy()
    {
        GameEventManager.OnGameReset -= OnGameReset;
    }

    void OnGameReset()
    {
        disabled = false;
    }

    void OnAnimatorMove()
    {
        // disabled stays set until a game reset; ignoreNextOnAnimatorMove skips exactly one update
        // and then clears itself.
        if (disabled) return;

        if (ignoreNextOnAnimatorMove)
        {
            ignoreNextOnAnimatorMove = false;
            return;
        }

        Vector3 translateVector = pawn.animator.deltaPosition;
        pawn.pawnController.ExecuteRootMotionMove(translateVector);

        Quaternion deltaRotation = pawn.animator.deltaRotation;
        if (!deltaRotation.Equals(Quaternion.identity))
            pawn.transform.rotation = pawn.transform.rotation * deltaRotation;
    }
}
