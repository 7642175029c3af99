/*
 * Draws a sniper shot between two points as a straight main line, drifting smoky lines and an
 * impact effect at the end point. Trigger restarts a coroutine that sets up positions once and
 * then, each frame, advances a 0 to 1 phase that drives the main line's color and width and pushes
 * the smoky points outward. Once the phase passes 1 it hides the renderers.
 */
using UnityEngine;
using System.Collections;

public class VFXSniperShotRenderer : MonoBehaviour {

	public LineRenderer mainLineRenderer;
	public AnimationCurve mainLineWidth;
	public Gradient mainLineColors;

	[System.Serializable]
	public class SmokyLines
	{
		public LineRenderer lineRenderer;

		private Vector3[] positions;
		private Vector3[] directions;

		public void Init(Vector3 startPoint, Vector3 endPoint, int pointCount)
		{
			lineRenderer.SetVertexCount(pointCount);
			positions = new Vector3[pointCount];
			directions = new Vector3[pointCount];

			for (int i = 0; i < pointCount; i++)
			{
				// Points are spaced at i / pointCount, so the last one stops one step short of
				// endPoint: 4 points sit at 0, 0.25, 0.5 and 0.75 of the way.
				positions[i] = Vector3.Lerp(startPoint, endPoint, (float)i / pointCount);
				lineRenderer.SetPosition(i, positions[i]);

				directions[i] = Random.onUnitSphere;
			}
		}

		public void Push(float speed)
		{
			// Starting at 1 keeps the first point at the start while the others drift by speed ×
			// deltaTime each frame.
			for (int i = 1; i < positions.Length; i++)
			{
				positions[i] += directions[i] * Time.deltaTime * speed;
				lineRenderer.SetPosition(i, positions[i]);
			}
		}
	}

	public SmokyLines[] smokyLines;

	public VFXTimeline vfxImpact;

	private Vector3 _startPoint;
	private Vector3 _endPoint;
	private Vector3 _direction;

	private int smokyPointsCount;

	[Range(1f, 5f)]
	public float smokePointsSpacing = 2f;
	public float smokeAmplitude = 4f;

	void OnEnable()
	{
		// Renderers stay hidden until a shot is triggered.
		EnableRenderers(false);
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	public void Trigger(Vector3 startPoint, Vector3 endPoint, float duration = 0.5f)
	{
		// Stops any shot in progress, so a new trigger restarts from phase 0.
		StopAllCoroutines();
		StartCoroutine(ProcessSniperShot(startPoint, endPoint, duration));
	}

	private void InitProcessSniperShot(Vector3 startPoint, Vector3 endPoint)
	{
		_startPoint = startPoint;
		_endPoint = endPoint;
		_direction = (_endPoint - _startPoint).normalized;

		EnableRenderers (true);
		StartExplosion ();
		InitLines();
	}

	private IEnumerator ProcessSniperShot(Vector3 startPoint, Vector3 endPoint, float duration = 1f)
	{
		InitProcessSniperShot(startPoint, endPoint);

		float timer = 0f;
		while (timer < 1f)
		{
			timer += Time.deltaTime * (1f / duration);
			SetPhase(timer);

			yield return null;
		}

		EnableRenderers (false);
	}

	private void StartExplosion()
	{
		if (vfxImpact == null)
		{
			return;
		}

		if (vfxImpact.isPlaying)
		{
			vfxImpact.HardStop();
		}

		// The impact faces back along the shot, toward the start point.
		vfxImpact.transform.forward = -_direction;
		vfxImpact.transform.position = _endPoint;
		vfxImpact.Play(false);
	}

	private void InitLines()
	{
		// Init main line
		mainLineRenderer.SetPosition(0, _startPoint);
		mainLineRenderer.SetPosition(1, _endPoint);

		// Init smoky lines
		smokyPointsCount = (int)(Vector3.Distance(_startPoint, _endPoint) / smokePointsSpacing);
		if (smokyLines != null && smokyLines.Length > 0)
		{
			for (int i = 0; i < smokyLines.Length; i++)
			{
				smokyLines[i].Init(_startPoint, _endPoint, smokyPointsCount);
			}
		}
	}

	private void SetPhase(float phase = 0f)
	{
		// Set main line params
		Color c = mainLineColors.Evaluate(phase);
		// The phase samples both the gradient and the width curve; the smoky lines share the main
		// line's color.
		float w = mainLineWidth.Evaluate(phase);

		if (mainLineRenderer != null)
		{
			mainLineRenderer.SetColors(c, c);
			mainLineRenderer.SetWidth(w, w);
		}

		// Set smoky lines params
		if (smokyLines != null && smokyLines.Length > 0)
		{ 
			for (int i = 0; i < smokyLines.Length; i++)
			{
				smokyLines[i].Push(smokeAmplitude);
				smokyLines[i].lineRenderer.SetColors(c, c);
			}
		}		
	}

	private void EnableRenderers(bool bActive)
	{
		if (vfxImpact != null)
		{
			// While active, the impact is unparented so it stays at the end point in world space;
			// hiding puts it back under this object.
			vfxImpact.transform.parent = bActive ? null : transform;
		}
		if (mainLineRenderer != null)
		{
			mainLineRenderer.enabled = bActive;
		}
		if (smokyLines != null && smokyLines.Length > 0)
		{
			for (int i = 0; i < smokyLines.Length; i++)
			{
				smokyLines[i].lineRenderer.enabled = bActive;
			}
		}
	}
}
