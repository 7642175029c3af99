/*
 * Shows a single warning particle at a pawn's weapon, head or shield locator. Awake sets the
 * particle system up for one-particle bursts and picks a default color from the parent Pawn's
 * name. Each Trigger moves the system under the chosen locator, raises StartVFXSpecialWarning,
 * then clears and replays it with the default color or a given one.
 */
using System;
using UnityEngine;

public class VFXSpecialWarning : MonoBehaviour
{
    /// <summary>
    /// Raised on every emission, before the particle plays, even when no particle system is set.
    /// </summary>
    public event Action StartVFXSpecialWarning;
    public enum Position
    {
        Weapon,
        Head,
        Shield
    }

    public ParticleSystem m_particleSystem;
    /// <summary>
    /// Held only to configure emission in Awake.
    /// </summary>
    private ParticleSystem.EmissionModule em;

    private Color defaultColor = Color.white;

    public Transform weaponLocator;
    public Transform headLocator;
    public Transform shieldLocator;


    void Awake ()
    {
        // Falls back to a ParticleSystem on this object; with none, Awake stops here and the
        // default color stays white.
        if (m_particleSystem == null)
        {
            m_particleSystem = gameObject.GetComponent<ParticleSystem>();
        }

        if (m_particleSystem == null)
        {
            return;
        }

        ClearParticles ();

        // Set up for one warning at a time: no continuous emission, a cap of one live particle and
        // a single burst at time 0 on each Play.
        m_particleSystem.playOnAwake = false;
        m_particleSystem.maxParticles = 1;

        em = m_particleSystem.emission;
        em.rate = new ParticleSystem.MinMaxCurve(0);
        em.SetBursts(new ParticleSystem.Burst[] { new ParticleSystem.Burst(0f, 1) });
        em.enabled = true;

        // Both defaults read Tweakables.instance, so that object has to exist by Awake, and
        // SetDefaultColor also needs a Pawn on this object or a parent.
        SetDefaultColor();
        SetDefaultSize();
    }

    private void ClearParticles()
    {
        m_particleSystem.Stop();
        m_particleSystem.Clear();
    }

    /// <summary>
    /// Clearing first removes any particle still showing, so each call replaces the previous
    /// warning; the cap of one particle limits the Play burst plus Emit(1) to a single particle.
    /// </summary>
    private void EmitWarningParticle(Color color)
    {
        if (StartVFXSpecialWarning != null)
            StartVFXSpecialWarning();
        if (m_particleSystem != null)
        {
            ClearParticles();
            m_particleSystem.startColor = color;

            m_particleSystem.Play();
            m_particleSystem.Emit(1);
        }
    }

    private void SetDefaultSize()
    {
        m_particleSystem.startSize = Tweakables.instance.vfxSettings.specialWarningSettings.defaultStartSize;
    }

    /// <summary>
    /// Maps the parent Pawn's pawnName to its color in the tweakable settings; matching is exact
    /// and case-sensitive, and any other name gets white.
    /// </summary>
    private void SetDefaultColor()
    {
        string p_pawnName = GetComponentInParent<Pawn>().pawnName;
        switch (p_pawnName)
        {
            case "MC":
                defaultColor = Tweakables.instance.vfxSettings.specialWarningSettings.defaultColors.McDefaultColor;
                break;
            case "Law":
                defaultColor = Tweakables.instance.vfxSettings.specialWarningSettings.defaultColors.LawDefaultColor;
                break;
            case "Nemesis":
                defaultColor = Tweakables.instance.vfxSettings.specialWarningSettings.defaultColors.NemesisDefaultColor;
                break;
            case "Wise":
                defaultColor = Tweakables.instance.vfxSettings.specialWarningSettings.defaultColors.WiseDefaultColor;
                break;
            case "Scale":
                defaultColor = Tweakables.instance.vfxSettings.specialWarningSettings.defaultColors.ScaleDefaultColor;
                break;
            case "Father":
                defaultColor = Tweakables.instance.vfxSettings.specialWarningSettings.defaultColors.FatherDefaultColor;
                break;
            case "Wing":
                defaultColor = Tweakables.instance.vfxSettings.specialWarningSettings.defaultColors.WingDefaultColor;
                break;
            case "Avenger":
                defaultColor = Tweakables.instance.vfxSettings.specialWarningSettings.defaultColors.AvengerDefaultColor;
                break;
            case "Voice":
                defaultColor = Tweakables.instance.vfxSettings.specialWarningSettings.defaultColors.VoiceDefaultColor;
                break;
            case "Maze":
                defaultColor = Tweakables.instance.vfxSettings.specialWarningSettings.defaultColors.MazeDefaultColor;
                break;
            case "Challenger":
                defaultColor = Tweakables.instance.vfxSettings.specialWarningSettings.defaultColors.ChallengerDefaultColor;
                break;
            case "Horn":
                defaultColor = Tweakables.instance.vfxSettings.specialWarningSettings.defaultColors.HornDefaultColor;
                break;
            case "Mothership":
                defaultColor = Tweakables.instance.vfxSettings.specialWarningSettings.defaultColors.MothershipDefaultColor;
                break;
            case "Bernard":
                defaultColor = Tweakables.instance.vfxSettings.specialWarningSettings.defaultColors.BernardDefaultColor;
                break;
            default:
                defaultColor = Color.white;
                break;
        }
        m_particleSystem.startColor = defaultColor;
    }

    /// <summary>
    /// Uses the pawn's default color chosen in Awake.
    /// </summary>
    public void Trigger (Position target)
    {
        SetWarningParticlePosition(target);
        EmitWarningParticle(defaultColor);
    }

    /// <summary>
    /// Uses a caller-chosen color for this warning only; the default color is left as it was for
    /// later calls.
    /// </summary>
    public void Trigger(Position target, Color color)
    {
        SetWarningParticlePosition(target);
        EmitWarningParticle(color);
    }

    private void SetWarningParticlePosition(Position target)
    {
        // Reparenting makes the particle follow the locator, and zeroing the local position puts
        // it at the locator's origin.
        m_particleSystem.transform.parent = GetTargetTransform(target);
        m_particleSystem.transform.localPosition = Vector3.zero;
    }

	/// <summary>
	/// Each position falls back to this object's transform when its locator is unassigned.
	/// </summary>
	private Transform GetTargetTransform(Position target)
	{
		switch (target) 
		{
            case Position.Weapon:
                if (weaponLocator != null)
                    return weaponLocator;
                break;
            case Position.Head:
                if (headLocator != null)
                    return headLocator;
                break;
            case Position.Shield:
                if (shieldLocator != null)
                    return shieldLocator;
                break;
        }

        return this.transform;
	}
}
