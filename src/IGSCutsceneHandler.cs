/*
 * Controls one CinemaDirector cutscene found under this object, together with the VFX tracks in
 * its "VFX Specific IGS Tracks" group. In a game scene, Awake queues a warm-up with
 * DelayedLoadingManager that switches all children and VFX tracks on, calls Optimize and switches
 * them off again; it then listens for game events. A matching OnTriggerIGS enables only the VFX
 * tracks named after the sequence id and sets a flag. LateUpdate consumes that flag to show the
 * children and play, and the last-animation event stops playback and hides them. Outside a game
 * scene the cutscene is optimized in Awake and played in Start if its object is active.
 */
using UnityEngine;

public class IGSCutsceneHandler : MonoBehaviour
{
    public GameSequenceType sequenceType;
    /// <summary>
    /// For Grab sequences this id is compared with the trigger index. The other types match on
    /// sequenceType alone.
    /// </summary>
    [HideInInspector] public GrabSequenceId grabSequenceId;
    [HideInInspector] public MeleeSequenceId meleeSequenceId;
    [HideInInspector] public PhaseChangeSequenceId phaseChangeSquenceId;
    [HideInInspector] public GameOverSequenceId gameOverSquenceId;

    public CinemaDirector.Cutscene cutscene { get; set; }

    private CinemaDirector.DirectorGroup vfxDirectorGroup { get; set; }

    private bool isInGameScene;
    /// <summary>
    /// Set by OnTriggerIGS and cleared by the next LateUpdate, which then activates and plays the
    /// cutscene once.
    /// </summary>
    private bool shouldStartCutscene;


    private void Awake()
    {
        cutscene = GetCutscene();
        vfxDirectorGroup = GetVfxDirectorGroup();
        isInGameScene = Helper.IsInGameScene(transform);

        if (isInGameScene)
        {
            UnitySingleton<DelayedLoadingManager>.Instance.StartLoading(() =>
            {
                // Objects are switched on before Optimize and off afterwards, so the cutscene
                // stays hidden until it is triggered.
                Helper.SetActiveAllChildren(transform, true);
                SetVFXTracksActive(true);
                cutscene.Optimize();
                Helper.SetActiveAllChildren(transform, false);
                SetVFXTracksActive(false);

            }, true);

            GameEventManager.OnTriggerIGS += OnTriggerIGS;
            GameEventManager.OnIGSLastAnimEnd += OnStopCutscene;
            GameEventManager.OnGameReset += OnGameReset;
        }
        else
        {
            if (cutscene.gameObject.activeSelf)
            {
                cutscene.Optimize();
            }
        }
    }

    private void OnGameReset()
    {
        // Unlike OnStopCutscene, a game reset stops playback without deactivating the children.
        if (cutscene.isActiveAndEnabled)
        {
            cutscene.Stop();
        }
    }

    public CinemaDirector.Cutscene GetCutscene()
    {
        // Searches on every call. Awake stores the result in cutscene, while SetCutsceneActive
        // looks it up again.
        return Helper.FindComponent(transform, typeof(CinemaDirector.Cutscene), true) as CinemaDirector.Cutscene;
    }

    public CinemaDirector.DirectorGroup GetVfxDirectorGroup()
    {
        // Returns the cached group once it has been found. Otherwise it looks for a transform
        // named "VFX Specific IGS Tracks" and returns null when there is none.
        if (vfxDirectorGroup)
        {
            return vfxDirectorGroup;
        }

        CinemaDirector.DirectorGroup directorGroup = null;
        Transform specificIGSVfxGroup = Helper.FindTransform(transform, "VFX Specific IGS Tracks");

        if (specificIGSVfxGroup)
        {
            directorGroup = specificIGSVfxGroup.GetComponent<CinemaDirector.DirectorGroup>();
        }

        return directorGroup;
    }

    public void SetCutsceneActive(bool active)
    {
        CinemaDirector.Cutscene cutscene = GetCutscene();

        if (cutscene)
        {
            cutscene.gameObject.SetActive(active);
        }
    }


    private void Start()
    {
        if (!isInGameScene)
        {
            if (cutscene.gameObject.activeSelf)
            {
                cutscene.Play();
            }
        }
    }

