/*
 * Animates a target marker made of three renderers, all tinted from colorOverPhase. A phase of 0
 * deactivates them. Any other phase makes the base and details layers spin every frame at their
 * own speeds. Phase also shrinks the details layer from 1.5 to 1 and the focus layer from 2 to
 * 0.5.
 */
using UnityEngine;

public class VFXMazeSniperTarget : MonoBehaviour {
	public Renderer baseRenderer;
	public Renderer detailsRenderer;
	public Renderer focusRenderer;

	public Gradient colorOverPhase;

	public float baseRotationSpeed 		= 20f;
	public float detailsRotationSpeed 	= 80f;

	public float yOffset = 0.25f;

	private float phase;

	void Update () {
		// Checked in every Update, so visibility follows the last phase set without SetPhase
		// toggling anything itself.
		if (phase <= 0f){
			EnableRenderers(false);
			return;
		} else {
			EnableRenderers(true);
		}

		baseRenderer.transform.Rotate(Vector3.up, Time.deltaTime * baseRotationSpeed);
		detailsRenderer.transform.Rotate(Vector3.up, Time.deltaTime * detailsRotationSpeed);
	}

	public void SetPosition(Vector3 _pos){
		// Lifts the marker by yOffset above the given point.
		transform.position = _pos + new Vector3(0f, yOffset, 0f);
	}

	// receives diameters
	public void SetRadius(float _radius){
		// The scale is twice the absolute input, so 0.5 gives a scale of 1 and -0.5 gives the
		// same.
		transform.localScale = Vector3.one * Mathf.Abs(_radius) * 2f;
	}

	public void SetPhase(float _phase){
		phase = Mathf.Clamp01(_phase);
		Color color = colorOverPhase.Evaluate(phase);
		
		// Reading .material gives each renderer its own material instance, so tinting one marker
		// leaves others that share the asset unchanged.
		baseRenderer.material.SetColor("_TintColor", color);
		detailsRenderer.material.SetColor("_TintColor", color);
		focusRenderer.material.SetColor("_TintColor", color);
		
		// At phase 0.5, both the details scale and the focus scale are 1.25.
		detailsRenderer.transform.localScale = Vector3.one * Mathf.Lerp(1.5f, 1f, phase);
		focusRenderer.transform.localScale = Vector3.one * Mathf.Lerp(2f, 0.5f, phase);
	}

	private void EnableRenderers(bool bActive){
		if (bActive == false){
			if (baseRenderer.gameObject.activeSelf){
				baseRenderer.gameObject.SetActive(false);
			}
			if (detailsRenderer.gameObject.activeSelf){
				detailsRenderer.gameObject.SetActive(false);
			}
			if (focusRenderer.gameObject.activeSelf){
				focusRenderer.gameObject.SetActive(false);
			}
		} else {
			if (!baseRenderer.gameObject.activeSelf){
				baseRenderer.gameObject.SetActive(true);
			}
			if (!detailsRenderer.gameObject.activeSelf){
				detailsRenderer.gameObject.SetActive(true);
			}
			if (!focusRenderer.gameObject.activeSelf){
				focusRenderer.gameObject.SetActive(true);
			}
		}
	}
}
