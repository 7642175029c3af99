/*
 * Toggles its own GameObject with the ShowUI debug setting, subscribing to setting changes as soon
 * as settings are ready.
 */
using UnityEngine;

public class DebugView : MonoBehaviour {
    
    private void Awake() {
        if (SettingsManager.Instance.IsReady) {
            OnDebugSettingsReady();
        } else {
            SettingsManager.Instance.OnSettingsReady += OnDebugSettingsReady;
        }
    }
    
    /// <summary>
    /// The handler is only added once settings are ready, so unsubscribing is needed only in that
    /// state.
    /// </summary>
    private void OnDestroy() {
        if (SettingsManager.Instance.IsReady) {
            SettingsManager.Instance.Data._debugSettings.OnDebugSettingsChanged -= OnDebugSettingsChanged;
        }
    }

    void OnDebugSettingsChanged() {
        gameObject.SetActive(SettingsManager.Instance.Data._debugSettings.ShowUI);
    }

    private void OnDebugSettingsReady() {
        SettingsManager.Instance.Data._debugSettings.OnDebugSettingsChanged += OnDebugSettingsChanged;

        OnDebugSettingsChanged();
    }
}
