/*
 * Builds a stand-alone copy of originalSkmr's object and fills every material slot with
 * opticCamoMaterial. It places the copy as a sibling of the original, with the same local
 * transform values, so it sits on top of it. It then cross-fades between the original and the
 * copy. Transition (0..1) decides which of the two renderers is enabled and drives cutoff, color,
 * push and alpha on the material. Opacity sets how far the copy fades in the second half of the
 * transition. Init builds the copy once, from Start or from whichever setter runs first. Both
 * setters write their values onto opticCamoMaterial itself, which is the material placed in every
 * slot of the copy.
 */
using UnityEngine;

public class MazeOpticCamo : MonoBehaviour {

	public SkinnedMeshRenderer originalSkmr;

	private SkinnedMeshRenderer copySkmr;
	public Material opticCamoMaterial;
	public AnimationCurve cutoffCurve;
	public Gradient colorCurve;

	/// <summary>
	/// Set before the copy is built, so later calls from the setters return at once and never make
	/// a second copy.
	/// </summary>
	private bool initialized;

	void Start () {
		Init();
	}

	private void Init(){
		if (initialized){
			return;
		}
		
		if (originalSkmr == null){
			// Returns without setting initialized, so a later setter call tries again once an
			// original is assigned.
			return;
		}
		
		initialized = true;
		
		GameObject copyGo = (GameObject)UnityEngine.Object.Instantiate(originalSkmr.gameObject);
		// Layer 0 is Unity's Default layer.
		copyGo.layer = 0;
		Component[] components = copyGo.GetComponents<Component>();
		// Strips every component except the renderer and the Transform from the copy's root
		// object; Destroy takes effect at the end of the frame.
		for (int x = 0; x < components.Length; x++) {
			if (components[x].GetType() != typeof(SkinnedMeshRenderer)
			    && components[x].GetType() != typeof(Transform)) {
				Destroy(components[x]);
			}
		}
		
		copySkmr = copyGo.GetComponent <SkinnedMeshRenderer>();
		
		// Parenting under the same parent and then copying the local scale, rotation and position
		// puts the copy exactly where the original is.
		copyGo.transform.parent = originalSkmr.transform.parent;
		copyGo.transform.localScale = originalSkmr.transform.localScale;
		copyGo.transform.localRotation = originalSkmr.transform.localRotation;
		copyGo.transform.localPosition = originalSkmr.transform.localPosition;
		copyGo.name = originalSkmr.gameObject.name +"_OpticCamo";
		
		// Makes the parent's Animator always animate, so the pose keeps updating once Transition
		// reaches 0.5 and the original renderer is switched off.
		Animator animator = copyGo.transform.parent.GetComponent <Animator>();
		if (animator != null) {
			animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
		}
		
		// Without a material the copy stays as instantiated, and the initial Transition below is
		// never applied.
		if (opticCamoMaterial == null){
			return;
		}
		

		// One slot per material slot of the copy, so every submesh draws with the camo material.
		Material[] materialCopies = new Material[copySkmr.materials.Length];
		for (int i = 0; i < materialCopies.Length; i++) {
			materialCopies[i] = opticCamoMaterial;
		}
		
		copySkmr.materials = materialCopies;

        // Looks for a Pawn on this object or its ancestors and registers the copy with it.
        Pawn pawn = GetComponentInParent<Pawn>();
        pawn.AddVisibilityGameObject(copyGo);

		// A Transition of 0 enables the original, hides the copy and writes the starting shader
		// values.
		Transition = 0f;
		
	}


	private float _opacity = 1f;
	/// <summary>
	/// In the first half of Transition, ColorAlpha rises from 0 to 1. In the second half it moves
	/// from 1 toward opacity, and so do the shadow, fresnel and distortion values. For example,
	/// Transition 0.75 with opacity 0.2 gives 0.6.
	/// </summary>
	public float Opacity {
		get {
			return _opacity;
		}
		set {
			Init();
			_opacity = Mathf.Clamp01(value);
			if (opticCamoMaterial != null){
				if (Transition <= 0.5f){
					opticCamoMaterial.SetFloat("_ColorAlpha", 			Mathf.Lerp(0f, 1f, Transition*2f)	);
					
					opticCamoMaterial.SetFloat("_FresnelMul",			1f	);
					opticCamoMaterial.SetFloat("_DistoStrengthMul", 	1f	);
				} else {
					opticCamoMaterial.SetFloat("_ColorAlpha",		 	Mathf.Lerp(1f, 		_opacity, 	Transition*2f-1f)	);
					
					opticCamoMaterial.SetFloat("_ShadowVisibility", 	Mathf.Lerp(1f, 		_opacity, 	Transition*2f-1f)	);
					opticCamoMaterial.SetFloat("_FresnelMul",			Mathf.Lerp(1f, 		_opacity, 	Transition*2f-1f)	);
					opticCamoMaterial.SetFloat("_DistoStrengthMul",	 	Mathf.Lerp(1f, 		_opacity, 	Transition*2f-1f)	);
				}
			}
		}
	}

	private float _transition;
	/// <summary>
	/// Below 0.5 both renderers draw; from 0.5 upward only the copy draws. Push and GlobalAlpha use
	/// transition*2, which Lerp clamps, so they reach their end values at 0.5: a Transition of 0.25
	/// gives Push 0.5 and GlobalAlpha 0.5.
	/// </summary>
	public float Transition {
		get {
			return _transition;
		}
		set {
			Init();
			_transition = Mathf.Clamp01(value);
			if (originalSkmr != null && copySkmr != null) {
				if (_transition <= 0.0f) {
					originalSkmr.enabled = true;
					copySkmr.enabled = false;
				} else if (_transition < 0.5f) {
					originalSkmr.enabled = true;
					copySkmr.enabled = true;
				} else {
					originalSkmr.enabled = false;
					copySkmr.enabled = true;
				}
			}

			if (opticCamoMaterial != null){
				opticCamoMaterial.SetFloat("_Cutoff", 			Mathf.Lerp(1f, 0f, 				cutoffCurve.Evaluate(_transition*2f))	);
				opticCamoMaterial.SetColor("_Color",		colorCurve.Evaluate(_transition)	);
				opticCamoMaterial.SetFloat("_Push",				Mathf.Lerp(1f, 0f, 				_transition*2f)			);
				opticCamoMaterial.SetFloat("_GlobalAlpha",		Mathf.Lerp(0f, 1f,				_transition*2f)			);

				if (_transition <= 0.5f){
					opticCamoMaterial.SetFloat("_ColorAlpha", 		Mathf.Lerp(0f, 1f, 				_transition*2f)	);
				} else {
					// Reads the current Opacity, just as the Opacity setter reads Transition, so
					// whichever setter runs last decides ColorAlpha.
					opticCamoMaterial.SetFloat("_ColorAlpha",		Mathf.Lerp(1f, Opacity, 		_transition*2f-1f)	);
				}
			}
		}
	}

}
