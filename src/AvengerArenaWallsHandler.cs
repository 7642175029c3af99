/*
 * Runs a two-group wall cycle in order: group one fades in, stays, then fades out while group two
 * fades in and stays, and the loop repeats. Each group's renderers share one copied material whose
 * _Activation float drives the look. Colliders and renderers switch on when a group's value leaves
 * zero and off when it returns to zero. Each state runs on a countdown; near the end of a stay the
 * emission pulses, and DisablingAll fades both groups to zero before settling in Disabled.
 * EnableWalls is the public entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class AvengerArenaWallsHandler : MonoBehaviour
{
    private enum EAvengerArenaWallsState
    {
        None = 0,
        Disabled,
        PromptingFirst,
        StayingFirst,
        PromptingSecond,
        StayingSecond,
        DisablingAll
    }

    public GameObject[] wallsFirstGroup;
    public GameObject[] wallsSecondGroup;

    /// <summary>
    /// Copies made in Awake, so the per-group changes leave the source material untouched.
    /// </summary>
    private Material firstSharedMaterial;
    private Material secondSharedMaterial;

    private List<Collider> firstGroupColliders;
    private List<Collider> secondGroupColliders;

    private List<MeshRenderer> firstGroupRenderers;
    private List<MeshRenderer> secondGroupRenderers;

    /// <summary>
    /// Starts as None; Update does nothing in None or Disabled.
    /// </summary>
    private EAvengerArenaWallsState currentState;
    private float currentStateTimer = -1f;
    /// <summary>
    /// Both values stay within 0 to 1 through the Min and Max clamps in Update.
    /// </summary>
    private float activationValue1;
    private float activationValue2;

    public float wallStayDuration = 2f;
    public float transitionDuration = .3f;
    private Color defaultEmissionColor;
    public float disparitionWarningDuration = 0.8f;
    public int disparitionWarningFadesAmount = 2;

    private void Awake()
    {
        firstGroupColliders = new List<Collider>();
        secondGroupColliders = new List<Collider>();

        firstGroupRenderers = new List<MeshRenderer>();
        secondGroupRenderers = new List<MeshRenderer>();

        for(int i = 0; i < wallsFirstGroup.Length; i++)
        {
            MeshRenderer[] meshes = wallsFirstGroup[i].GetComponentsInChildren<MeshRenderer>();
            for(int j = 0; j < meshes.Length; j++)
            {
                if(firstSharedMaterial == null)
                {
                    firstSharedMaterial = Instantiate(meshes[j].sharedMaterial);
                    // The default emission colour is read from the first group's material only and
                    // is used to reset both groups.
                    defaultEmissionColor = firstSharedMaterial.GetColor("_EmissionColor");
                }

                meshes[j].sharedMaterial = firstSharedMaterial;
                firstGroupRenderers.Add(meshes[j]);
            }

            // Only the first collider found under each wall object is toggled.
            Collider collider = wallsFirstGroup[i].GetComponentInChildren<Collider>();
            firstGroupColliders.Add(collider);
        }
        for(int i = 0; i < wallsSecondGroup.Length; i++)
        {
            MeshRenderer[] meshes = wallsSecondGroup[i].GetComponentsInChildren<MeshRenderer>();
            for(int j = 0; j < meshes.Length; j++)
            {
                if(secondSharedMaterial == null)
                {
                    secondSharedMaterial = Instantiate(meshes[j].sharedMaterial);
                }

                meshes[j].sharedMaterial = secondSharedMaterial;
                secondGroupRenderers.Add(meshes[j]);
            }

            Collider collider = wallsSecondGroup[i].GetComponentInChildren<Collider>();
            secondGroupColliders.Add(collider);
        }
    }

    public void EnableWalls(bool enable, bool immediate = false)
    {
        // Clears any emission pulse left from a stay state.
        firstSharedMaterial.SetColor("_EmissionColor", defaultEmissionColor);
        secondSharedMaterial.SetColor("_EmissionColor", defaultEmissionColor);

        if(enable)
        {
            // Enabling during a cycle leaves it running. From None, Disabled or DisablingAll the
            // cycle restarts at PromptingFirst, and the fade continues from the current activation
            // values.
            if(!IsPlayingCycle())
            {
                SwitchToState(EAvengerArenaWallsState.PromptingFirst);
            }
        }
        else
        {
            if(immediate)
            {
                SwitchToState(EAvengerArenaWallsState.Disabled);
            }
            else
            {
                SwitchToState(EAvengerArenaWallsState.DisablingAll);
            }
        }
    }

    private void SwitchToState(EAvengerArenaWallsState newState)
    {
        // Only from a state other than Disabled are both groups zeroed and their colliders and
        // renderers hidden; asking for Disabled again changes nothing.
        if(newState == EAvengerArenaWallsState.Disabled && currentState != EAvengerArenaWallsState.Disabled)
        {
            activationValue1 = 0f;
            activationValue2 = 0f;
            UpdateActivationValues();
            ActivateColliders(true, false);
            ActivateColliders(false, false);
        }
        else if(newState == EAvengerArenaWallsState.StayingFirst || newState == EAvengerArenaWallsState.StayingSecond)
        {
            // With the defaults, the stay lasts 2 - 0.3 - 0.1 = 1.6 seconds.
            currentStateTimer = wallStayDuration - transitionDuration - .1f;
        }
        else if(newState == EAvengerArenaWallsState.PromptingFirst || newState == EAvengerArenaWallsState.PromptingSecond
            || newState == EAvengerArenaWallsState.DisablingAll)
        {
            // With the defaults, 0.3 + 0.1 = 0.4 seconds: the 0.3-second fade finishes with 0.1
            // second to spare.
            currentStateTimer = transitionDuration + .1f;
        }
        currentState = newState;
    }

    private void GoToNextCycleState()
    {
        // Ends the pulse before the next state starts.
        firstSharedMaterial.SetColor("_EmissionColor", defaultEmissionColor);
        secondSharedMaterial.SetColor("_EmissionColor", defaultEmissionColor);

        switch(currentState)
        {
            case EAvengerArenaWallsState.PromptingFirst:
                SwitchToState(EAvengerArenaWallsState.StayingFirst);
                break;
            case EAvengerArenaWallsState.StayingFirst:
                SwitchToState(EAvengerArenaWallsState.PromptingSecond);
                break;
            case EAvengerArenaWallsState.PromptingSecond:
                SwitchToState(EAvengerArenaWallsState.StayingSecond);
                break;
            case EAvengerArenaWallsState.StayingSecond:
                SwitchToState(EAvengerArenaWallsState.PromptingFirst);
                break;
        }
    }

    void Update()
    {
        if(currentState == EAvengerArenaWallsState.Disabled || currentState == EAvengerArenaWallsState.None)
        {
            return;
        }

        float oldActivation1 = activationValue1;
        float oldActivation2 = activationValue2;

        if(currentState == EAvengerArenaWallsState.PromptingFirst)
        {
            // Values move 1/transitionDuration per second, so 0 to 1 takes 0.3 seconds with the
            // default duration.
            activationValue1 = Mathf.Min(1f, activationValue1 + Time.deltaTime / transitionDuration);
            activationValue2 = Mathf.Max(0f, activationValue2 - Time.deltaTime / transitionDuration);
        }
        else if(currentState == EAvengerArenaWallsState.PromptingSecond)
        {
            activationValue1 = Mathf.Max(0f, activationValue1 - Time.deltaTime / transitionDuration);
            activationValue2 = Mathf.Min(1f, activationValue2 + Time.deltaTime / transitionDuration);
        }
        else if(currentState == EAvengerArenaWallsState.DisablingAll)
        {
            activationValue1 = Mathf.Max(0f, activationValue1 - Time.deltaTime / transitionDuration);
            activationValue2 = Mathf.Max(0f, activationValue2 - Time.deltaTime / transitionDuration);
        }

        currentStateTimer -= Time.deltaTime;
        // Clamped at zero so the end-of-state check below fires even after a long frame.
        currentStateTimer = Mathf.Max(currentStateTimer, 0f);

        if(currentState == EAvengerArenaWallsState.StayingFirst || currentState == EAvengerArenaWallsState.StayingSecond)
        {
            if(currentStateTimer <= disparitionWarningDuration)
            {
                // The emission pulses as a triangle wave. With the defaults, fadeDuration is 0.8 /
                // 2 = 0.4. At a timer of 0.7, cyclicTimer is 0.3, which is at least 0.2, so
                // emissionValue is 1 - (0.1 * 2 / 0.4) = 0.5. That gives an alpha of 0.05 + 0.5 *
                // 0.95 = 0.525 and an activation of 0.8 + 0.5 * 0.2 = 0.9.
                float fadeDuration = disparitionWarningDuration / disparitionWarningFadesAmount;
                float cyclicTimer = (currentStateTimer % fadeDuration);
                float emissionValue = 0f;
                if(cyclicTimer >= fadeDuration / 2)
                {
                    emissionValue = 1f - ((fadeDuration - cyclicTimer) * 2 / fadeDuration);
                }
                else
                {
                    emissionValue = 1f - (cyclicTimer * 2 / fadeDuration);
                }

                float colorAlpha =  0.05f + emissionValue * 0.95f;
                Color newEmissionColor = defaultEmissionColor;
                newEmissionColor.a = colorAlpha;
                emissionValue = 0.8f + emissionValue * (1f - 0.8f);

                if(currentState == EAvengerArenaWallsState.StayingFirst)
                {
                    // During the pulse, activation stays between 0.8 and 1, never zero, so the
                    // colliders stay on.
                    activationValue1 = emissionValue;
                    firstSharedMaterial.SetColor("_EmissionColor", newEmissionColor);
                }
                else
                {
                    activationValue2 = emissionValue;
                    secondSharedMaterial.SetColor("_EmissionColor", newEmissionColor);
                }
            }
        }
        if(oldActivation1 != activationValue1 || oldActivation2 != activationValue2)
        {
            UpdateActivationValues();
        }
        // Max clamps values to exactly 0, so these equality tests catch each crossing of zero.
        if(oldActivation1 == 0f && activationValue1 > 0f)
        {
            ActivateColliders(true, true);
        }
        else if(oldActivation1 > 0f && activationValue1 == 0f)
        {
            ActivateColliders(true, false);
        }

        if(oldActivation2 == 0f && activationValue2 > 0f)
        {
            ActivateColliders(false, true);
        }
        else if(oldActivation2 > 0f && activationValue2 == 0f)
        {
            ActivateColliders(false, false);
        }

        if(currentStateTimer <= 0f)
        {
            // A finished cycle state moves to the next one. A finished DisablingAll goes to
            // Disabled through EnableWalls, which also resets the emission.
            if(IsPlayingCycle())
            {
                GoToNextCycleState();
            }
            else if(currentState == EAvengerArenaWallsState.DisablingAll)
            {
                EnableWalls(false, true);
            }
            else
            {
                Debug.LogWarning("Warning: going out of state " + currentState + " with empty timer and no next state?");
            }
        }
    }

    private void UpdateActivationValues()
    {
        firstSharedMaterial.SetFloat("_Activation", activationValue1);
        secondSharedMaterial.SetFloat("_Activation", activationValue2);
    }

    private void ActivateColliders(bool firstGroup, bool enable)
    {
        if(firstGroup)
        {
            for(int i = 0; i < firstGroupColliders.Count; i++)
            {
                firstGroupColliders[i].enabled = enable;
            }
            for(int i = 0; i < firstGroupRenderers.Count; i++)
            {
                firstGroupRenderers[i].enabled = enable;
            }
        }
        else
        {
            for(int i = 0; i < secondGroupColliders.Count; i++)
            {
                secondGroupColliders[i].enabled = enable;
            }
            for(int i = 0; i < secondGroupRenderers.Count; i++)
            {
                secondGroupRenderers[i].enabled = enable;
            }
        }
    }

    private bool IsPlayingCycle()
    {
        return currentState == EAvengerArenaWallsState.PromptingFirst
            || currentState == EAvengerArenaWallsState.PromptingSecond
            || currentState == EAvengerArenaWallsState.StayingFirst
            || currentState == EAvengerArenaWallsState.StayingSecond;
    }

    public bool IsPlaying()
    {
        // Only the four cycle states pass, so this returns the same result as IsPlayingCycle.
        return currentState != EAvengerArenaWallsState.None
            && currentState != EAvengerArenaWallsState.Disabled
            && currentState != EAvengerArenaWallsState.DisablingAll;
    }
}
