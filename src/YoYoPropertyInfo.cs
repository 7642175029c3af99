/*
 * Speed-curve property that adds a flag for going back to the pawn.
 */
using UnityEngine;

public class YoYoPropertyInfo : SpeedCurvePropertyInfo {

    public bool goBackToPawn;
}
