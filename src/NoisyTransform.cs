/*
 * Makes an object drift around its starting position and sway around its starting facing, each
 * switchable on its own. Update eases toward a target and, once the current period elapses, picks
 * a new random target around the values captured in Awake and a new period between the min and max
 * settings.
 */
using UnityEngine;

public class NoisyTransform : MonoBehaviour 
{
    public bool noisyPosition = true;
    public float noisePosAmplitude = 2f;
    public bool noisePosRandomAmplitude = true;

    public float noisePosFreqMin = 1f;
    public float noisePosFreqMax = 3f;
    float noisePosFreq = 1f;
    
    public bool noisyRotation = true;
    [Tooltip("Angle")]
    public float noiseRotAmplitude = 2f;

    public float noiseRotFreqMin = 1f;
    public float noiseRotFreqMax = 3f;
    float noiseRotFreq = 1f;


    Vector3 initPos;
    Vector3 targetPos;
    Vector3 velocityPos;
    float posTimer;

    Vector3 initRot;
    Vector3 targetRot;
    Vector3 velocityRot;
    float rotTimer;

    void Awake()
    {
        initPos = targetPos = transform.position;
        initRot = targetRot = transform.forward;
    }

    void Update() 
    {
        if (noisyPosition)
        {
            transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocityPos, noisePosFreq);

            posTimer += Time.deltaTime;
            if (posTimer > noisePosFreq)
            {
                TriggerNewPos();
            }
        }

        if (noisyRotation)
        {
            Quaternion newRotation = Quaternion.LookRotation(targetRot);
            // The Slerp fraction is deltaTime divided by the period; for example, 0.016 s with a 2
            // s period moves 0.8% of the remaining angle this frame.
            transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * (1f/noiseRotFreq));

            rotTimer += Time.deltaTime;
            if (rotTimer > noiseRotFreq)
            {
                TriggerNewRot();
            }
        }
    }

    void TriggerNewPos()
    {
        // Inside the sphere gives distances up to the amplitude; on the sphere gives exactly the
        // amplitude.
        targetPos = initPos + ((noisePosRandomAmplitude)? Random.insideUnitSphere : Random.onUnitSphere) * noisePosAmplitude;

        noisePosFreq = Random.Range(noisePosFreqMin, noisePosFreqMax);
        posTimer = 0f;
    }

    void TriggerNewRot()
    {
        // Random Euler angles within ±amplitude degrees rotate the starting forward vector; only
        // the direction is kept, and LookRotation rebuilds the rotation from it.
        targetRot = (Quaternion.Euler(Random.Range(-noiseRotAmplitude, noiseRotAmplitude), Random.Range(-noiseRotAmplitude, noiseRotAmplitude), Random.Range(-noiseRotAmplitude, noiseRotAmplitude)) * initRot).normalized;
        
        noiseRotFreq = Random.Range(noiseRotFreqMin, noiseRotFreqMax);
        rotTimer = 0f;
    }
}
