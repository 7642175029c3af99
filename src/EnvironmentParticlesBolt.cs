/*
 * While activated, emits a burst of particles along a curve from this object to endPoint, at
 * random intervals between minWaitTime and maxWaitTime. Automatic emission is turned off, so
 * particles come only from TriggerBolt's Emit calls. Inner curve points are jittered in position
 * and velocity by distortion, while the two ends stay fixed.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class EnvironmentParticlesBolt : MonoBehaviour
{
    public Transform endPoint;

    public bool playOnAwake =true;
    public int intersections = 5;
    public float distortion = 5f;
    public Vector3 midBending;
    public float minWaitTime = .5f;
    public float maxWaitTime = 1f;

    float waitTime = 0f;
    float timer;
    bool activated;
    ParticleSystem ps;
    ParticleSystem.EmissionModule emissionModule;
    ParticleSystem.EmitParams emitParams;

    Vector3[] pos;
    float fraction;
    Vector3 startLerp, midPoint, endLerp;

    public LineRenderer lineRenderer;

    void GetWaitTime()
    {
        waitTime = Random.Range(minWaitTime, maxWaitTime);
    }

    void Awake()
    {
        GetWaitTime();

        ps = GetComponent<ParticleSystem>();

        emissionModule = ps.emission;
        emissionModule.enabled = false;
        emitParams = new ParticleSystem.EmitParams();

        if (playOnAwake)
        {
            Activate();
        }
    }

    public void Activate()
    {
        activated = true;
    }
    public void Deactivate()
    {
        activated = false;
    }

    void Update()
    {
        if (!activated) return;

        timer += Time.deltaTime;
        // The timer keeps its value across Deactivate, so a reactivated bolt resumes the count
        // where it stopped; a new random wait is drawn after each bolt.
        if (timer > waitTime)
        {
            timer = 0f;
            GetWaitTime();
            TriggerBolt();
        }
    }

    public void UpdateIntersections(float value)
    {
        if (value < 0) return;
        // Fractions are truncated (3.7 gives 3), and negative values are ignored.
        intersections = (int)value;
    }
    public void UpdateDistortion(float value)
    {
        if (value < 0) return;
        distortion = value;
    }

    void ComputePositions()
    {
        // One point per intersection plus both ends, so 5 gives 7 points.
        pos = new Vector3[intersections + 2];
        
        midPoint = (transform.position + endPoint.position) * 0.5f + midBending;

        for (int i = 0; i < pos.Length; i++)
        {
            // Quadratic Bezier built from nested lerps with midPoint as the control point, so the
            // curve bends toward midPoint without passing through it; at fraction 0.5 the point is
            // a quarter start, half midPoint and a quarter end.
            fraction = Mathf.InverseLerp(0, pos.Length - 1, i);

            startLerp = Vector3.Lerp(transform.position, midPoint, fraction);
            endLerp = Vector3.Lerp(midPoint, endPoint.position, fraction);
            pos[i] = Vector3.Lerp(startLerp, endLerp, fraction);
        }
    }

    public void SetLineColor(Color color1, Color color2)
    {
        if (!lineRenderer) return;
        lineRenderer.SetColors(color1, color2);
    }

    void TriggerBolt()
    {
        ComputePositions();

        for (int i = 0; i < pos.Length; i++)
        {
            if (i == 0 || i == pos.Length-1)
            {
                emitParams.position = pos[i];
                emitParams.velocity = Vector3.zero;
            }
            else
            {
                emitParams.position = pos[i] + Random.insideUnitSphere * distortion;
                emitParams.velocity = Random.insideUnitSphere * distortion;
            }

            ps.Emit(emitParams, 1);
        }
    }

    void OnDrawGizmos()
    {
        if (endPoint)
        {
            // Uses the same control point as ComputePositions, drawn as two straight segments.
            Vector3 mid = (transform.position + endPoint.position) * 0.5f + midBending;

            Gizmos.DrawLine(transform.position, mid);
            Gizmos.DrawLine(mid, endPoint.position);
        }

    }
}
