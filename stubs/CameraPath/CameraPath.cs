// Stand-in for Camera Path 3: a path through control points (local to its object) that gives a position, direction
// and rotation at a percentage, and the animator that plays it.
using System.Collections.Generic;
using UnityEngine;

public class CameraPath : MonoBehaviour
{
    public List<Vector3> points = new List<Vector3>();

    /// <summary>
    /// The library uses ignoreNormalisation to choose how a percentage maps along its curve; here
    /// it is ignored, and the path is straight segments between points, each given an equal share
    /// of the percentage.
    /// </summary>
    public Vector3 GetPathPosition(float percentage, bool ignoreNormalisation = false)
    {
        if (points.Count == 0) return transform.position;
        float f = Mathf.Clamp01(percentage) * (points.Count - 1);
        int i = Mathf.Min((int)f, Mathf.Max(points.Count - 2, 0));
        var p = points.Count == 1 ? points[0] : Vector3.Lerp(points[i], points[i + 1], f - i);
        return transform.TransformPoint(p);
    }

    public Vector3 GetPathDirection(float percentage, bool normalisePercent = true)
    {
        const float step = 0.001f;
        var d = GetPathPosition(percentage + step) - GetPathPosition(percentage - step);
        return d.sqrMagnitude > 0f ? d.normalized : transform.forward;
    }

    public Quaternion GetPathRotation(float percentage, bool ignoreNormalisation) => Quaternion.LookRotation(GetPathDirection(percentage));
}

public class CameraPathAnimator : MonoBehaviour
{
    public bool playOnStart = true;
    /// <summary>Seconds one run of the path lasts.</summary>
    public float animationTime = 10f;
    public Transform animationObject;
    public bool isPlaying { get; private set; }
    public float currentPercentage { get; private set; }

    void Start() { if (playOnStart) Play(); }

    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
    public void Seek(float percentage) { currentPercentage = Mathf.Clamp01(percentage); Place(); }

    void Update()
    {
        if (!isPlaying) return;
        currentPercentage = animationTime > 0f ? Mathf.Min(1f, currentPercentage + Time.deltaTime / animationTime) : 1f;
        Place();
        if (currentPercentage >= 1f) isPlaying = false;
    }

    void Place()
    {
        var path = GetComponent<CameraPath>();
        if (path == null || animationObject == null) return;
        animationObject.position = path.GetPathPosition(currentPercentage);
        animationObject.rotation = path.GetPathRotation(currentPercentage, false);
    }
}
