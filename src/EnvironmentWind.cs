/*
 * Serializable wind whose force field other code reads. Init seeds force and the first variation
 * before Update runs; with variations off, force is just mainForce, otherwise a random per-axis
 * offset drifts smoothly toward new targets.
 */
using UnityEngine;

[System.Serializable]
public class EnvironmentWind
{
    public Vector3 mainForce;
    public float changeEverySecondsMin = 1f;
    public float changeEverySecondsMax = 2f;

    public Vector3 minVariation = new Vector3(-10f, 0f, -10f);
    public Vector3 maxVariation = new Vector3(10f, 0f, 10f);
    public bool useVariations = false;

    public Vector3 force;
    float changeEverySeconds;
    Vector3 variation;
    Vector3 targetVariation;
    Vector3 vel;
    float timer;

    public void Init()
    {
        force = mainForce;
        changeEverySeconds = changeEverySecondsMin;
        variation = minVariation;
    }

    public void Update()
    {
        if (!useVariations)
        {
            force = mainForce;
            return;
        }


        timer += Time.deltaTime;
        // Each interval draws a new target per axis between minVariation and maxVariation and a
        // new interval length; with the defaults x falls in -10..10 while y stays 0.
        if (timer > changeEverySeconds)
        {
            timer = 0f;
            targetVariation.x = Mathf.Lerp(minVariation.x, maxVariation.x, Random.value);
            targetVariation.y = Mathf.Lerp(minVariation.y, maxVariation.y, Random.value);
            targetVariation.z = Mathf.Lerp(minVariation.z, maxVariation.z, Random.value);
            changeEverySeconds = Mathf.Lerp(changeEverySecondsMin, changeEverySecondsMax, Random.value);
        }

        // The smoothing time equals the interval, so each drift takes about one interval; vel
        // keeps each axis's speed across frames.
        variation.x = Mathf.SmoothDamp(variation.x, targetVariation.x, ref vel.x, changeEverySeconds);
        variation.y = Mathf.SmoothDamp(variation.y, targetVariation.y, ref vel.y, changeEverySeconds);
        variation.z = Mathf.SmoothDamp(variation.z, targetVariation.z, ref vel.z, changeEverySeconds);

        force = mainForce + variation;
    }


}
