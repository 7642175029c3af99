/*
 * While switched on and while the sibling bone component's controller value is -1, makes an energy
 * renderer flicker: every half second phase eases to a random value in [minPhase, maxPhase], and
 * alpha alternates between 0 and a random level in [minAlpha, maxAlpha].
 */
using UnityEngine;

public class GuardianEnergyRendererBlink : MonoBehaviour
{
	public float minPhase;
	public float maxPhase;

	public float minAlpha;
	public float maxAlpha;

	private GuardianEnergyRenderer energyRenderer;
	private GuardianEnergyRendererBone energyRendererBone;
	private bool on;
	private float phaseTimer = -1;
	private float alphaTimer = -1;
	private bool alphaOn = true;

	void Start()
	{
		energyRenderer = GetComponent<GuardianEnergyRenderer>();
		energyRendererBone = GetComponent<GuardianEnergyRendererBone>();
	}

	public void TurnOn(bool _on)
	{
		on = _on;
		if (on)
		{
			alphaOn = true;
			// Timers at -1 make the first active Update pick a phase and an alpha right away.
			phaseTimer = -1;
			alphaTimer = -1;
		}
	}

	void Update()
	{
		if (on && energyRendererBone.GetControllerValue() == -1)
		{
			phaseTimer -= Time.deltaTime;
			if (phaseTimer < 0)
			{
				energyRenderer.SetPhase(Random.Range(minPhase, maxPhase), 0.2f);
				phaseTimer = 0.5f;
			}

			alphaTimer -= Time.deltaTime;
			if (alphaTimer < 0)
			{
				float targetAlpha = (alphaOn ? 0 : Random.Range(minAlpha, maxAlpha));
				energyRenderer.SetAlpha(targetAlpha, 0.05f);
				// alphaOn is read before it flips, so dark stretches last 0.1–1 s and lit ones
				// only 0.05–0.1 s.
				alphaTimer = (alphaOn ? Random.Range(0.1f, 1f) : Random.Range(0.05f, 0.1f));
				alphaOn = !alphaOn;
			}
		}
	}

}
