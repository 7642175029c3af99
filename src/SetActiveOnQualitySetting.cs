/*
 * Toggles two groups of objects by graphics quality level on every platform except PS4 and Xbox
 * One. The fastest group is active only at level 0, and the fantastic group only at level 1. It
 * applies the current level in Start and then follows each QualityChanged event.
 */
using UnityEngine;

public class SetActiveOnQualitySetting : MonoBehaviour {
    [Header("Fastest gos need to be disable by default !")]
    [Header("Unused for PS4 and XBOXOne")]
    public GameObject[] fastest;
    public GameObject[] fantastic;

    void OnEnable()
    {
        // On these consoles the component neither subscribes nor applies anything, so the objects
        // keep their scene state.
        if (Application.platform == RuntimePlatform.PS4 || Application.platform == RuntimePlatform.XboxOne)
        {
            return;
        }

        // If SettingsManager does not exist yet when this component is enabled, quality changes
        // are not followed until it is re-enabled.
        if(SettingsManager.Instance != null)
        {
            SettingsManager.Instance.Data._graphicsSettings.QualityChanged += HandleQualityChange;
        }
    }

    void OnDisable()
    {
        if (Application.platform == RuntimePlatform.PS4 || Application.platform == RuntimePlatform.XboxOne)
        {
            return;
        }

        if (SettingsManager.Instance != null)
        {
            SettingsManager.Instance.Data._graphicsSettings.QualityChanged -= HandleQualityChange;
        }
    }

    private void Start()
    {
        if (Application.platform == RuntimePlatform.PS4 || Application.platform == RuntimePlatform.XboxOne)
        {
            return;
        }

        if(SettingsManager.Instance != null)
        {
            HandleQualityChange(SettingsManager.Instance.Data._graphicsSettings.CurrentQuality);
        }
    }

    void HandleQualityChange(int quality)
    {
        for (int i = 0; i < fastest.Length; i++)
        {
            // Any level other than 0 or 1, such as 2, hides both groups.
            fastest[i].SetActive(quality == 0 ? true:false);
        }
        
        for (int i = 0; i < fantastic.Length; i++)
        {
            fantastic[i].SetActive(quality == 1 ? true:false);
        }
    }
}
