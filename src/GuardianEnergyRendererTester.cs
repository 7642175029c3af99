/*
 * Runs a fixed script against a GuardianEnergyRenderer once, from a Start coroutine. It sets
 * alpha, then steps through SetPhase calls with and without a second argument, then makes 40
 * random phase jumps, and finally calls SetAlpha with a second argument. WaitForSeconds paces
 * every step. The energy field must be assigned before Start, or the first call throws.
 */
using UnityEngine;
using System.Collections;

public class GuardianEnergyRendererTester : MonoBehaviour
{
    public GuardianEnergyRenderer energy = null;
    public float alpha = 0f;

    /// <summary>
    /// start
    /// </summary>
    IEnumerator Start()
    {
        this.energy.SetAlpha(1f);
        // Some waits equal the second argument of the call before them (2 and 5), while others are
        // shorter (0.5 after 1 or 2), so the next call can come before that time has passed.
        yield return new WaitForSeconds(1f);

        this.energy.SetPhase(1f, 2f);
        yield return new WaitForSeconds(2f);

        this.energy.SetPhase(0f, 5f);
        yield return new WaitForSeconds(5f);

        this.energy.SetPhase(1f);
        yield return new WaitForSeconds(2f);

        this.energy.SetPhase(0.8f);
        yield return new WaitForSeconds(0.5f);

        this.energy.SetPhase(0.5f);
        yield return new WaitForSeconds(0.5f);

        this.energy.SetPhase(0.2f);
        yield return new WaitForSeconds(0.5f);


        this.energy.SetPhase(1f, 1f);
        yield return new WaitForSeconds(0.5f);

        this.energy.SetPhase(0f, 1f);
        yield return new WaitForSeconds(0.5f);

        this.energy.SetPhase(0.5f, 2f);
        yield return new WaitForSeconds(0.5f);

        this.energy.SetPhase(0f, 1f);
        yield return new WaitForSeconds(0.5f);

        this.energy.SetPhase(1f);
        yield return new WaitForSeconds(0.2f);

        // Forty steps run 0.1 s apart, each picking a phase between 0.1 and 0.4. With even odds
        // the phase is passed either alone or with a second argument of 0.1.
        for (int i = 0; i < 40; i++)
        {
            if (Random.value > 0.5f)
            {
                this.energy.SetPhase(Mathf.Lerp(0.1f, 0.4f, Random.value));
            }
            else
            {
                this.energy.SetPhase(Mathf.Lerp(0.1f, 0.4f, Random.value), 0.1f);
            }

            yield return new WaitForSeconds(0.1f);
        }

        this.energy.SetPhase(1f, 1f);
        yield return new WaitForSeconds(1f);

        this.energy.SetPhase(0f, 5f);
        yield return new WaitForSeconds(5f);



        // SetPhase(1) and SetAlpha(1) are set at once without a wait, so the alpha sequence below
        // starts from full phase and alpha.
        this.energy.SetPhase(1f);
        this.energy.SetAlpha(1f);

        this.energy.SetAlpha(0f, 2f);
        yield return new WaitForSeconds(2f);

        this.energy.SetAlpha(1f, 2f);
        yield return new WaitForSeconds(2f);

        this.energy.SetAlpha(0f, 1f);
    }

    void Update()
    {
    }
}
