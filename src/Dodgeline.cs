/*
 * Draws a trail with a LineRenderer it creates itself. It adds a vertex each frame the object has
 * moved and drifts older vertices sideways so the trail spreads. StartLine resets and shows the
 * trail, and StopLine fades its colours to clear over half a second before hiding it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class Dodgeline : MonoBehaviour
{
	private void Start()
	{
		this.Init();
	}

	private void OnDisable()
	{
		base.StopAllCoroutines();
		// line is still null if the object is disabled before Start has run.
		if (this.line != null)
		{
			this.ClearLine();
		}
	}

	private void Init()
	{
		this.line = base.gameObject.AddComponent<LineRenderer>();
		this.line.shadowCastingMode = ShadowCastingMode.Off;
		this.line.receiveShadows = false;
		this.line.enabled = false;
		this.linePositions = new List<Vector3>(64);
		this.lineDirs = new List<Vector3>(64);
		this.lineForces = new List<float>(64);
	}

	private void Update()
	{
		// A negative stopLineTimer means no fade is running; StopLine sets it to 0.
		if (this.stopLineTimer >= 0f)
		{
			this.stopLineTimer += Time.deltaTime * 2f;
			Color color = Color.Lerp(this.startColor, Color.clear, this.stopLineTimer);
			Color color2 = Color.Lerp(this.endColor, Color.clear, this.stopLineTimer);
			this.line.SetColors(color, color2);
			if (this.stopLineTimer >= 1f)
			{
				this.ClearLine();
			}
		}
	}

	private void LateUpdate()
	{
		if (!this.hasStarted)
		{
			return;
		}
		this.UpdateLine();
	}

	private void UpdateLine()
	{
		if (base.transform.position != this.lastPoint)
		{
			this.line.SetVertexCount(this.currentLength);
			this.line.SetPosition(this.currentPoint, base.transform.position);
			Vector3 randomDirection = this.GetRandomDirection();
			float item = UnityEngine.Random.Range(0f, 1f);
			this.linePositions.Add(base.transform.position);
			this.lineDirs.Add(randomDirection);
			this.lineForces.Add(item);
			this.currentPoint++;
			this.currentLength++;
			this.lastPoint = base.transform.position;
		}
		if (this.linePositions.Count > 0)
		{
			this.MovePoints();
		}
	}

	private Vector3 GetRandomDirection()
	{
		Vector3 insideUnitSphere = UnityEngine.Random.insideUnitSphere;
		insideUnitSphere.y = 0f;
		return insideUnitSphere.normalized;
	}

	/// <summary>
	/// Needs Start to have run, since line and the point lists are created there. lastPoint is
	/// reset to the origin, so an object sitting exactly there adds no vertex until it moves.
	/// </summary>
	public void StartLine()
	{
		this.currentLength = 1;
		this.currentPoint = 0;
		this.lastPoint = Vector3.zero;
		this.line.SetVertexCount(this.currentLength);
		this.line.SetColors(this.startColor, this.endColor);
		this.line.SetWidth(this.startWidth, this.endWidth);
		this.line.material = this.material;
		this.linePositions.Clear();
		this.lineDirs.Clear();
		this.lineForces.Clear();
		this.stopLineTimer = -1f;
		this.line.enabled = true;
		this.hasStarted = true;
	}

	private void ClearLine()
	{
		this.hasStarted = false;
		this.line.enabled = false;
		this.stopLineTimer = -1f;
	}

	/// <summary>
	/// Every point but the newest drifts along its own random horizontal direction at force times
	/// speedAmplitude units per second; with a force of 0.5 and the default 2, that is 1 unit per
	/// second.
	/// </summary>
	private void MovePoints()
	{
		for (int i = 0; i < this.linePositions.Count - 1; i++)
		{
			this.linePositions[i] += this.lineDirs[i] * (this.lineForces[i] * this.speedAmplitude) * Time.deltaTime;
			this.line.SetPosition(i, this.linePositions[i]);
		}
	}

	public void StopLine()
	{
		this.stopLineTimer = 0f;
	}

	public Material material;

	public float speedAmplitude = 2f;

	public float startWidth = 0.2f;

	public float endWidth = 0.5f;

	public Color startColor = Color.blue;

	public Color endColor = Color.blue;

	private LineRenderer line;

	private int currentPoint;

	private int currentLength = 1;

	private float stopLineTimer = -1f;

	private Vector3 lastPoint;

	private List<Vector3> linePositions;

	private List<Vector3> lineDirs;

	private List<float> lineForces;

	private bool hasStarted;
}
