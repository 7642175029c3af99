/*
 * Captures the scene's ambient intensity, its three trilight colors and its reflection intensity
 * when the singleton instance wakes, and puts the ambient and reflection intensities back on each
 * game reset. SetAmbientIntensity writes the value straight to RenderSettings in Skybox ambient
 * mode. In Trilight mode it scales the captured colors from black instead. SetFuryLerp blends
 * between one guardian's default and fury setups from Tweakables, chosen by the index last passed
 * to SetFurySettings. Callers should pick the guardian before driving the blend.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class AmbientManager : MonoBehaviour
{
    /// <summary>
    /// Captured once in Init and reapplied by RevertToDefault.
    /// </summary>
    float ambientDefault;
    /// <summary>
    /// Ordered sky, equator, ground; these are the full-strength endpoints that SetAmbientIntensity
    /// scales down from.
    /// </summary>
    Color[] ambientDefaultColors = new Color[3];
    float reflectionDefault;

    float furyLerpValue;
    /// <summary>
    /// Starts at 0, so SetFuryLerp reads the first guardian entry until SetFurySettings is called;
    /// a negative index turns SetFuryLerp into a no-op.
    /// </summary>
    int furySettingsIndex;

    #region Singleton
    private static AmbientManager _instance = null;

    private static object _lock = new object();

    public static AmbientManager Instance
    {
        get
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    // Falls back to a scene search and then to a new GameObject. An instance
                    // created here only captures defaults if its own Awake finds _instance still
                    // null or already set to itself.
                    _instance = FindObjectOfType(typeof(AmbientManager)) as AmbientManager;
                    if (_instance == null)
                    {
                        var _typeName = typeof(AmbientManager).ToString();
                        var _example = new GameObject(_typeName);

                        _instance = _example.AddComponent<AmbientManager>();
                    }
                }

                return _instance;
            }
        }
    }
    #endregion

    void Awake()
    {
        // The first instance to wake claims the singleton and snapshots the current
        // RenderSettings; any later duplicate destroys its whole GameObject.
        if (_instance == null || _instance == this)
        {
            _instance = this;
            Init();
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        GameEventManager.OnGameReset += RevertToDefault;
    }

    void OnDisable()
    {
        GameEventManager.OnGameReset -= RevertToDefault;
    }

    void Init()
    {
        ambientDefault = RenderSettings.ambientIntensity;

        InitAmbientColors();

        reflectionDefault = RenderSettings.reflectionIntensity;
    }

    void InitAmbientColors()
    {
        ambientDefaultColors = new Color[3];

        ambientDefaultColors[0] = RenderSettings.ambientSkyColor;
        ambientDefaultColors[1] = RenderSettings.ambientEquatorColor;
        ambientDefaultColors[2] = RenderSettings.ambientGroundColor;
    }

    void RevertToDefault()
    {
        // In Trilight mode this rescales the captured colors by the default intensity, so an
        // intensity of 1 restores them exactly.
        SetAmbientIntensity(ambientDefault);
        SetReflectionIntensity(reflectionDefault);
    }

    public void SetAmbientIntensity(float intensity)
    {
        // Any ambient mode other than Skybox or Trilight is left untouched.
        if (RenderSettings.ambientMode == AmbientMode.Skybox)
        {
            RenderSettings.ambientIntensity = intensity;
        }

        if (RenderSettings.ambientMode == AmbientMode.Trilight)
        {
            // Color.Lerp clamps its factor to 0..1, so an intensity of 0.5 turns a sky color of
            // (0.8, 0.6, 0.4) into (0.4, 0.3, 0.2).
            RenderSettings.ambientSkyColor = Color.Lerp(Color.black, ambientDefaultColors[0], intensity);
            RenderSettings.ambientEquatorColor = Color.Lerp(Color.black, ambientDefaultColors[1], intensity);
            RenderSettings.ambientGroundColor = Color.Lerp(Color.black, ambientDefaultColors[2], intensity);
        }
    }

    public void SetReflectionIntensity(float intensity)
    {
        RenderSettings.reflectionIntensity = intensity;
    }

    public void SetFurySettings(int index)
    {
        furySettingsIndex = index;
    }

    public void SetFuryLerp(float lerpValue)
    {
        // The blend value is stored even when no guardian is selected.
        furyLerpValue = lerpValue;

        if (furySettingsIndex < 0)
            return;

        // Mathf.Lerp clamps the factor; for example, a default of 1, a fury value of 0.3 and a
        // factor of 0.5 give 0.65.
        SetAmbientIntensity(Mathf.Lerp(Tweakables.instance.vfxSettings.furySettings.guardians[furySettingsIndex].defaultSetup.ambientIntensity, Tweakables.instance.vfxSettings.furySettings.guardians[furySettingsIndex].furySetup.ambientIntensity, furyLerpValue));
        SetReflectionIntensity(Mathf.Lerp(Tweakables.instance.vfxSettings.furySettings.guardians[furySettingsIndex].defaultSetup.reflectionIntensity, Tweakables.instance.vfxSettings.furySettings.guardians[furySettingsIndex].furySetup.reflectionIntensity, furyLerpValue));
    }
}
