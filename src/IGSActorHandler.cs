/*
 * Drives the in-game sequence rig under this object. Awake gathers the direct children that carry
 * IGSPawnController, IGSActorController or an animator returned by Helper.GetIGSActorAnimator.
 * When it is not a cutscene handler and sits in a game scene, it hides the pawns, parks itself at
 * (0, -50, 0) and listens for game events. A trigger moves it to the given transform, shows the
 * pawns, sets a float animator parameter and hands its camera bone to the camera. Grab success
 * fires a trigger on every animator, and sequence end syncs the pawn transforms and parks the rig
 * again. As a cutscene handler it instead copies the camera bone's Y scale into
 * TimeManager.timeScale each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class IGSActorHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the last direct child pawn whose isPlayer is false, and stays null when
    /// there is no such pawn.
    /// </summary>
    public IGSPawnController bossIGSPawnController { get; set; }
    /// <summary>
    /// Set in Awake to the last direct child pawn whose isPlayer is true.
    /// </summary>
    public IGSPawnController mcIGSPawnController { get; set; }
    /// <summary>
    /// When true, Awake neither subscribes to game events nor parks the rig, and Update drives the
    /// time scale from the camera bone.
    /// </summary>
    public bool isCutsceneHandler = false;

    private List<IGSPawnController> igsPawnControllerList;
    private List<IGSActorController> igsActorControllerList;
    private List<Animator> animatorList;
    /// <summary>
    /// True from OnTriggerIGS until OnInGameSequenceEnd or OnIGSGameReset. A reset replays the
    /// default animator state only while this is true.
    /// </summary>
    private bool igsActive { get; set; }
    private GameObject cameraBone { get; set; }

    private void ResetVariables()
    {
        igsActive = false;
    }

    private void Awake()
    {
        ResetVariables();

        igsPawnControllerList = new List<IGSPawnController>();
        igsActorControllerList = new List<IGSActorController>();
        animatorList = new List<Animator>();

        // Only direct children are scanned, and one child can land in all three lists.
        for (int childIndex = 0; childIndex < transform.childCount; childIndex++)
        {
            Transform child = transform.GetChild(childIndex);

            IGSPawnController igsPawnController = child.GetComponent<IGSPawnController>();

            if (igsPawnController)
            {
                igsPawnControllerList.Add(igsPawnController);

                if (igsPawnController.isPlayer) { mcIGSPawnController = igsPawnController; }
                else { bossIGSPawnController = igsPawnController; }
            }            

            IGSActorController igsActorController = child.GetComponent<IGSActorController>();

            if (igsActorController)
            {
                igsActorControllerList.Add(igsActorController);
            }

            Animator anim = Helper.GetIGSActorAnimator(child.gameObject);

            if (anim)
            {
                animatorList.Add(anim);
            }           
        }

        // OnDestroy removes all four handlers regardless of this check. That is harmless when they
        // were never added, because removing an absent delegate leaves the event unchanged.
        if (!isCutsceneHandler && Helper.IsInGameScene(transform))
        {
            ActivatePosition(false);

            GameEventManager.OnTriggerIGS += OnTriggerIGS;
            GameEventManager.OnInGameSequenceEnd += OnInGameSequenceEnd;
            GameEventManager.OnGrabQTESuccess += OnGrabQTESuccess;
            GameEventManager.OnIGSGameReset += OnIGSGameReset;
        }

        // Cached only for the time-scale sync in Update; OnTriggerIGS searches for the bone again.
        Transform cameraBoneTransform = Helper.FindTransform(transform, NORRELIAStrings.boneCamera);
        if (cameraBoneTransform)
        {
            cameraBone = cameraBoneTransform.gameObject;
        }
    }

    private void Start()
    {
        if (UnitySingleton<GrabManager>.IsAvailable())
        {
            UnitySingleton<GrabManager>.Instance.useNewIGSSystem = true;
        }
    }

    private void OnDestroy()
    {
        GameEventManager.OnTriggerIGS -= OnTriggerIGS;
        GameEventManager.OnInGameSequenceEnd -= OnInGameSequenceEnd;
        GameEventManager.OnGrabQTESuccess -= OnGrabQTESuccess;
        GameEventManager.OnIGSGameReset -= OnIGSGameReset;
    }

    private void OnIGSGameReset()
    {
        // Animators go back to their default state, and the rig is parked, only if a sequence was
        // running; the flag is cleared either way.
        if (igsActive)
        {
            ResetAnimatorToDefault();
            ActivatePosition(false);
        }

        ResetVariables();
    }

    private void Update()
    {
        // The timeScale > 0 check skips the sync while time is stopped and keeps 1 / timeScale
        // from dividing by zero. Example: a bone Y scale of 0.5 sets timeScale to 0.5 and animator
        // speed to 2.
        if (isCutsceneHandler && cameraBone && TimeManager.timeScale > 0)
        {
            if (cameraBone.transform.localScale.y != TimeManager.timeScale)
            {
                TimeManager.timeScale = cameraBone.transform.localScale.y;
                SetAnimatorSpeed(1 / TimeManager.timeScale);
            }
        }
    }

    #region Animation
    private void ResetAnimatorToDefault()
    {
        for (int i = 0; i < animatorList.Count; i++)
        {
            // Expects every animator to have a state named "default".
            animatorList[i].Play("default");
        }
    }

    private void SetAnimatorSpeed(float animSpeed)
    {
        for (int i = 0; i < animatorList.Count; i++)
        {
            animatorList[i].speed = animSpeed;
        }
    }

    private void OnTriggerIGS(GameSequenceType type, int index, Transform t)
    {
        igsActive = true;

        // Pawns are shown before the rig is moved onto the trigger transform.
        ActivatePosition(true);

        transform.position = t.position;
        transform.rotation = t.rotation;

        // Each non-grab type writes the index into its own float parameter on every animator, and
        // a Grab trigger sets no parameter here. Example: PhaseChange with index 2 sets
        // PPhaseChangeId to 2.0.
        if (type == GameSequenceType.PhaseChange)
        {
            float phaseIndex = index;
            SetAnimParameter(UnitySingleton<HashManager>.Instance.PPhaseChangeId, phaseIndex);
        }
        else if (type == GameSequenceType.GameOver)
        {
            float gameOverId = index;
            SetAnimParameter(UnitySingleton<HashManager>.Instance.PGameOverId, gameOverId);
        }
        else if (type == GameSequenceType.MeleeAttack)
        {
            float meleeId = index;
            SetAnimParameter(UnitySingleton<HashManager>.Instance.PMeleeId, meleeId);
        }

        // When the rig has a camera bone, the camera override is attached to it for the sequence.
        Transform boneCamera = Helper.FindTransform(transform, NORRELIAStrings.boneCamera);
        if (boneCamera)
        {
            GameEventManager.CameraOverrideBoneAtttached(boneCamera);
        }
    }

    private void SetAnimParameter(int hash, float value)
    {
        for (int i = 0; i < animatorList.Count; i++)
        {
            animatorList[i].SetFloat(hash, value);
        }       
    }

    private void OnGrabQTESuccess()
    {
        for (int i = 0; i < animatorList.Count; i++)
        {
            animatorList[i].SetTrigger(UnitySingleton<HashManager>.Instance.TGrabSuccess);
        }
    }

    private void OnInGameSequenceEnd(GameSequenceType sequenceType)
    {
        // Syncing runs before ActivatePosition(false) moves this object, so the child pawns are
        // still at the sequence location when they are synced.
        SyncPawnTransforms(sequenceType);

        ActivatePosition(false);
        igsActive = false;
    }

    private void ActivatePosition(bool enable)
    {
        if (enable)
        {
            SetPawnVisibility(true);
        }
        else
        {
            SetPawnVisibility(false);
            // Parking spot below the origin while no sequence runs; the child pawns move with it.
            transform.position = new Vector3(0, -50, 0);
            for (int i = 0; i < igsPawnControllerList.Count; i++)
            {
                IGSPawnController pawn = igsPawnControllerList[i];

                // Any pawn or actor deactivated during a sequence is switched back on, so it is
                // active for the next one.
                if (!pawn.gameObject.activeSelf)
                {
                    pawn.gameObject.SetActive(true);
                }
            }

            for (int i = 0; i < igsActorControllerList.Count; i++)
            {
                IGSActorController igsActor = igsActorControllerList[i];

                if (!igsActor.gameObject.activeSelf)
                {
                    igsActor.gameObject.SetActive(true);
                }
            }
        }
    }

    private void SetPawnVisibility(bool visible)
    {
        for (int i = 0; i < igsPawnControllerList.Count; i++)
        {
            Helper.SetPawnVisible(igsPawnControllerList[i].gameObject, visible);
        }        
    }

    private void SyncPawnTransforms(GameSequenceType sequenceType)
    {
        // No pawn transform is synced while GrabManager reports transitionToCombat2D.
        if (!UnitySingleton<GrabManager>.Instance.transitionToCombat2D)
        {
            for (int i = 0; i < igsPawnControllerList.Count; i++)
            {
                igsPawnControllerList[i].SyncTransform(sequenceType);
            }
        }
    }
    #endregion
}
