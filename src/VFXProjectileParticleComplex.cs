/*
 * Particle-based projectile effect that plays each state by switching child groups under a VFX
 * container on and off. StoreProperties locates the container, the per-state Scalable groups,
 * their particle systems and the PHYSIC child, then previews the loop group; ClearProperties
 * undoes all of this. At runtime SetState takes a duration from the per-state time fields and
 * activates the matching group. Most groups are deactivated and then reactivated, so each one gets
 * a fresh OnDisable and OnEnable even when it was already active. SimulateIn fast-forwards a
 * group's particle systems for previewing.
 */
using System.Collections.Generic;
using UnityEngine;

public class VFXProjectileParticleComplex : VFXProjectile {

    [System.Serializable] public class ScalablesVFX
    {
        public ParticleSystem fx;
        public Vector3 localPos;
        public float startSize;
    }

    /// <summary>
    /// StoreProperties sets this and ClearProperties clears it.
    /// </summary>
    [HideInInspector]
    public bool isStored = false;
    [HideInInspector]
    public Transform vfxGroup = null;
    /// <summary>
    /// FindScalables fills this with each particle system found directly under a Scalable group,
    /// together with its start size and local position at store time.
    /// </summary>
    [HideInInspector]
    public List<ScalablesVFX> scalables = null;
    [HideInInspector]
    public Transform scalableLoop = null;
    [HideInInspector]
    public Transform scalableFadeOut = null;
    [HideInInspector]
    public Transform scalableImpact = null;
    [HideInInspector]
    public Transform scalableDamage = null;
    [HideInInspector]
    public Transform scalableDestroy = null;
    [HideInInspector]
    public Transform scalablePickup = null;
    /// <summary>
    /// Preview flags passed to SimulateIn. StoreProperties sets only the loop flag, while
    /// ClearProperties clears all six.
    /// </summary>
    [HideInInspector]
    public bool simulateScalableLoop = false;
    [HideInInspector]
    public bool simulateScalableFadeOut = false;
    [HideInInspector]
    public bool simulateScalableImpact = false;
    [HideInInspector]
    public bool simulateScalableDamage = false;
    [HideInInspector]
    public bool simulateScalableDestroy = false;
    [HideInInspector]
    public bool simulateScalablePickup = false;

    /// <summary>
    /// StoreProperties copies size here, and ClearProperties sets it to 0 rather than back to 1.
    /// </summary>
    [HideInInspector]
    public float storedSize = 1f;
    /// <summary>
    /// SetState writes these seconds to stateDuration for Fade, Impact, Damage, Destroy and
    /// Transform respectively; Normal and None get 0.
    /// </summary>
    public float fadeoutTime = 0.5f;
    public float impactTime = 0.2f;
    public float damageTime = 0.2f;
    public float destroyTime = 0.5f;
    public float pickupTime = 0.5f;

    /// <summary>
    /// Seconds by which the two-argument SimulateIn advances each particle system.
    /// </summary>
    public float timePreview = 0.2f;

    /// <summary>
    /// Every state group is hidden before SetState(Normal) turns the loop group back on. After
    /// Reset, the loop group is the only active state group, alongside the physic object
    /// reactivated by the base Reset.
    /// </summary>
    public override void Reset ()
	{
		base.Reset ();

        if (scalableLoop)
        {
            scalableLoop.gameObject.SetActive (false);
        }
        if (scalableFadeOut)
        {
            scalableFadeOut.gameObject.SetActive (false);
        }
        if (scalableImpact)
        {
            scalableImpact.gameObject.SetActive (false);
        }
        if (scalableDamage)
        {
            scalableDamage.gameObject.SetActive (false);
        }
        if (scalableDestroy)
        {
            scalableDestroy.gameObject.SetActive (false);
        }
        if (scalablePickup)
        {
            scalablePickup.gameObject.SetActive (false);
        }
		SetState (State.Normal);
	}

	public override void SetState (State newState)
	{
        base.SetState(newState);

        // Special1 and Special2 fall to default, which sets duration 0 and changes no group, so
        // whatever was active stays active.
        switch (state)
		{
            case State.None:
				stateDuration = 0;
				TriggerNone ();
				break;

            case State.Normal:
				stateDuration = 0;
				TriggerLoop ();
				break;

			case State.Fade:
				stateDuration = fadeoutTime;
				TriggerFadeOut ();
				break;

			case State.Impact:
				stateDuration = impactTime;
				TriggerImpact ();
				break;

			case State.Damage:
				stateDuration = damageTime;
				TriggerTakeDamage ();
				break;

			case State.Destroy:
				stateDuration = destroyTime;
				TriggerDestroy ();
				break;

			case State.Transform:
				stateDuration = pickupTime;
				TriggerPickup ();
				break;

			default:
				stateDuration = 0;
				break;
		}
	}

