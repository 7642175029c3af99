/*
 * Serves as the base for settings bound to a UI Toggle on the same object. Awake wires the
 * toggle's value event to OnValueChanged, then runs OnSettingsReady immediately or once the
 * settings manager is ready. Subclasses override both hooks.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleSettingsHandler : MonoBehaviour
{
    protected Toggle toggle;

    private void Awake()
    {
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(OnValueChanged);

        if (SettingsManager.Instance.IsReady)
            OnSettingsReady();
        else
            SettingsManager.Instance.OnSettingsReady += OnSettingsReady;
    }

    protected virtual void OnDestroy()
    {
        toggle.onValueChanged.RemoveListener(OnValueChanged);
    }

    protected virtual void OnSettingsReady()
    {
        // Unsubscribing keeps the readiness hook from firing again through this registration.
        SettingsManager.Instance.OnSettingsReady -= OnSettingsReady;
    }

    protected virtual void OnValueChanged(bool value) { }
}
