using UnityEngine;

/// <summary>
/// A chain of cubic Bezier curves through local control points (3 per curve plus the first),
/// with t running from 0 to 1 over the whole chain.
/// </summary>
public class BezierSpline : MonoBehaviour
{
    public Vector3[] points;

    /// <summary>Samples per curve used to find the closest time.</summary>
    public int closestTimeSamples = 50;

    public bool isValid
    {
        get { return points != null && points.Length >= 4; }
    }

    int CurveCount
    {
        get { return (points.Length - 1) / 3; }
    }

    /// <summary>The curve holding t, with t mapped into it.</summary>
    int CurveAt(ref float t)
    {
        int i;
        if (t >= 1f)
        {
            t = 1f;
            i = CurveCount - 1;
        }
        else
        {
            t = Mathf.Clamp01(t) * CurveCount;
            i = (int)t;
            t -= i;
        }
        return i * 3;
    }

    public Vector3 GetPoint(float t)
    {
        int i = CurveAt(ref t);
        float u = 1f - t;
        Vector3 p = u * u * u * points[i] + 3f * u * u * t * points[i + 1] + 3f * u * t * t * points[i + 2] + t * t * t * points[i + 3];
        return transform.TransformPoint(p);
    }

    public Vector3 GetDirection(float t)
    {
        int i = CurveAt(ref t);
        float u = 1f - t;
        Vector3 v = 3f * u * u * (points[i + 1] - points[i]) + 6f * u * t * (points[i + 2] - points[i + 1]) + 3f * t * t * (points[i + 3] - points[i + 2]);
        return transform.TransformDirection(v).normalized;
    }

    /// <summary>
    /// The t of the spline point closest to position, sampled then refined around the best sample.
    /// </summary>
    public float ClosestTimeOnBezier(Vector3 position)
    {
        int samples = closestTimeSamples * CurveCount;
        float bestT = 0f;
        float bestDistance = float.MaxValue;
        for (int i = 0; i <= samples; i++)
        {
            float t = (float)i / samples;
            float d = (GetPoint(t) - position).sqrMagnitude;
            if (d < bestDistance)
            {
                bestDistance = d;
                bestT = t;
            }
        }
        float step = 1f / samples;
        for (int k = 0; k < 10; k++)
        {
            step *= 0.5f;
            float before = Mathf.Clamp01(bestT - step), after = Mathf.Clamp01(bestT + step);
            float dBefore = (GetPoint(before) - position).sqrMagnitude, dAfter = (GetPoint(after) - position).sqrMagnitude;
            if (dBefore < bestDistance) { bestDistance = dBefore; bestT = before; }
            if (dAfter < bestDistance) { bestDistance = dAfter; bestT = after; }
        }
        return bestT;
    }
}
