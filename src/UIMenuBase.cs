/*
 * A base for menus. Enabling one activates its EventSystem and turns the DebugManager off;
 * disabling restores the DebugManager's earlier state. Overrides must call these base methods.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class UIMenuBase : MonoBehaviour
{
    public EventSystem eventSystem;

    bool _oldDebugState;
    protected virtual void OnEnable()
    {
        eventSystem.gameObject.SetActive(true);

        _oldDebugState = UnitySingleton<DebugManager>.Instance.enabled;
        UnitySingleton<DebugManager>.Instance.enabled = false;
    }

    protected virtual void OnDisable()
    {
        eventSystem.gameObject.SetActive(false);

        UnitySingleton<DebugManager>.Instance.enabled = _oldDebugState;
    }
}
