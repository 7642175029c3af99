/*
 * Footstep emitter that keeps a surface switch current and posts walk or run footsteps. It listens
 * for surface changes on its gameplay owner through SfxFootstepAreaManager, and it starts on the
 * level's default footstep switch.
 */
using UnityEngine;

public class SfxFootstep : MonoBehaviour
{
    public AkEventReference _footstepEvent;
    public AkEventReference _runFootstepEvent;

    void Start()
    {        
        GameplayObjectOwner owner = Helper.GetGameplayObjectOwnerComponent(gameObject);
        if(owner != null)
            UnitySingleton<SfxFootstepAreaManager>.Instance.AddSurfaceChangedListener(owner.gameObject, OnSurfaceChanged);

        UnitySingleton<SoundManager>.Instance.SetSwitch(UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings.defaultFootStep, gameObject);
    }

    void OnDestroy()
    {
        if(UnitySingleton<SfxFootstepAreaManager>.IsAvailable())
            UnitySingleton<SfxFootstepAreaManager>.Instance.RemoveSurfaceChangedListener(Helper.GetGameplayObjectOwner(gameObject), OnSurfaceChanged);
    }

    void OnSurfaceChanged(SfxFootstepArea area)
    {
        // A null area falls back to the level's default footstep switch, the same one set in
        // Start.
        if (area != null)
        {
            UnitySingleton<SoundManager>.Instance.SetSwitch(area._surface, gameObject);
        }
        else
        {
            UnitySingleton<SoundManager>.Instance.SetSwitch(UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings.defaultFootStep, gameObject);
        }
    }

    public void PostFootstep(Vector3 position, bool run)
    {
        // The emitter is moved to the step position before posting, so the footstep sounds there.
        gameObject.transform.position = position;

        if (run)
        {
            UnitySingleton<SoundManager>.Instance.PostEvent(_runFootstepEvent, gameObject);
        }
        else
        {
            UnitySingleton<SoundManager>.Instance.PostEvent(_footstepEvent, gameObject);
        }
    }
}
