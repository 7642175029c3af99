/*
 * Sets one GameObject active or inactive when a VFX start event of the chosen type arrives, and
 * restores the object's Awake-time active state on game reset.
 */
using UnityEngine;

public class SetActiveOnVFXTriggerEvent : MonoBehaviour {

    public GameObject go;
    public VFXTrigger.VFXTriggerEvent onVfxTriggerEvent;
    public bool setActive;

    bool defaultSetActive;

    void Awake()
    {
        if (go == null)
            return;

        // This value is the state that each game reset restores.
        defaultSetActive = go.activeSelf;
    }

    void OnEnable()
    {
        GameEventManager.OnVFXStart += SetActiveGo;
        GameEventManager.OnGameReset += SetDefaultActiveGo;
    }

    void OnDisable()
    {
        GameEventManager.OnVFXStart -= SetActiveGo;
        GameEventManager.OnGameReset -= SetDefaultActiveGo;
    }

    void SetActiveGo(VFXTrigger.VFXTriggerEvent vfxTriggerEvent, GameObject _go)
    {
        // Events of any other type are ignored; the GameObject argument of the event is not used.
        if (vfxTriggerEvent != onVfxTriggerEvent)
            return;

        if (go == null)
            return;

        go.SetActive(setActive);
    }

    void SetDefaultActiveGo()
    {
        if (go == null)
            return;

        go.SetActive(defaultSetActive);
    }
}
