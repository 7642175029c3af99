/*
 * Plays a set of timed VFX, SFX and AkSFX elements against one timer. In play mode, Update
 * advances timer by Time.deltaTime and starts each element once timer passes its startTime. In
 * edit mode, EditorUpdate advances the timer from VFXTime and calls Simulate on each VFX element
 * instead, so the effect can be previewed. Loop sections in vfxLoops hold the timeline at a point
 * while loopTimer runs and the looped elements tied to that section play, until SkipLoop moves on.
 * When the object sits under a Pawn, OnEnable subscribes to game events that can stop the timeline
 * early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VFXTimeline : MonoBehaviour
{
    public event Action PlayVFX;
    public event Action StopVFX;

    /// <summary>
    /// One hold point: startTime is the main-timer time where the section begins, isPlaying marks
    /// that it has been reached, and isSkipped is set by SkipLoop to let the timer move past it.
    /// </summary>
    [Serializable]
    public class VFXLoop
    {
        public float startTime = 0f;        
        public bool isPlaying = false;
        public bool isSkipped = false;
    }

    /// <summary>
    /// Chooses which hit kinds stop the timeline in StopOnHit: a plain or charged bullet, or a
    /// plain or charged sword slash.
    /// </summary>
    [Serializable]
    public class StopOnHitProperties
    {
        public bool stopOnSlash;
        public bool stopOnChargedSlash;
        public bool stopOnBullet;
        public bool stopOnChargedBullet;
    }

    [HideInInspector]
    public bool isPlaying = false;

    public float duration = 1f;
    public bool loop = false;
    public bool playOnEnable = false;
    public bool keepPlayingAtEnd = false;
    /// <summary>
    /// Seconds since Play on the main timeline; in Update it stands still while a loop section is
    /// active.
    /// </summary>
    public float timer = 0f;

    public float editorSpeed = 1f;
    float deltaTime;

    public GameObject model;
    public AnimationClip modelAnim;
    public bool useRootMotion = false;

    public GameObject deactivateOnPlay;    
    public VFXTimeline stopVfxOnPlay;

    public VFXLoop[] vfxLoops = new VFXLoop[0];
    /// <summary>
    /// Seconds spent in the current loop section. Play, Stop and SkipLoop reset it, and in edit
    /// mode looped elements are simulated with it.
    /// </summary>
    public float loopTimer = 0f;
    /// <summary>
    /// Index of the loop section in progress; it equals vfxLoops.Length once every section has been
    /// skipped.
    /// </summary>
    public int currentVfxLoop = 0;

    [HideInInspector]
    public List<VFXElement> vfxElements = new List<VFXElement>();
    [HideInInspector]
    public List<SFXElement> sfxElements = new List<SFXElement>();
	[HideInInspector]
	public List<AkSFXElement> akSfxElements = new List<AkSFXElement>();

    public Collider vfxCollider;

    [Tooltip("Used only for looping/keepPlayingAtEnd VFX")]
    public bool stopOnMoveWillEnd = false;

    [Tooltip("Used only for looping/keepPlayingAtEnd VFX")]
    public bool stopOnHit = false;
    public StopOnHitProperties stopOnHitProperties;

    [Tooltip("Used only for looping/keepPlayingAtEnd VFX")]
    public bool stopOnVFXTriggerEvent = false;
    public VFXTrigger.VFXTriggerEvent[] stopOnVFXTriggerEvents;

    Pawn pawnOwner;

    void OnEnable()
    {
        // Subscriptions happen only under a Pawn: OnSkipPhase is then always subscribed, and the
        // other events according to their flags.
        pawnOwner = GetComponentInParent<Pawn>();
        if(pawnOwner)
        {
            GameEventManager.OnSkipPhase += StopOnSkipPhase;
            if(stopOnMoveWillEnd)
            {
                GameEventManager.OnMoveWillEnd += StopOnMove;
            }
            if(stopOnHit)
            {
                GameEventManager.OnHit += StopOnHit;
            }
            if(stopOnVFXTriggerEvent)
            {
                GameEventManager.OnVFXStart += StopOnVFXTriggerEvent;
            }
        }

        if (playOnEnable)
        {
            Play();
        }
    }

    void OnDisable()
    {
        // The flags are read again here, so they must keep their OnEnable values for each handler
        // to be removed.
        if(pawnOwner)
        {
            GameEventManager.OnSkipPhase -= StopOnSkipPhase;
            if(stopOnMoveWillEnd)
            {
                GameEventManager.OnMoveWillEnd -= StopOnMove;
            }
            if(stopOnHit)
            {
                GameEventManager.OnHit -= StopOnHit;
            }
            if(stopOnVFXTriggerEvent)
            {
                GameEventManager.OnVFXStart -= StopOnVFXTriggerEvent;
            }
        }
    }

    void StopOnSkipPhase()
    {
        Stop();
    }

    void StopOnMove(GameObject go)
    {
        // Stops only when the owner pawn's own move ends, and never when that pawn is the player.
        if(go != pawnOwner.gameObject)
        {
            return;
        }

        if(pawnOwner.IsPlayer())
        {
            return;
        }

        Stop();
    }

    void StopOnHit(HitResolution hitRes)
    {
        if(hitRes == null)
        {
            return;
        }

        if(hitRes.targetPawnOwner == null)
        {
            return;
        }

        if(hitRes.targetPawnOwner != pawnOwner)
        {
            return;
        }

        if(hitRes.hitProperties == null)
        {
            return;
        }

        // Each of the four checks pairs a hit type and charged state with its flag, and any match
        // stops the timeline; for example, a charged sword hit stops it only if stopOnChargedSlash
        // is set.
        bool stopVfx = false;

        if(hitRes.hitProperties.type == HitProperties.EHitType.Bullet && !hitRes.hitProperties.charged && stopOnHitProperties.stopOnBullet)
        {
            stopVfx = true;
        }
        if(hitRes.hitProperties.type == HitProperties.EHitType.Bullet && hitRes.hitProperties.charged && stopOnHitProperties.stopOnChargedBullet)
        {
            stopVfx = true;
        }

        if(hitRes.hitProperties.type == HitProperties.EHitType.Sword && !hitRes.hitProperties.charged && stopOnHitProperties.stopOnSlash)
        {
            stopVfx = true;
        }
        if(hitRes.hitProperties.type == HitProperties.EHitType.Sword && hitRes.hitProperties.charged && stopOnHitProperties.stopOnChargedSlash)
        {
            stopVfx = true;
        }

        if(stopVfx)
        {
            Stop();
        }
    }

    void StopOnVFXTriggerEvent(VFXTrigger.VFXTriggerEvent vfxEvent, GameObject sender)
    {
        // Reacts only while the owner is the current boss pawn, and stops on the first listed
        // event that matches.
        if(pawnOwner != PawnManager.Instance.GetCurrentBossPawn())
        {
            return;
        }

        if(stopOnVFXTriggerEvents.Length < 1)
        {
            return;
        }

        for (int i = 0; i < stopOnVFXTriggerEvents.Length; i++)
        {
            if(stopOnVFXTriggerEvents[i] == vfxEvent)
            {
                Stop();
                return;
            }
        }
    }

	void Awake()
	{
		RuntimeInit();
	}

    void Update()
    {
        if (isPlaying)
        {
            if(vfxLoops.Length > 0)
            {
                if(currentVfxLoop < vfxLoops.Length)
                {
                    // Once the current section's startTime is reached and the section is not
                    // skipped, timer stops advancing and loopTimer runs instead. For example, a
                    // section at 0.5 s holds timer at its first frame at or after 0.5 until
                    // SkipLoop marks the section skipped, and then timer resumes.
                    if(timer >= vfxLoops[currentVfxLoop].startTime && !vfxLoops[currentVfxLoop].isSkipped)
                    {
                        vfxLoops[currentVfxLoop].isPlaying = true;
                        loopTimer += Time.deltaTime;
                    }
                    else
                    {
                        timer += Time.deltaTime;
                    }
                }
                else
                {
                    timer += Time.deltaTime;
                }
            }
            else
            {
                timer += Time.deltaTime;
            }
        }
        else
        {
            return;
        }

        // Only elements whose isPlaying is false get started. Looped elements also need their
        // playInLoop to equal currentVfxLoop, so an element for section 1 waits until section 0
        // has been skipped.
        for (int i = 0; i < vfxElements.Count; i++)
        {
            VFXElement elem = vfxElements[i];

            if (elem)
            {
                if (timer >= elem.startTime && !elem.isPlaying)
                {
                    if (elem.loop)
                    {
                        if (elem.playInLoop == currentVfxLoop)
                        {
                            elem.Play();
                        }
                    }
                    else
                    {
                        elem.Play();
                    }
                }
            }
        }

        for (int j = 0; j < sfxElements.Count; j++)
        {
            SFXElement elem = sfxElements[j];

            if (elem)
            {
                if (timer >= elem.startTime && !elem.isPlaying)
                {
                    if (elem.loop)
                    {
                        if (elem.playInLoop == currentVfxLoop)
                        {
                            elem.Play();
                        }
                    }
                    else
                    {
                        elem.Play();
                    }
                }
            }
        }
		for (int j = 0; j < akSfxElements.Count; j++)
		{
			AkSFXElement elem = akSfxElements[j];
			
			if (elem)
			{
				if (timer >= elem.startTime && !elem.isPlaying)
				{
					if (elem.loop)
					{
						if (elem.playInLoop == currentVfxLoop)
						{
							elem.Play();
						}
					}
					else
					{
						elem.Play();
					}
				}
			}
		}

        // At the end, StopVFX is raised and the timeline is reset unless keepPlayingAtEnd is set;
        // with loop set, Play restarts it from 0 in either case.
        if (timer >= duration)
        {
            if (!keepPlayingAtEnd)
            {
                if (StopVFX != null)
                {
                    StopVFX();
                }
                Stop();
            }

            if (loop)
            {
                Play();
            }
        }

        if (model && modelAnim)
        {
            // The model's clip is sampled at the timeline time, so its pose follows the effect.
            modelAnim.SampleAnimation(model, timer);

            // The root bone is looked up as a direct child of the model in either capitalization;
            // if it is missing, this frame ends without root motion.
            Transform root = model.transform.Find("bn_Root");

            if (root == null)
            {
                root = model.transform.Find("bn_root");
            }

            if (root == null)
            {
                return;
            }

            if (useRootMotion)
            {
                // Root motion copies the bone's horizontal position to this object and keeps the
                // model's height.
                transform.position = new Vector3(root.position.x, model.transform.position.y, root.position.z);
            }
        }
    }

    public void EditorUpdate()
    {
        // Runs in edit mode only, and only with at least one VFX element, so a timeline holding
        // only sound elements does not advance here.
        if(Application.isPlaying)
        {
            return;
        }

        if (vfxElements.Count < 1)
        {
            return;
        }

        if (isPlaying)
        {
            deltaTime = VFXTime.instance.deltaTime;

            // Unlike Update, timer keeps advancing here during a loop section, scaled by
            // editorSpeed, while loopTimer runs alongside it.
            timer += deltaTime * editorSpeed;

            if(vfxLoops.Length > 0)
            {
                if(currentVfxLoop < vfxLoops.Length)
                {
                    if(timer >= vfxLoops[currentVfxLoop].startTime && !vfxLoops[currentVfxLoop].isSkipped)
                    {
                        vfxLoops[currentVfxLoop].isPlaying = true;
                        loopTimer += deltaTime * editorSpeed;
                    }
                }               
            }
        }

        foreach (VFXElement elem in vfxElements)
        {
            if (elem)
            {
                // Elements past their start are simulated at their own local time: timer minus
                // startTime, or loopTimer for looped ones. Elements not yet started are stopped
                // with hardStop true.
                if (timer >= elem.startTime)
                {
                    if(elem.loop)
                    {
                        if(elem.playInLoop == currentVfxLoop)
                        {
                            elem.Simulate(loopTimer);
                        }
                    }
                    else
                    {
                        elem.Simulate(timer - elem.startTime);
                    }                    
                }
                else
                {
                    elem.Stop(true);
                }
            }
        }

        if (timer >= duration)
        {
            if (!keepPlayingAtEnd)
            {
                Stop();
            }

            if(loop)
            {
                Play();
            }
        }

        if (model && modelAnim)
        {
            modelAnim.SampleAnimation(model, timer);

            Transform root = model.transform.Find("bn_Root");

            if (root == null)
            {
                root = model.transform.Find("bn_root");
            }

            if (root == null)
            {
                return;
            }

            if (useRootMotion)
            {
                transform.position = new Vector3(root.position.x, model.transform.position.y, root.position.z);
            }
        }
    }

    public void Play(bool preWarm = false)
    {
        // Stop resets the timer, the loop sections and every element first, so Play always starts
        // from 0.
        Stop();
        timer = 0f;
        loopTimer = 0f;
        isPlaying = true;

        // preWarm runs one Update right away, which starts elements due at time 0 in the same call
        // and advances timer by the frame's Time.deltaTime.
        if (preWarm)
        {
            Update();
        }

        if (PlayVFX != null)
        {
            PlayVFX();
        }

        // The other timeline is stopped only in play mode, and only while it is playing.
        if (stopVfxOnPlay && Application.isPlaying && stopVfxOnPlay.isPlaying)
        {
            stopVfxOnPlay.Stop();
        }

        if (!Application.isPlaying)
        {
            return;
        }

        if (deactivateOnPlay)
        {
            deactivateOnPlay.SetActive(false);
        }

        if (vfxCollider)
        {
            vfxCollider.enabled = true;
            // Detaching the collider keeps it where it is in the world while this object moves;
            // InitTimeline disables it and parents it back.
            vfxCollider.transform.parent = null;
        }
    }

    public void Stop()
    {
        // Cancels pending SkipLoopIn coroutines, but only during play mode.
        if (Application.isPlaying && isPlaying)
        {
            StopAllCoroutines();
        }

        InitTimeline();
        StopAllVFX(false);
        StopAllSFX();
    }

    /// <summary>
    /// Does the same reset as Stop, but passes hardStop true to the VFX elements and leaves
    /// coroutines running.
    /// </summary>
    public void HardStop()
    {
        InitTimeline();
        StopAllVFX(true);
        StopAllSFX();
    }

    /// <summary>
    /// Called from Awake: resets the timeline and lets each VFX element run its own runtime setup.
    /// </summary>
    void RuntimeInit()
    {
        InitTimeline();

        foreach (VFXElement elem in vfxElements)
        {
            if (elem)
            {
                elem.RuntimeInit();
            }
        }
    }

    void InitTimeline()
    {
        timer = 0f;
        loopTimer = 0f;
        isPlaying = false;

        currentVfxLoop = 0;

        // Clearing isSkipped makes every loop section hold the timer again on the next play.
        foreach (VFXLoop loop in vfxLoops)
        {
            loop.isPlaying = false;
            loop.isSkipped = false;
        }

        if (!Application.isPlaying)
        {
            return;
        }

        if (vfxCollider)
        {
            vfxCollider.enabled = false;
            vfxCollider.transform.parent = transform;
        }
    }

    void StopAllVFX(bool hardStop)
    {
        for (int i = 0; i < vfxElements.Count; i++)
        {
            VFXElement elem = vfxElements[i];

            if (elem)
            {
                elem.Stop(hardStop);
            }
        }
    }

    void StopAllSFX()
    {
        for (int i = 0; i < sfxElements.Count; i++)
        {
            SFXElement elem = sfxElements[i];

            if (elem)
            {
                elem.Stop();
            }
        }
		for (int i = 0; i < akSfxElements.Count; i++)
		{
			AkSFXElement elem = akSfxElements[i];
			
			if (elem)
			{
				elem.Stop();
			}
		}
    }

    /// <summary>
    /// Coroutine: yields Yielders.WaitForSeconds(value) and then skips the current loop section;
    /// Stop cancels it at runtime.
    /// </summary>
    public IEnumerator SkipLoopIn(float value)
    {
        yield return Yielders.WaitForSeconds(value);
        SkipLoop();
    }

    public void SkipLoop()
    {
        // Past the last section nothing happens. With no sections, Length - 1 is -1, so index 0
        // returns as well.
        if(currentVfxLoop > vfxLoops.Length - 1)
        {
            return;
        }

        loopTimer = 0f;

        vfxLoops[currentVfxLoop].isPlaying = false;
        vfxLoops[currentVfxLoop].isSkipped = true;

        // Looping VFX, SFX and AkSFX elements of the skipped section are stopped here.
        for (int i = 0; i < vfxElements.Count; i++)
        {
            VFXElement elem = vfxElements[i];

            if (elem && elem.loop && elem.playInLoop == currentVfxLoop)
            {
                elem.Stop(false);
            }
        }

        for (int j = 0; j < sfxElements.Count; j++)
        {
            SFXElement elem = sfxElements[j];

            if (elem && elem.loop && elem.playInLoop == currentVfxLoop)
            {
                elem.Stop();
            }
        }

        for (int k = 0; k < akSfxElements.Count; k++)
        {
            AkSFXElement elem = akSfxElements[k];

            if (elem && elem.loop && elem.playInLoop == currentVfxLoop)
            {
                elem.Stop();
            }
        }

        // Moving the index on lets timer resume in Update and makes the next section's looped
        // elements eligible to start.
        currentVfxLoop++;
    }
}
