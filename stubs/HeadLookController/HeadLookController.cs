// Stand-in for the Head Look Controller sample: holds the look target and the bending segments.
using System;
using UnityEngine;

[Serializable]
public class BendingSegment
{
    public Transform lastTransform;
}

public class HeadLookController : MonoBehaviour
{
    public BendingSegment[] segments = new BendingSegment[0];
    public Vector3 target = Vector3.zero;
}