    private void OnDestroy()
    {
        GameEventManager.OnTriggerIGS -= OnTriggerIGS;
        GameEventManager.OnIGSLastAnimEnd -= OnStopCutscene;
        GameEventManager.OnGameReset -= OnGameReset;
    }

    private void OnTriggerIGS(GameSequenceType type, int index, Transform t)
    {
        // The type must equal sequenceType. PhaseChange, GameOver and MeleeAttack then match any
        // index, while any other type also needs index to equal grabSequenceId. Example: a Grab
        // handler whose grabSequenceId casts to 2 reacts to (Grab, 2) but not to (Grab, 1).
        if (type == sequenceType && 
            (sequenceType == GameSequenceType.PhaseChange ||
            sequenceType == GameSequenceType.GameOver ||
            sequenceType == GameSequenceType.MeleeAttack ||
            index == (int)grabSequenceId))
        {
            shouldStartCutscene = true;

            SetVFXTracksForIGS(type, index);
        }
    }

    private void LateUpdate()
    {
        if (shouldStartCutscene)
        {
            shouldStartCutscene = false;
            Helper.SetActiveAllChildren(transform, true);
            cutscene.Play();
        }
    }

    private void OnStopCutscene()
    {
        if (cutscene && cutscene.isActiveAndEnabled)
        {
            cutscene.Stop();
            Helper.SetActiveAllChildren(transform, false);            
        }
    }

    public string GetDescription()
    {
        string description = string.Empty;

        // Grab descriptions append the grab id name after a space.
        if (sequenceType == GameSequenceType.Grab)
        {
            description = sequenceType.ToString() + " " + grabSequenceId.ToString();
        }
        else
        {
            description = sequenceType.ToString();
        }

        return description;
    }

    public void SetVFXTracksActive(bool active)
    {
        CinemaDirector.TimelineTrack[] vfxTracks = GetVFXTracks();

        // Returns without change when there is no VFX group.
        if(vfxTracks == null)
        {
            return;
        }

        for (int i = 0; i < vfxTracks.Length; i++)
        {
            CinemaDirector.TimelineTrack track = vfxTracks[i];
            track.gameObject.SetActive(active);
        }
    }

    public void SetVFXTracksForIGS(GameSequenceType type, int index)
    {
        string strValue = null;

        // The index is read as the enum for the given type, and its name becomes the track filter;
        // an index with no defined enum value yields its digits. Grab and any other type leave
        // strValue null, so the tracks stay as they are.
        if (type == GameSequenceType.GameOver)
        {
            GameOverSequenceId id = (GameOverSequenceId)index;
            strValue = id.ToString();
        }
        else if(type == GameSequenceType.MeleeAttack)
        {
            MeleeSequenceId id = (MeleeSequenceId)index;
            strValue = id.ToString();
        }
        else if (type == GameSequenceType.PhaseChange)
        {
            PhaseChangeSequenceId id = (PhaseChangeSequenceId)index;
            strValue = id.ToString();
        }


        if (!string.IsNullOrEmpty(strValue))
        {
            SetVFXTracksForIGS(strValue);
        }
    }

    public void SetVFXTracksForIGS(string igsId)
    {
        CinemaDirector.TimelineTrack[] vfxTracks = GetVFXTracks();

        if (vfxTracks == null)
        {
            return;
        }

        for (int i = 0; i < vfxTracks.Length; i++)
        {
            CinemaDirector.TimelineTrack track = vfxTracks[i];
            // This is a substring match. Every track whose name contains igsId is enabled and all
            // others are disabled, so an id name contained in another id's name also enables that
            // other id's tracks.
            bool vfxMatch = track.gameObject.name.Contains(igsId);
            track.gameObject.SetActive(vfxMatch);
        }
    }

    private CinemaDirector.TimelineTrack[] GetVFXTracks()
    {
        // Refreshes the cached group, then includes inactive tracks so that disabled ones can be
        // switched back on.
        vfxDirectorGroup = GetVfxDirectorGroup();

        if (vfxDirectorGroup)
        {
            return vfxDirectorGroup.GetComponentsInChildren<CinemaDirector.TimelineTrack>(true);
        }

        return null;
    }
}