	/// <summary>
	/// These are the same six deactivations as in Reset, leaving no state group visible.
	/// </summary>
	private void TriggerNone ()
	{
        if (scalableLoop)
        {
            scalableLoop.gameObject.SetActive (false);
        }
        if (scalableFadeOut)
        {
            scalableFadeOut.gameObject.SetActive (false);
        }
        if (scalableImpact)
        {
            scalableImpact.gameObject.SetActive (false);
        }
        if (scalableDamage)
        {
            scalableDamage.gameObject.SetActive (false);
        }
        if (scalableDestroy)
        {
            scalableDestroy.gameObject.SetActive (false);
        }
        if (scalablePickup)
        {
            scalablePickup.gameObject.SetActive (false);
        }
    }

	/// <summary>
	/// Switching the group off and then on forces OnDisable and OnEnable even when it is already
	/// active; the other groups are not touched.
	/// </summary>
	public void TriggerLoop ()
	{
        if (scalableLoop)
        {
            scalableLoop.gameObject.SetActive (false);
        }
        if (scalableLoop)
        {
            scalableLoop.gameObject.SetActive (true);
        }
    }
	/// <summary>
	/// The loop is hidden, then the fade-out and impact groups restart together; the damage,
	/// destroy and pickup groups are left as they are.
	/// </summary>
	public void TriggerImpact ()
	{
        if (scalableLoop)
        {
            scalableLoop.gameObject.SetActive (false);
        }
        if (scalableFadeOut)
        {
            scalableFadeOut.gameObject.SetActive (false);
        }
        if (scalableFadeOut)
        {
            scalableFadeOut.gameObject.SetActive (true);
        }
        if (scalableImpact)
        {
            scalableImpact.gameObject.SetActive (false);
        }
        if (scalableImpact)
        {
            scalableImpact.gameObject.SetActive (true);
        }
    }
	/// <summary>
	/// Only the damage group restarts, and the loop group stays active alongside it.
	/// </summary>
	public void TriggerTakeDamage ()
	{
        if (scalableDamage)
        {
            scalableDamage.gameObject.SetActive (false);
        }
        if (scalableDamage)
        {
            scalableDamage.gameObject.SetActive (true);
        }
    }
    /// <summary>
    /// The loop is hidden and the destroy group restarts; the fade-out, impact and damage groups
    /// are not touched.
    /// </summary>
    public void TriggerDestroy ()
	{
        if (scalableLoop)
        {
            scalableLoop.gameObject.SetActive (false);
        }
        if (scalableDestroy)
        {
            scalableDestroy.gameObject.SetActive (false);
        }
        if (scalableDestroy)
        {
            scalableDestroy.gameObject.SetActive (true);
        }
    }
	public void TriggerFadeOut ()
	{
        if (scalableLoop)
        {
            scalableLoop.gameObject.SetActive (false);
        }
        if (scalableFadeOut)
        {
            scalableFadeOut.gameObject.SetActive (false);
        }
        if (scalableFadeOut)
        {
            scalableFadeOut.gameObject.SetActive (true);
        }
    }
    /// <summary>
    /// Reached through State.Transform, this hides every group and then shows only the pickup
    /// group.
    /// </summary>
    public void TriggerPickup ()
	{
        if (scalableLoop)
        {
            scalableLoop.gameObject.SetActive (false);
        }
        if (scalableFadeOut)
        {
            scalableFadeOut.gameObject.SetActive (false);
        }
        if (scalableImpact)
        {
            scalableImpact.gameObject.SetActive (false);
        }
        if (scalableDamage)
        {
            scalableDamage.gameObject.SetActive (false);
        }
        if (scalableDestroy)
        {
            scalableDestroy.gameObject.SetActive (false);
        }
        if (scalablePickup)
        {
            scalablePickup.gameObject.SetActive (false);
        }
        if (scalablePickup)
        {
            scalablePickup.gameObject.SetActive (true);
        }
    }

