/*
 * Draws a two-point LineRenderer between two viewport positions given as 0 to 1 ratios of the
 * parent camera's view. It recomputes both points in each LateUpdate, after objects have moved for
 * the frame.
 */
using UnityEngine;

public class ScreenDebugLine : MonoBehaviour
{
    public Vector2 startRatio;
    public Vector2 endRatio;

    private LineRenderer lineRenderer { get; set; }
    private Camera cam { get; set; }

	private void Start ()
    {
        lineRenderer = GetComponent<LineRenderer>();
        cam = GetComponentInParent<Camera>();
	}
	
	private void LateUpdate ()
    {
        if (lineRenderer && cam)
        {
            lineRenderer.SetVertexCount(2);
            // Placing the points 0.01 past the near plane keeps them from landing exactly on the
            // clipping plane.
            float nearClip = cam.nearClipPlane + 0.01f;

            Vector3 start = cam.ViewportToWorldPoint(new Vector3(startRatio.x, startRatio.y, nearClip));
            Vector3 end = cam.ViewportToWorldPoint(new Vector3(endRatio.x, endRatio.y, nearClip));

            lineRenderer.SetPosition(0, start);
            lineRenderer.SetPosition(1, end);
	    }
    }
}
