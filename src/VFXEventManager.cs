/// <summary>
/// Static relay for cutscene events. Calling CutsceneCameraStateEnter, CutsceneCameraStateExit or
/// CutsceneSetActiveExternalGameObject forwards the string argument, plus the active flag for the
/// last one, to the handlers subscribed to the matching event. When none are subscribed, the call
/// does nothing. Static events hold their handlers until those handlers unsubscribe.
/// </summary>
public static class VFXEventManager
{
    public delegate void stringEvent(string stringValue);

    public static event stringEvent OnCutsceneCameraStateEnter;

    public static event stringEvent OnCutsceneCameraStateExit;

    public static void CutsceneCameraStateEnter(string stringValue)
    {
        if (OnCutsceneCameraStateEnter != null)
            OnCutsceneCameraStateEnter(stringValue);
    }

    public static void CutsceneCameraStateExit(string stringValue)
    {
        if (OnCutsceneCameraStateExit != null)
            OnCutsceneCameraStateExit(stringValue);
    }

    public delegate void setActiveEvent(string stringValue, bool bActive);

    public static event setActiveEvent OnCutsceneSetActiveExternalGameObject;

    public static void CutsceneSetActiveExternalGameObject(string stringValue, bool bActive)
    {
        if (OnCutsceneSetActiveExternalGameObject != null)
            OnCutsceneSetActiveExternalGameObject(stringValue, bActive);
    }
}
