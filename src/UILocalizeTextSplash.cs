/*
 * Localizes a UI Text the way UILocalizeText does, but subscribes to language changes only once
 * the settings manager is ready, so the text is first set after settings have loaded. It
 * unsubscribes on disable and has no enable hook to subscribe again.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UILocalizeTextSplash : MonoBehaviour
{
    public string _id;

    private Text _text;

    void Awake()
    {
        _text = GetComponent<Text>();

        if (SettingsManager.Instance.IsReady)
            OnSettingsReady();
        else
            SettingsManager.Instance.OnSettingsReady += OnSettingsReady;
    }

    void OnSettingsReady()
    {
        // Removes the readiness subscription so this setup runs once.
        SettingsManager.Instance.OnSettingsReady -= OnSettingsReady;

        LocalizationManager.Instance.LanguageChanged += SetText;
        SetText(LocalizationManager.Instance.CurrentLanaguage);
    }

    void OnDisable()
    {
        if (!GlobalGameManager.IsClosing && LocalizationManager.IsAvailable())
            LocalizationManager.Instance.LanguageChanged -= SetText;
    }

    public void ChangeID(string id)
    {
        _id = id;

        SetText(LocalizationManager.Instance.CurrentLanaguage);
    }

    public void SetText(string language)
    {
        // Fetched again in case SetText runs before Awake assigns the field.
        if (_text == null)
        {
            _text = GetComponent<Text>();
        }

        if (_text != null)
        {
            if (!string.IsNullOrEmpty(_id))
            {
                _text.text = LocalizationManager.Instance.GetText(_id, language);
            }
            else if (string.IsNullOrEmpty(_id))
            {
                _text.text = string.Empty;
            }
        }
    }
}
