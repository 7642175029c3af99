/*
 * Exposes ambient and reflection intensity values for inspector editing, both defaulting to 1.
 */
using UnityEngine;

public class AmbientAnimator : MonoBehaviour {

    public float ambientIntensity = 1f;
    public float reflectionIntensity = 1f;

    void Update()
    {
        if(!Application.isPlaying ) return;
    }
}
