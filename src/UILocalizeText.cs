/*
 * Fills a UI Text with the localized string for its ID, refreshing it on language changes while
 * enabled and whenever the ID changes. A null or empty ID clears the text.
 */
using UnityEngine;

using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UILocalizeText : MonoBehaviour
{
    public string _id;

    private Text _text;

    void Awake()
    {
        _text = GetComponent<Text>();
    }

    void OnEnable()
    {
        LocalizationManager.Instance.LanguageChanged += SetText;
        // Applied once on enable so the text is correct before any language change arrives.
        SetText(LocalizationManager.Instance.CurrentLanaguage);
    }

    void OnDisable()
    {
        // Skipped during shutdown or when the localization manager is not available, so Instance
        // is not accessed then.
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
        // Fetched again here because SetText can run before this component's Awake, for example
        // through ChangeID called from another component's Awake.
        if(_text == null)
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
