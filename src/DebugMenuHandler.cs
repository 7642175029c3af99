/*
 * Shows or hides this object according to the EnableDebug setting, starting once settings are
 * ready and following later changes. OnDestroy skips unsubscribing while the game is closing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DebugMenuHandler : MonoBehaviour{
    private Selectable selectable;

    private void Awake() {
        selectable = GetComponent<Selectable>();
        if (SettingsManager.Instance.IsReady) {
            OnSettingsReady();
        } else {
            SettingsManager.Instance.OnSettingsReady += OnSettingsReady;
        }
    }

    private void OnSettingsReady() {
        SettingsManager.Instance.OnSettingsReady -= OnSettingsReady;
        SettingsManager.Instance.Data._debugSettings.OnDebugSettingsChanged += OnDebugChanged;
        OnDebugChanged();
    }

    private void OnDestroy() {
        if (!GlobalGameManager.IsClosing) {
            SettingsManager.Instance.Data._debugSettings.OnDebugSettingsChanged -= OnDebugChanged;
        }
    }

    /// <summary>
    /// After the object is hidden, focus would otherwise stay on a now-inactive object. If this
    /// object was selected, selection moves to the neighbour below, or else the one above, or stays
    /// put when neither exists.
    /// </summary>
    private void OnDebugChanged() {
        gameObject.SetActive(SettingsManager.Instance.Data._debugSettings.EnableDebug);
        if (EventSystem.current && EventSystem.current.currentSelectedGameObject == gameObject) {
            Selectable newSelection = selectable.FindSelectableOnDown();
            if (newSelection == null) newSelection = selectable.FindSelectableOnUp();
            if (newSelection != null) {
                newSelection.Select();
            }
        }
        
    }

}
