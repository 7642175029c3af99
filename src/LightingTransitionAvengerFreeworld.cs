/*
 * Blends scene lighting between two setups by camera height. Update maps the main camera's Y
 * between avengerHeight and freeworldHeight to a 0–1 value. UpdateTransition then fades
 * m_Avenger's lights out and m_Freeworld's in, lerps reflection intensity and the three trilight
 * ambient colours, and switches skybox at the midpoint. StoreParams runs on the first enable to
 * capture each light's base intensity and the scene skybox. OnDisable pushes the blend back to 0
 * and restores that skybox.
 */
using UnityEngine;

public class LightingTransitionAvengerFreeworld : MonoBehaviour
{
	private Camera cam;
	/// <summary>
	/// Starting at 0.5 means a first UpdateTransition call with 0 or 1 is not skipped by its
	/// equality check; only an exact 0.5 would be.
	/// </summary>
	private float currentLerp = 0.5f;
	private Material skybox;
	private bool isInit = false;

	//Camera Height Triggers
	public float avengerHeight = 42.7f;
	public float freeworldHeight = 74.35f;

	//Avenger Lighting
	public LightingSetup m_Avenger;

	//Freeworld Lighting
	public LightingSetup m_Freeworld;

	void OnEnable()
	{
		if(!isInit) StoreParams();
	   
		// Trilight mode is what makes the sky, equator and ground colours set in UpdateTransition
		// take effect.
		if(RenderSettings.ambientMode != UnityEngine.Rendering.AmbientMode.Trilight) RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
	}

	void OnDisable()
	{
		// Returns lights and ambient values to the m_Avenger setup before ambient is handed back
		// to the skybox.
		UpdateTransition(0f);


		if(RenderSettings.ambientMode == UnityEngine.Rendering.AmbientMode.Trilight)
		{
			RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Skybox;
			RenderSettings.skybox = skybox;
		}
	}
 
	void StoreParams()
	{   
		skybox = RenderSettings.skybox;

		// A light not assigned in the inspector is looked up by lightPath with GameObject.Find,
		// which only finds active objects. Its intensity at this moment becomes the full-strength
		// value that the fades scale from.
		foreach(FadableLight fLight in m_Avenger.lights)
		{
			if(fLight.light == null)
			{
				GameObject go = GameObject.Find(fLight.lightPath);
				if(go != null) fLight.light = go.GetComponent<Light>();
			}

			if(fLight.light != null)
				fLight.intensity = fLight.currentIntensity = fLight.light.intensity;
		}

		foreach(FadableLight fLight in m_Freeworld.lights)
		{
			if(fLight.light == null)
			{
				GameObject go = GameObject.Find(fLight.lightPath);
				if(go != null) fLight.light = go.GetComponent<Light>();
			}

			if(fLight.light != null) 
				fLight.intensity = fLight.currentIntensity = fLight.light.intensity;
		}

		isInit = true;
	}

	void Update()
	{
		cam = Camera.main;
		if(cam == null) return;
		// InverseLerp clamps to 0–1. With the defaults, a camera at y 58.525 gives 0.5, anything
		// at or below 42.7 gives 0, and anything at or above 74.35 gives 1.
		UpdateTransition(Mathf.InverseLerp(avengerHeight, freeworldHeight, cam.transform.position.y));
	}

	void UpdateTransition(float lerp = 0f)
	{
		// The exact-equality skip stops lights and RenderSettings from being rewritten every frame
		// while the camera stays fully below or above the band.
		if(currentLerp == lerp) return;

		currentLerp = lerp;
	
		//Fade out
		foreach(FadableLight fLight in m_Avenger.lights)
		{
			fLight.currentIntensity = Mathf.Lerp(fLight.intensity, 0f, currentLerp);
			if(fLight.light != null) fLight.light.intensity = fLight.currentIntensity;
		}

		//FadeIn
		foreach(FadableLight fLight in m_Freeworld.lights)
		{   
			fLight.currentIntensity = Mathf.Lerp(0f, fLight.intensity, currentLerp);
			if(fLight.light != null) fLight.light.intensity = fLight.currentIntensity;
		}

		RenderSettings.reflectionIntensity = Mathf.Lerp(m_Avenger.reflection, m_Freeworld.reflection, currentLerp);
		RenderSettings.ambientSkyColor = Color.Lerp(m_Avenger.skyColor, m_Freeworld.skyColor, currentLerp);
		RenderSettings.ambientEquatorColor = Color.Lerp (m_Avenger.EquatorColor, m_Freeworld.EquatorColor, currentLerp);
		RenderSettings.ambientGroundColor = Color.Lerp (m_Avenger.GroundColor, m_Freeworld.GroundColor, currentLerp);
		// The skybox changes in one step rather than blending, and a value of exactly 0.5 still
		// uses m_Avenger's material.
		RenderSettings.skybox = (currentLerp > 0.5f) ? m_Freeworld.SkyboxMaterial : m_Avenger.SkyboxMaterial;
		
	}

	void OnDrawGizmosSelected()
	{
		// Draws the two trigger heights as flat 10×10 plates above this object, joined by a line,
		// when it is selected in the editor.
		Gizmos.DrawCube(new Vector3(transform.position.x, avengerHeight, transform.position.z), new Vector3(10f, 0.1f, 10f));
		Gizmos.DrawCube(new Vector3(transform.position.x, freeworldHeight, transform.position.z), new Vector3(10f, 0.1f, 10f));
		Gizmos.DrawLine (new Vector3 (transform.position.x, avengerHeight, transform.position.z), new Vector3 (transform.position.x, freeworldHeight, transform.position.z));
	}

	[System.Serializable]
	public class LightingSetup
	{
		public Material SkyboxMaterial = null;
		public Color skyColor;
		public Color EquatorColor;
		public Color GroundColor;
		public float reflection;
		public FadableLight[] lights;
	}

	[System.Serializable]
	public class FadableLight
	{
		public string lightPath;
		public Light light;
		/// <summary>
		/// Filled by StoreParams and updated by UpdateTransition, so these are hidden from the
		/// inspector.
		/// </summary>
		[HideInInspector] public float intensity;
		[HideInInspector] public float currentIntensity;
	}
}
