/*
 * Shows the localized version string, with the debug watermark in front, in the attached Text, and
 * rewrites it on each language change while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UIApplicationVersion : MonoBehaviour
{
    private Text _version;

    private void Awake()
    {
        _version = GetComponent<Text>();
    }

    private void OnEnable()
    {
        UnitySingleton<LocalizationManager>.Instance.LanguageChanged += OnLanguageChanged;

        // Renders once right away so the label is correct before any language change arrives.
        OnLanguageChanged(UnitySingleton<LocalizationManager>.Instance.CurrentLanaguage);
    }

    private void OnDisable()
    {
        // Skips unsubscribing while the game is closing or once the manager is no longer
        // available.
        if (!GlobalGameManager.IsClosing && UnitySingleton<LocalizationManager>.IsAvailable())
        {
            UnitySingleton<LocalizationManager>.Instance.LanguageChanged -= OnLanguageChanged;
        }
    }

    public void OnLanguageChanged(string language)
    {
        if (_version != null && _version)
        {
            // The localized entry is a format string whose {0} receives the full bundle version;
            // the watermark and a space are then put in front.
            _version.text = string.Format(UnitySingleton<LocalizationManager>.Instance.GetText("UI_VERSIONNUMBER"), BuildVersion.GetInstance().GetBundleVersionFull());
            _version.text = Tweakables.instance.debugSettings.watermark + " " + _version.text;
        }
    }
}