    /// <summary>
    /// Order matters here: FindGroups must set vfxGroup before FindScalables walks that group's
    /// children. Only the loop group is previewed afterwards.
    /// </summary>
    public void StoreProperties () //Call "StoreProperties" to store all properties automatically
    {
        FindGroups();
        FindScalables();

        var physicTr = transform.Find("PHYSIC");
        if (physicTr)
        {
            physic = physicTr.gameObject;
        }

        simulateScalableLoop = true;
        SimulateIn(scalableLoop, simulateScalableLoop);

        storedSize = size;

        isStored = true;
	}
	void FindGroups ()
	{
		// Any direct child whose name contains VFX is taken, and if several match, the last in
		// sibling order wins. Inside it, each state slot likewise keeps the last child whose name
		// contains its key.
		foreach (Transform vfxGr in transform)
		{
			if (vfxGr.gameObject.name.Contains ("VFX"))
			{
				vfxGroup = vfxGr;
			}
		}

		if (!vfxGroup)
		{
			Debug.LogWarning ("Can't find VFX Group, stop searching");
			return;
		}
		foreach (Transform vfx in vfxGroup)
		{
			if (vfx.gameObject.name.Contains ("ScalableLoop"))
			{
				scalableLoop = vfx;
			}
			if (vfx.gameObject.name.Contains ("ScalableFadeOut"))
			{
				scalableFadeOut = vfx;
			}
			if (vfx.gameObject.name.Contains ("ScalableImpact"))
			{
				scalableImpact = vfx;
			}
			if (vfx.gameObject.name.Contains ("ScalableDamage"))
			{
				scalableDamage = vfx;
			}
			if (vfx.gameObject.name.Contains ("ScalableDestroy"))
			{
				scalableDestroy = vfx;
			}
            if (vfx.gameObject.name.Contains("ScalablePickup"))
            {
                scalablePickup = vfx;
            }
        }
	}
	/// <summary>
	/// The search goes only two levels below vfxGroup: its children whose names contain Scalable,
	/// and their direct children that carry a ParticleSystem. For example, VFX &gt; ScalableLoop
	/// &gt; Sparks with a ParticleSystem yields one entry. The loop variable shadows the vfxGroup
	/// field inside the loop.
	/// </summary>
	void FindScalables ()
	{
		scalables = new List<ScalablesVFX> ();

		foreach (Transform vfxGroup in vfxGroup)
		{
			if (vfxGroup.gameObject.name.Contains ("Scalable"))
			{
				foreach (Transform vfx in vfxGroup)
				{
					if (vfx.GetComponent<ParticleSystem>())
					{
                        ScalablesVFX tmpScalableVFX = new ScalablesVFX();
                        tmpScalableVFX.fx = vfx.GetComponent<ParticleSystem>() as ParticleSystem;
                        tmpScalableVFX.startSize = vfx.GetComponent<ParticleSystem>().startSize;
                        tmpScalableVFX.localPos = vfx.localPosition;

                        scalables.Add (tmpScalableVFX);
					}
				}
			}
		}
	}

    /// <summary>
    /// Each group's particles are cleared before the references are dropped, because SimulateIn
    /// returns at once for a null group.
    /// </summary>
    public void ClearProperties()
    {
        scalables.Clear ();

        simulateScalableLoop = false;
        SimulateIn (scalableLoop, simulateScalableLoop);
        simulateScalableFadeOut = false;
        SimulateIn (scalableFadeOut, simulateScalableFadeOut);
        simulateScalableImpact = false;
        SimulateIn (scalableImpact, simulateScalableImpact);
        simulateScalableDamage = false;;
        SimulateIn (scalableDamage, simulateScalableDamage);
        simulateScalableDestroy = false;;
        SimulateIn (scalableDestroy, simulateScalableDestroy);
        simulateScalablePickup = false;;
        SimulateIn (scalablePickup, simulateScalablePickup);

        physic = null;

        // This chained assignment nulls the container and all six group references in one
        // statement.
        vfxGroup = scalableLoop = scalableFadeOut = scalableImpact = scalableDamage = scalableDestroy = scalablePickup = null;
        storedSize = 0;

        isStored = false;
    }

    /// <summary>
    /// Both Simulate overloads preview only the loop group.
    /// </summary>
    public override void Simulate()
    {
        if (scalableLoop)
        {
            SimulateIn(scalableLoop, true);
        }
    }
    public override void Simulate(float customTime)
    {
        if(scalableLoop)
        {
            SimulateIn(scalableLoop, true, customTime);
        }
    }

    /// <summary>
    /// Only the direct children of the group are inspected. Looping systems advance timePreview
    /// seconds with restart false, so repeated calls accumulate. Non-looping systems use the
    /// default Simulate, which restarts them each call. An inactive preview clears the live
    /// particles instead.
    /// </summary>
    public override void SimulateIn(Transform group, bool active)
    {
        if (!group) return;

        for (int i = 0; i < group.childCount; i++)
        {
            var part = group.GetChild(i).GetComponent<ParticleSystem>();
            if (part)
            {
                if (active)
                {
                    if (part.loop)
                        part.Simulate(timePreview, true, false);
                    else
                        part.Simulate(timePreview);
                }
                else
                {
                    part.Clear();
                }
            }
        }
    }
    /// <summary>
    /// This works like the other overload but advances by customTime instead of timePreview.
    /// </summary>
    public override void SimulateIn(Transform group, bool active, float customTime)
    {
        if (!group) return;

        for (int i = 0; i < group.childCount; i++)
        {
            var part = group.GetChild(i).GetComponent<ParticleSystem>();
            if (part)
            {
                if (active)
                {
                    if (part.loop)
                        part.Simulate(customTime, true, false);
                    else
                        part.Simulate(customTime);
                }
                else
                {
                    part.Clear();
                }
            }
        }
    }
}
