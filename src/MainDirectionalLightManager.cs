/*
 * Drives the scene's main directional light. Awake snapshots the light's enabled state, pose,
 * color, intensity and shadow strength, and a game reset restores them. Update can scroll the
 * light and snap it back, and SetFuryLerp blends it toward a guardian's fury lighting and forwards
 * the blend to secondary lights. Instance is set in OnEnable, so the most recently enabled manager
 * wins, and it is not cleared on disable.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class MainDirectionalLightManager : MonoBehaviour {
    public static MainDirectionalLightManager Instance;

    Light _light;

    bool defaultEnabled;
    /// <summary>
    /// Points at a hidden holder object rather than at the light's own transform, so the saved pose
    /// does not follow the light when it moves.
    /// </summary>
    Transform defaultTransform;
    Color defaultColor;
    float defaultIntensity;
    float defautlShadowStrength;

	public bool useMove;
	public Vector3 moveDirection;
	public bool moveLoop = true;

    public FurySecondaryLight[] furySecondaryLights;
    float furyLerpValue;

    /// <summary>
    /// -1 means no guardian is selected; SetFuryLerp does nothing until SetFurySettings gives an
    /// index.
    /// </summary>
    int furySettingsIndex = -1;

    void OnEnable()
    {
        Instance = this;

        GameEventManager.OnGameReset += SetDefaultValues;
    }

    void OnDisable()
    {
        GameEventManager.OnGameReset -= SetDefaultValues;
    }

    void SetDefaultValues()
    {
        SetEnabled(defaultEnabled);
        SetTransform(defaultTransform);
        SetColor(defaultColor);
        SetIntensity(defaultIntensity);
        SetShadowStrength(defautlShadowStrength);
    }

    void StoreDefaultValues()
    {
        defaultEnabled = _light.enabled;

        // The null check means only one hidden holder is ever created per manager.
        if (defaultTransform == null)
        {
            GameObject obj = new GameObject("MainDirLightTr");
            obj.hideFlags = HideFlags.HideInHierarchy;
            obj.transform.position = _light.transform.position;
            obj.transform.rotation = _light.transform.rotation;

            defaultTransform = obj.transform;
        }

        defaultColor = _light.color;
        defaultIntensity = _light.intensity;
        defautlShadowStrength = _light.shadowStrength;
    }

    void Awake()
    {
        _light = GetComponent<Light>();

        StoreDefaultValues();
    }

	void Update()
	{
		if (useMove)
			Move();
	}

	void Move()
	{
		// moveDirection is in the light's local space and measured in units per second.
		transform.position += transform.TransformVector(moveDirection) * Time.deltaTime;

		// With a cookieSize of 10 and a speed of 2 units per second, the light snaps back to its
		// saved pose every 5 seconds, which loops the scrolling cookie.
		if (moveLoop && Vector3.Distance(transform.position, defaultTransform.position) >= _light.cookieSize)
		{
			SetTransform(defaultTransform);
		}
	}

    public void SetEnabled(bool value)
    {
        _light.enabled = value;
    }

	public void SetTransform(Transform tr)
	{
		// Lets callers change the other light settings without moving the light.
		if (tr == null)
			return;

		_light.transform.position = tr.position;
		_light.transform.rotation = tr.rotation;
	}

	public void SetColor(Color color)
	{
		_light.color = color;
	}

    public void SetIntensity(float value)
    {
        _light.intensity = value;
    }

    public void SetShadowStrength(float value)
    {
        _light.shadowStrength = value;
    }

    public void SetFurySettings(int index)
    {
        furySettingsIndex = index;
    }

    public void SetFuryLerp(float lerpValue)
    {
        furyLerpValue = lerpValue;

        if (furySettingsIndex < 0)
            return;

        SetColor(Color.Lerp(Tweakables.instance.vfxSettings.furySettings.guardians[furySettingsIndex].defaultSetup.lightColor, Tweakables.instance.vfxSettings.furySettings.guardians[furySettingsIndex].furySetup.lightColor, furyLerpValue));
        SetIntensity(Mathf.Lerp(Tweakables.instance.vfxSettings.furySettings.guardians[furySettingsIndex].defaultSetup.lightIntensity, Tweakables.instance.vfxSettings.furySettings.guardians[furySettingsIndex].furySetup.lightIntensity, furyLerpValue));
        SetShadowStrength(Mathf.Lerp(Tweakables.instance.vfxSettings.furySettings.guardians[furySettingsIndex].defaultSetup.lightShadowStrength, Tweakables.instance.vfxSettings.furySettings.guardians[furySettingsIndex].furySetup.lightShadowStrength, furyLerpValue));

        // The same 0..1 fury value is forwarded unchanged to every secondary light.
        if (furySecondaryLights.Length > 0)
            HandleSecondaryLightsForFury(furyLerpValue);
    }

    void HandleSecondaryLightsForFury(float intensity)
    {
        for(int i = 0; i < furySecondaryLights.Length; i++)
        {
            furySecondaryLights[i].SetFuryIntensity(intensity);
        }
    }
}
