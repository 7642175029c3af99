/*
 * Applies the configured ambient and reflection intensities through AmbientManager when a cutscene
 * camera state whose name matches cameraAnimName is entered or exited, depending on setOn.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SetAmbientOnCutsceneCameraState : MonoBehaviour
{
    #region Enum
    public enum SetOnState
    {
        Enter,
        Exit
    }
    #endregion

    public SetOnState setOn;

    public string cameraAnimName;

    [Range(0f, 1f)]
    public float ambientIntensity = 1f;
    [Range(0f, 1f)]
    public float reflectionIntensity = 1f;

    void OnEnable()
    {
        // OnDisable unsubscribes from the event chosen by the current setOn value, so setOn must
        // not change while the component is enabled.
        switch (setOn)
        {
            case SetOnState.Enter:
                VFXEventManager.OnCutsceneCameraStateEnter += SetRenderSettings;
                break;
            case SetOnState.Exit:
                VFXEventManager.OnCutsceneCameraStateExit += SetRenderSettings;
                break;
            default:
                break;
        }
    }

    void OnDisable()
    {
        switch (setOn)
        {
            case SetOnState.Enter:
                VFXEventManager.OnCutsceneCameraStateEnter -= SetRenderSettings;
                break;
            case SetOnState.Exit:
                VFXEventManager.OnCutsceneCameraStateExit -= SetRenderSettings;
                break;
            default:
                break;
        }

        // In Exit mode the values are also applied when the component is disabled, even if no exit
        // event arrives.
        if(setOn == SetOnState.Exit)
        Apply();
    }

    void SetRenderSettings(string animName)
    {
        if (cameraAnimName == animName)
            Apply();
    }

    void Apply()
    {
        // Accessing Instance may find or create an AmbientManager if none exists yet.
        AmbientManager.Instance.SetAmbientIntensity(ambientIntensity);
        AmbientManager.Instance.SetReflectionIntensity(reflectionIntensity);
    }
}
