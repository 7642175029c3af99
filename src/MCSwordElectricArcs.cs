/*
 * Shows electric arcs from a sword to the ground. While enabled, a self-restarting coroutine fires
 * a blast at short random intervals. Each blast takes a free LineRenderer and draws a three-point
 * arc from a random spot on the blade to a ground point for a random duration. Disabling the
 * object stops all coroutines and hides the glow, the arc and the lines.
 */
using System;
using System.Collections;
using UnityEngine;

public class MCSwordElectricArcs : MonoBehaviour
{
	/// <summary>
	/// Builds five wait times, each i times a fifth of the frequency range; with the defaults 0.1
	/// and 0.2, they are 0, 0.02, 0.04, 0.06 and 0.08 seconds.
	/// </summary>
	private void Awake()
	{
		float frequencyRange = this.maxFrequency - this.minFrequency;
		this.frequencies = new float[5];
		for (int i = 0; i < 5; i++)
		{
			this.frequencies[i] = (float)i * (frequencyRange / 5f);
		}
	}

	private void OnEnable()
	{
		this.SetActiveRenderers(true);
		this.DisableLineRenderers();
		if (this.swordStart == null || this.swordEnd == null)
		{
			return;
		}
		base.StartCoroutine(this.TriggerAndWait());
	}

	private void Update()
	{
		if (this.swordGlow == null || this.swordArc == null)
		{
			return;
		}
		this.swordGlow.material.SetColor("_TintColor", this.mainColor);
		this.swordArc.material.SetColor("_TintColor", this.mainColor);
	}

	private void OnDisable()
	{
		this.SetActiveRenderers(false);
		this.DisableLineRenderers();
		base.StopAllCoroutines();
	}

	private void SetActiveRenderers(bool value)
	{
		this.swordGlow.gameObject.SetActive(value);
		this.swordGlow.enabled = value;
		this.swordArc.enabled = value;
	}

	private void DisableLineRenderers()
	{
		for (int i = 0; i < this.lineRenderers.Length; i++)
		{
			if (this.lineRenderers[i] != null && this.lineRenderers[i].enabled)
			{
				this.lineRenderers[i].enabled = false;
			}
		}
	}

	/// <summary>
	/// Each run starts a fresh copy of itself after the wait, so the chain continues until
	/// StopAllCoroutines in OnDisable.
	/// </summary>
	private IEnumerator TriggerAndWait()
	{
		this.TriggerBlast();
		yield return Yielders.WaitForSeconds(this.frequencies[UnityEngine.Random.Range(0, this.frequencies.Length)]);
		base.StartCoroutine(this.TriggerAndWait());
		yield break;
	}

	/// <summary>
	/// Skips the blast when every line renderer is already in use by a running Blast.
	/// </summary>
	private void TriggerBlast()
	{
		int enabledLines = 0;
		for (int i = 0; i < this.lineRenderers.Length; i++)
		{
			if (this.lineRenderers[i].enabled)
			{
				enabledLines++;
			}
		}
		if (enabledLines >= this.lineRenderers.Length)
		{
			return;
		}
		this.groundAreaCenter = (this.swordStart.transform.position + this.swordEnd.transform.position) * 0.5f;
		this.groundAreaCenter.y = base.transform.position.y;
		float swordRandomValue = UnityEngine.Random.value;
		Vector3 swordPoint = Vector3.Lerp(this.swordStart.transform.position, this.swordEnd.transform.position, swordRandomValue);
		Vector2 discOffset = UnityEngine.Random.insideUnitCircle * this.groundAreaRadius;
		Vector3 groundPoint = this.groundAreaCenter + new Vector3(discOffset.x, 0f, discOffset.y);
		// The ray runs from the blade toward a random point in a disc of groundAreaRadius under
		// the sword midpoint, at this object's height, up to twice that radius on groundMask. On a
		// miss, the end point is the midpoint plus a random direction of radius length.
		Vector3 rayDirection = (groundPoint - swordPoint).normalized;
		RaycastHit hit;
		Physics.Raycast(swordPoint, rayDirection, out hit, this.groundAreaRadius * 2f, this.groundMask.value);
		if (hit.collider != null)
		{
			groundPoint = hit.point;
			this.groundAreaCenter.y = groundPoint.y;
		}
		else
		{
			groundPoint = (this.swordStart.transform.position + this.swordEnd.transform.position) * 0.5f + UnityEngine.Random.insideUnitSphere.normalized * this.groundAreaRadius;
		}
		for (int j = 0; j < this.lineRenderers.Length; j++)
		{
			if (!this.lineRenderers[j].enabled)
			{
				base.StartCoroutine(this.Blast(j, swordRandomValue, groundPoint, this.mainColor, UnityEngine.Random.Range(this.minDuration, this.maxDuration)));
				return;
			}
		}
	}

	private IEnumerator Blast(int lineIndex, float swordRandomValue, Vector3 groundPoint, Color color, float duration)
	{
		this.lineRenderers[lineIndex].enabled = true;
		Color clearColor = new Color(color.r, color.g, color.b, 0f);
		float timer = 0f;
		for (;;)
		{
			// timer reaches 1 after duration seconds. The middle vertex rises by timer units, and
			// the sword end is recomputed each frame so it follows the blade, while the ground end
			// stays fixed. blastCurve maps timer to the blend from clear to the colour.
			timer += Time.deltaTime * (1f / duration);
			Vector3 swordPoint = Vector3.Lerp(this.swordStart.transform.position, this.swordEnd.transform.position, swordRandomValue);
			this.lineRenderers[lineIndex].SetPosition(0, swordPoint);
			this.lineRenderers[lineIndex].SetPosition(1, (swordPoint + groundPoint) * 0.5f + Vector3.up * timer);
			this.lineRenderers[lineIndex].SetPosition(2, groundPoint);
			Color blastColor = Color.Lerp(clearColor, color, this.blastCurve.Evaluate(timer));
			this.lineRenderers[lineIndex].SetColors(blastColor, blastColor);
			if (timer > 1f)
			{
				break;
			}
			yield return null;
		}
		this.lineRenderers[lineIndex].enabled = false;
		yield break;
	}

	private void OnDrawGizmosSelected()
	{
	}

	public Transform swordStart;

	public Transform swordEnd;

	public LayerMask groundMask;

	public Renderer swordGlow;

	public Renderer swordArc;

	public LineRenderer[] lineRenderers;

	public float groundAreaRadius = 4f;

	public AnimationCurve blastCurve;

	public float minFrequency = 0.1f;

	public float maxFrequency = 0.2f;

	public float minDuration = 0.2f;

	public float maxDuration = 0.5f;

	public Color mainColor = Color.blue;

	private Vector3 groundAreaCenter;

	private float[] frequencies;
}
