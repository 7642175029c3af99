/*
 * Plays particle systems, AudioSources and AkEvent sound events at normalized points along a
 * timeline lasting totalTime seconds. StartFX resets every entry and activates the controller.
 * Each Update advances a timer, converts it to a 0..1 timeline, and fires each entry once the
 * timeline reaches its timelineStart. Particles are started by activating their GameObject, or
 * with ignoreTimeScale are stepped with Simulate every frame. isActive lets callers such as
 * TimelineFXCombiner see when a run has ended.
 */
using UnityEngine;

public class TimelineFXController : MonoBehaviour
{
	#region Enums and Classes
	[System.Serializable]
	public class TimelineVFX
	{
		public ParticleSystem fx;
		[Range(0f, 1f)]
		public float timelineStart;
		[HideInInspector]
		public bool hasStarted;
	}
	[System.Serializable]
	public class TimelineSFX
	{
		public AudioSource fx;
		[Range(0f, 1f)]
		public float timelineStart;
		[HideInInspector]
		public bool hasStarted;
	}
    [System.Serializable]
    public class TimelineAkSFX
    {
        public AkEvent fx;
        [Range(0f, 1f)]
        public float timelineStart;
        [HideInInspector]
        public bool hasStarted;
    }
    #endregion

    /// <summary>
    /// When false, the controller stays active after the timeline reaches 1, and isActive keeps
    /// reporting true.
    /// </summary>
    public bool stopAtEnd;
    public bool ignoreTimeScale;
    public float totalTime;
    public float referenceTime;

    #region Runtime Variables
    bool isScaled;
    float timeMultiplier;
    [Range(0f, 1f)]
    public float timeline;
    float timer;
    bool activate;
    #endregion

    public bool isActive
    {
        get
        {
            return activate;
        }
    }
	public TimelineVFX[] VFXs;
	public TimelineSFX[] SFXs;
    public TimelineAkSFX[] AkSFXs;

    void Awake()
    {
        InitFX();
    }

    void InitFX()
    {
        // In play mode each particle GameObject is hidden so that it can be re-activated at its
        // start point. A null fx here would throw.
        foreach (var v in VFXs)
        {
            if(Application.isPlaying)
            v.fx.gameObject.SetActive(false);
            v.hasStarted = false;
        }

        foreach (var s in SFXs)
        {
            if (s.fx != null)
            {
                s.fx.Stop();
				// Clearing playOnAwake stops a sound from playing by itself when its object is
				// re-enabled.
				s.fx.playOnAwake = false;
                s.hasStarted = false;
            }
        }

		foreach(var s in AkSFXs)
		{
			s.hasStarted = false;
		}
    }

    [ContextMenu("StartFX")]
    public void StartFX()
    {
        // Resetting every entry first means that calling StartFX during a run restarts it from the
        // beginning.
        InitFX();

        timer = 0f;
        timeline = 0f;

        activate = true;
    }

    [ContextMenu("CancelFX")]
    public void CancelFX()
    {
        InitFX();

        timer = 0f;
        timeline = 0f;

        activate = false;
    }

    void Update()
    {
		timeMultiplier = 1 / (totalTime / referenceTime);

		if (timeMultiplier == 1)
		{
			isScaled = false;
		}
		else
		{
			isScaled = true;
		}

        if (!activate)
            return;

        if (Application.isPlaying)
        {
            if (ignoreTimeScale)
            {
                timer += Time.unscaledDeltaTime;
            }
            else
            {
                timer += Time.deltaTime;
            }

            // Mathf.InverseLerp clamps to 0..1; with a totalTime of 4 and a timer of 1, the
            // timeline is 0.25.
            timeline = Mathf.InverseLerp(0, totalTime, timer);
        }

        if(SFXs.Length != 0)
        {
            TriggerSFXs();
        }

        if (VFXs.Length != 0)
        {
            // With unscaled time, particles are stepped by Simulate instead of playing, so
            // they keep moving while the game is paused.
            if (ignoreTimeScale)
            {
                SimulateFX();
            }
            else
            {
                TriggerVFXs();
            }
        }

        if(AkSFXs.Length != 0)
        {
            TriggerAkSFXs();
        }

        if (Application.isPlaying && timeline >= 1 && stopAtEnd)
        {
            activate = false;
        }
    }

    void TriggerSFXs()
    {
        foreach (var s in SFXs)
        {
            if (Application.isPlaying && !s.hasStarted && timeline >= s.timelineStart)
            {
                if (s.fx != null)
                {
                    // Looping clips use Play so that they keep repeating; other clips use
                    // PlayOneShot. A null source is skipped and is never marked as started.
                    if (s.fx.loop)
                    {
                        s.fx.Play();
                    }
                    else
                    {
                        s.fx.PlayOneShot(s.fx.clip);
                    }
                    s.hasStarted = true;
                }
            }
        }
    }

    void TriggerAkSFXs()
    {
        foreach(var s in AkSFXs)
        {
            if (Application.isPlaying && !s.hasStarted && timeline >= s.timelineStart)
            {
                s.fx.HandleEvent(s.fx.gameObject);
                s.hasStarted = true;
            }
        }
    }

    public void SimulateFX()
    {
        if (VFXs == null || VFXs.Length == 0)
			return;

		foreach (var v in VFXs)
		{
            // Converts both points back to seconds; with a totalTime of 4, a timeline of 0.5 and a
            // start of 0.25, these are 2 and 1.
            float timelineTimer = Mathf.Lerp(0, totalTime, timeline);

            float targetTimer = Mathf.Lerp(0, totalTime, v.timelineStart);

			if (v.fx != null)
            {
                if (timelineTimer >= targetTimer)
                {
                    if (Application.isPlaying && !v.fx.gameObject.activeSelf)
                        v.fx.gameObject.SetActive(true);
                    // Simulate restarts the system by default, so each frame rebuilds it from its
                    // start up to the elapsed time (1 second in the example above).
                    v.fx.Simulate(timelineTimer - targetTimer);
                }
                else
                {
                    // Holds a system that has not started yet at its first frame.
                    v.fx.Simulate(0f);
                }
            }
		}
    }

    void TriggerVFXs()
    {
        foreach (var v in VFXs)
        {
            // Each system is switched on once; after that it runs from its own GameObject until
            // InitFX hides it again.
            if (Application.isPlaying && !v.hasStarted && timeline >= v.timelineStart)
            {
                v.fx.gameObject.SetActive(true);

                v.hasStarted = true;
            }
        }
    }
}
