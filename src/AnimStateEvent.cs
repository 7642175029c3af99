/*
 * Base cutscene actor event that runs its subclass action only when the actor's animator is in the
 * expected state. Init runs once, from either Optimize or Initialize. It caches the actor's
 * animator and the sequence type of the enclosing cutscene handler. If that type is not None,
 * Trigger checks the animator's layer-0 state name, a float parameter, or both, against the
 * timeline track name or the serialized fields. It calls TriggerForUs only when every enabled
 * check passes.
 */
using UnityEngine;
using CinemaDirector;

public class AnimStateEvent : CinemaActorEvent
{
    /// <summary>
    /// When set, the layer-0 current state must match the timeline track's name.
    /// </summary>
    [HideInInspector]
    public bool checkAnimStateName = false;

    /// <summary>
    /// When set, an animator float must equal a given value; which float and which value depend on
    /// whether checkAnimStateName is also set.
    /// </summary>
    [HideInInspector]
    public bool checkParamValue = false;

    [HideInInspector]
    public string paramName;

    [HideInInspector]
    public float paramValue;

    /// <summary>
    /// Both Optimize and Initialize call Init, so this flag keeps the lookups to a single run.
    /// </summary>
    private bool initialized = false;
    private Animator animator;

    /// <summary>
    /// Stays None when no IGSCutsceneHandler is found on this object or its parents, and then
    /// Trigger skips every check.
    /// </summary>
    private GameSequenceType gameSequenceType = GameSequenceType.None;

    public override void Optimize()
    {
        base.Optimize();
        Init();
    }

    public override void Initialize(GameObject Actor)
    {
        base.Initialize (Actor);
        Init ();
    }

    public void Init()
    {
        if (!initialized)
        {
            initialized = true;
            animator = Helper.GetIGSActorAnimator(ActorTrackGroup.Actor.gameObject);
            IGSCutsceneHandler cutsceneHandler = GetComponentInParent<IGSCutsceneHandler>();
            if (cutsceneHandler)
            {
                gameSequenceType = cutsceneHandler.sequenceType;
            }
        }
    }

    public override void Trigger(GameObject actor)
    {
        // With no animator, or a disabled or inactive one, nothing fires, even when no checks
        // apply.
        if (animator != null && animator.isActiveAndEnabled)
        {
            bool trigger = true;

            if (ShouldCheckConditions())
            {
                // With both flags set, the float check uses paramName and paramValue; with only
                // checkParamValue, it derives them from the track name and sequence type.
                bool checkBoth = (checkAnimStateName && checkParamValue);

                if (checkAnimStateName || checkBoth)
                {
                    string name = TimelineTrack.name;
                    if (!animator.GetCurrentAnimatorStateInfo(0).IsName(name))
                    {
                        trigger = false;
                    }
                }

                if (trigger)
                {
                    if (checkParamValue || checkBoth)
                    {
                        string name = null;
                        float param = 0.0f;

                        if (checkBoth)
                        {
                            name = paramName;
                            param = paramValue;
                        }
                        else
                        {
                            // The track name must be the exact name of a member of the sequence's
                            // enum. For example, with MeleeAttack and a track named after a
                            // MeleeSequenceId member whose value is 3, param becomes 3.0f and is
                            // compared with the animator's PMeleeId float.
                            string trackName = TimelineTrack.name;
                            if (gameSequenceType == GameSequenceType.PhaseChange)
                            {
                                param = GetParamValueFromEnumString<PhaseChangeSequenceId>(trackName);
                                name = "PPhaseChangeId";
                            }
                            else if (gameSequenceType == GameSequenceType.GameOver)
                            {
                                param = GetParamValueFromEnumString<GameOverSequenceId>(trackName);
                                name = "PGameOverId";
                            }
                            else if (gameSequenceType == GameSequenceType.MeleeAttack)
                            {
                                param = GetParamValueFromEnumString<MeleeSequenceId>(trackName);
                                name = "PMeleeId";
                            }
                        }

                        // The comparison is exact equality, so the animator parameter must hold
                        // precisely the expected value.
                        if (trigger && animator.GetFloat(name) != param)
                        {
                            trigger = false;
                        }
                    }
                }
            }

            if (trigger)
            {
                TriggerForUs(actor);
            }
        }
    }

    private bool ShouldCheckConditions()
    {
        return gameSequenceType != GameSequenceType.None;
    }

    /// <summary>
    /// Enum.Parse throws if the string names no member, and the unbox through object to int
    /// requires the enum's underlying type to be int.
    /// </summary>
    private float GetParamValueFromEnumString<TEnum>(string enumString) where TEnum : struct, System.IConvertible
    {
        float value = 0.0f;
        TEnum name = (TEnum)System.Enum.Parse(typeof(TEnum), enumString);
        value = (int)(object)name;
        return value;
    }

    /// <summary>
    /// Subclasses override this hook; it runs only after Trigger's checks pass.
    /// </summary>
    public virtual void TriggerForUs(GameObject actor)
    {
        // EMPTY!
    }
}
