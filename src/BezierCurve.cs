using UnityEngine;

/// <summary>
/// Curve asset shared by animated objects; points are offsets from the user's position.
/// </summary>
public class BezierCurve : ScriptableObject
{
	/// <summary>
	/// Bezier Curve point, the origin (p0) is the object that use this curve
	/// </summary>
	public Vector3 p1, p2, p3;

	/// <summary>
	/// speed rate of the animation, optional for a gameplay component that use position evaluation of bezier curve, but useful for AnimatedTransform
	/// </summary>
	public float speedRate;

    /// <summary>
    /// Extreme object angle
    /// </summary>
    public Vector3 startRotation;
}
