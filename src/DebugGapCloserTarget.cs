/*
 * Holds a single public flag, startMovement, with no behaviour of its own.
 */
using DG.Tweening;
using UnityEngine;

public class DebugGapCloserTarget : MonoBehaviour
{
    public bool startMovement;
}
