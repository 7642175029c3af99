/*
 * Drives a laser beam made of one renderer, a set of lights and a set of lens-flare particle
 * systems. SetColor stores a base color. SetPhase scales that color from clear toward full
 * strength and turns every part off at exactly 0. SetBeamLength and SetBeamEndSize place and scale
 * the beam's end transform. Start applies startColor, phase 0, length 1 and end size 2, in that
 * order.
 */
using UnityEngine;

public class VFXLaserFlare : MonoBehaviour {

	[System.Serializable]
	public class Beam {
		public Renderer	renderer;
		public Transform root, end;
		public float endSize;
		public float length;
	}

	private Color color;

	public Beam beam;

	public ParticleSystem[] lensflares;
	public Light[] lights;
	private ParticleSystem.EmissionModule[] emissionModules;
	private bool emissionModulesInitialized;

	/// <summary>
	/// Starts at 0.5, so the SetColor call in Start applies the start color at half strength until
	/// SetPhase(0) switches everything off.
	/// </summary>
	private float phase = 0.5f;

	public Color startColor = new Color(0f, 0.45f, 1f, 1f);

	void Start(){
		InitEmissionModulesIfNeeded();

		SetColor(startColor);
		SetPhase(0f);

		SetBeamLength(1f);
		SetBeamEndSize(2f);
	}

	public void SetBeamLength(float value){
		if (beam.length == value){
			return;
		}
		beam.length = value;
		beam.end.localPosition = new Vector3(0, 0, beam.length);
	}
	
	public void SetBeamEndSize(float value){
		if (beam.endSize == value){
			return;
		}
		beam.endSize = value;
		// Sizes below 1 become 1, so 0.5 scales the end to 1. The equality check above compares
		// the incoming value with this clamped value.
		beam.endSize = Mathf.Clamp(beam.endSize, 1f, float.PositiveInfinity);
		beam.end.localScale = Vector3.one * beam.endSize;
	}

	public void SetColor(Color value){
		if (color == value) {
			return;
		}
		
		color = value;
		// Lerping from clear multiplies every channel by phase, so the start color at phase 0.5
		// becomes (0, 0.225, 0.5, 0.5).
		Color c = Color.Lerp(Color.clear, color, phase);
		
		for (int i = 0; i < lights.Length; i++) {
			lights[i].color = c;
		}
		
		for (int i = 0; i < lensflares.Length; i++) {
			lensflares[i].startColor = c;
		}
		
		// Only in play mode, because reading .material makes a per-renderer copy of the material.
		if (beam.renderer != null && Application.isPlaying) {
			beam.renderer.material.color = c;
		}
	}

	private void InitEmissionModulesIfNeeded(){
		if (!emissionModulesInitialized){
			// Each EmissionModule refers back to its particle system, so these cached copies still
			// switch emission on that system.
			emissionModules = new ParticleSystem.EmissionModule[lensflares.Length];
			for (int i = 0; i < lensflares.Length; i++) {
				emissionModules[i] = lensflares[i].emission;
			}
			emissionModulesInitialized = true;
		}

	}

	public void SetPhase(float value) {
		// Outside play mode, phase changes are ignored.
		if (!Application.isPlaying) {
			return;
		}
		
		InitEmissionModulesIfNeeded();
		
		phase = value;
		
		// Only exactly 0 takes this branch; every other value goes through Color.Lerp, which
		// clamps phase to 0..1.
		if (phase == 0) {
			for (int i = 0; i < lights.Length; i++) {
				lights[i].enabled = false;
			}
			
			for (int i = 0; i < lensflares.Length; i++) {
				emissionModules[i].enabled = false;
			}
			
			if (beam.renderer != null) {
				beam.renderer.material.color = Color.clear;
				beam.renderer.enabled = false;
			}
			
			return;
		}
		
		Color c = Color.Lerp(Color.clear, color, phase);
		
		if (beam.renderer != null) {
			beam.renderer.enabled = true;
			beam.renderer.material.color = c;
		}
		
		for (int i = 0; i < lights.Length; i++) {
			Light light = lights[i];
			if (!light.enabled) {
				light.enabled = true;
			}
			light.color = c;
		}
		
		for (int i = 0; i < lensflares.Length; i++) {
			if (!emissionModules[i].enabled) {
				emissionModules[i].enabled = true;
			}
			lensflares[i].startColor = c;
		}
	}
}
