/*
 * Shows or hides every child of this object according to the ShowMainMenuDebug debug setting, and
 * follows later changes to it. If settings aren't ready at start, the children stay hidden until
 * OnSettingsReady subscribes and applies the value.
 */
using UnityEngine;

public class ShowMainMenuDebugHandler : MonoBehaviour
{
    void Start()
    {
        if (SettingsManager.Instance.IsReady)
        {
            OnDebugSettingsChanged();
            SettingsManager.Instance.Data._debugSettings.OnDebugSettingsChanged += OnDebugSettingsChanged;
        }
        else
        {
            SettingsManager.Instance.OnSettingsReady += OnSettingsReady;
            SetChildrenActive(false); // hide debug items until we know if we should display them
        }
    }

    void OnDestroy()
    {
        // Unsubscribes only when settings are ready. Removing OnSettingsReady when it was never
        // added does nothing.
        if (SettingsManager.Instance.IsReady)
        {
            SettingsManager.Instance.OnSettingsReady -= OnSettingsReady;
            SettingsManager.Instance.Data._debugSettings.OnDebugSettingsChanged -= OnDebugSettingsChanged;
        }
    }

    void OnSettingsReady()
    {
        SettingsManager.Instance.Data._debugSettings.OnDebugSettingsChanged += OnDebugSettingsChanged;
        OnDebugSettingsChanged();
    }

    void OnDebugSettingsChanged()
    {
        SetChildrenActive(SettingsManager.Instance.Data._debugSettings.ShowMainMenuDebug);
    }

    void SetChildrenActive(bool bActive)
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            GameObject other = transform.GetChild(i).gameObject;
            if (other != null)
            {
                other.SetActive(bActive);
            }
        }
    }
}
