/*
 * Holds renderers for a gate model and a soft volume, and stores a phase value set through
 * SetPhase.
 */
using UnityEngine;

public class VFXGateRenderer : MonoBehaviour
{
	public Renderer gateModel;
	public Renderer gateSoftVolume;

	private float phase;

	public void SetPhase(float value)
	{
		if (value == phase)
			return;

		phase = value;
	}
}
