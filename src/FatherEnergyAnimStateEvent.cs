/*
 * In play mode, once the base checks pass, turns the energy effects on a Father actor on or off.
 * It finds the shield and armor-and-sword child objects by name and logs an error for each one
 * that is missing. On each GuardianEnergyRenderer it finds, it sets the alpha at once, and sets
 * the phase either at once or over transitionDuration.
 */
using UnityEngine;
using CinemaDirector;
using DG.Tweening;

[CutsceneItem("Duels", "Father Energy", CinemaGlobalSettings.NotPlayable)]
public class FatherEnergyAnimStateEvent : AnimStateEvent
{
    public bool enable;
    /// <summary>
    /// A value of zero or less sets the phase at once instead of transitioning.
    /// </summary>
    public float transitionDuration;
    /// <summary>
    /// These two flags choose which of the two renderers is looked up and updated.
    /// </summary>
    public bool eventForArmor = true;
    public bool eventForShield = true;

    public override void TriggerForUs(GameObject actor)
    {
        if (!Application.isPlaying)
        {
            return;
        }

        if (actor != null)
        {
            GuardianEnergyRenderer renShield = null;
            GuardianEnergyRenderer renArmorSword = null;

            if (eventForShield)
            {
                Transform shieldTransform = Helper.FindTransform(actor.transform, "VFX_Father_EnergyShield");
                if (shieldTransform != null)
                {
                    renShield = shieldTransform.GetComponent<GuardianEnergyRenderer>();
                }
                else
                {
                    Debug.LogError("Error: shield energy renderer could not be found since no object named VFX_Father_EnergyShield exists in Father.");
                }
            }

            if (eventForArmor)
            {
                Transform armorSwordTransform = 
Helper.FindTransform(actor.transform, "VFX_Father_EnergyArmorSword");
                if (armorSwordTransform != null)
                {
                    renArmorSword = armorSwordTransform.GetComponent<GuardianEnergyRenderer>();
                }
                else
                {
                    Debug.LogError("Error: armor and sword energy renderer could not be found since no object named VFX_Father_EnergyArmorSword exists in Father.");
                }
            }

            // Alpha and phase are both 1 when enabling and both 0 when disabling.
            float p = 0f;
            float a = 0f;

            if (enable)
            {
                p = 1.0f;
                a = 1.0f;
            }

            //By default it is disabled (Alpha 0)
            if (renShield)
            {
                renShield.SetAlpha(p);
                if(transitionDuration > 0f)
                    renShield.SetPhase(a, transitionDuration);
                else
                    renShield.SetPhase(a);
            }

            if (renArmorSword)
            {
                renArmorSword.SetAlpha(p);
                if (transitionDuration > 0f)
                    renArmorSword.SetPhase(a, transitionDuration);
                else
                    renArmorSword.SetPhase(a);
            }
        }
    }
}
