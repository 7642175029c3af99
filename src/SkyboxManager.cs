/*
 * At Awake, replaces the scene skybox with a runtime copy of it, so that fury blending edits the
 * copy and not the shared material asset. SetFuryLerp interpolates the copy's properties between
 * the selected guardian's default and fury skybox materials. A game reset reassigns the original
 * skybox material.
 */
using UnityEngine;

public class SkyboxManager : MonoBehaviour
{
    #region Singleton
    private static SkyboxManager _instance = null;

    private static object _lock = new object();

    public static SkyboxManager Instance
    {
        get
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(SkyboxManager)) as SkyboxManager;
                    if (_instance == null)
                    {
                        var _typeName = typeof(SkyboxManager).ToString();
                        var _example = new GameObject(_typeName);

                        _instance = _example.AddComponent<SkyboxManager>();
                    } 
                }

                return _instance;
            }
        }
    }
    #endregion

    Material skyboxDefault;
    Material skyboxInstance;

    float furyLerpValue;

    /// <summary>
    /// -1 means no guardian is selected; SetFuryLerp returns until SetFurySettings gives an index.
    /// </summary>
    int furySettingsIndex = -1;

    void Awake()
    {
        if(_instance == null || _instance == this)
        {
            _instance = this;
            Init();
        }
        else if(this != _instance)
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

    void RevertToDefault()
    {
        RenderSettings.skybox = skyboxDefault;
    }

    void Init()
    {
        skyboxDefault = RenderSettings.skybox;

        // If the scene has no skybox, no copy is made and SetFuryLerp never changes anything.
        if(skyboxDefault != null)
        {
            skyboxInstance = new Material(skyboxDefault);
            skyboxInstance.name = skyboxDefault.name + " Instance";
            skyboxInstance.CopyPropertiesFromMaterial(skyboxDefault);

            RenderSettings.skybox = skyboxInstance;
        }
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

        // If the copy or either guardian skybox is missing, the blend is skipped.
        if (skyboxInstance == null || Tweakables.instance.vfxSettings.furySettings.guardians[furySettingsIndex].defaultSetup.skybox == null || Tweakables.instance.vfxSettings.furySettings.guardians[furySettingsIndex].furySetup.skybox == null)
            return;

        // Material.Lerp interpolates the float and color properties, so a factor of 0 gives the
        // default look and 1 gives the fury look.
        skyboxInstance.Lerp(Tweakables.instance.vfxSettings.furySettings.guardians[furySettingsIndex].defaultSetup.skybox, Tweakables.instance.vfxSettings.furySettings.guardians[furySettingsIndex].furySetup.skybox, furyLerpValue);
    }
}
