/*
 * Spawns footprint and dust particles and fades in running dust according to how far the object
 * moved since the last frame. Speed is that per-frame displacement multiplied by 100, not divided
 * by deltaTime. As speed goes from runMinSpeed to runMaxSpeed, both run emitters scale their start
 * colour from clear and their particle cap from zero up to the values captured in Start.
 * Footprints use a timer whose interval moves from minRate toward maxRate as speed rises from
 * footMinSpeed to footMaxSpeed.
 */
using UnityEngine;

public class FootPrintRunVfx : MonoBehaviour
{
    public float footMinSpeed = 4f;
    public float footMaxSpeed = 18f;
    public float runMinSpeed = 15f;
    public float runMaxSpeed = 30f;

    public ParticleSystem footPrintEmitter;
    public ParticleSystem footHDustEmitter;
    public ParticleSystem footDustsEmitter;

    public ParticleSystem runTopEmitter;
    private Color startTopColor;
    private int startTopMaxParticles;
    public ParticleSystem runDownEmitter;
    private Color startDownColor;
    private int startDownMaxParticles;
    public float minRate = 0.4f;
    public float maxRate = 0.1f;
    private float timer;

    void Start()
    {
        startTopColor = runTopEmitter.startColor;
        startDownColor = runDownEmitter.startColor;

        startTopMaxParticles = runTopEmitter.maxParticles;
        startDownMaxParticles = runDownEmitter.maxParticles;
    }

    private Vector3 lastPos = Vector3.zero;
    private Vector3 dir = Vector3.zero;
    void Update()
    {
        dir = (transform.position - lastPos).normalized;
        // Example: moving 0.1 units in a frame gives speed 10. With the defaults, InverseLerp(4,
        // 18, 10) is about 0.43, so the footprint interval is about 0.27 s and runDegree is 0.
        var speed = Vector3.Distance(transform.position, lastPos) * 100f;
        lastPos = transform.position;

        var footInterval = Mathf.Lerp(minRate, maxRate, 
            Mathf.InverseLerp(footMinSpeed, footMaxSpeed, speed));

        var runDegree = Mathf.InverseLerp(runMinSpeed, runMaxSpeed, speed);
        runTopEmitter.startColor = Color.Lerp(Color.clear, startTopColor, runDegree);
        // The cap is truncated to an int, so a small runDegree can still give a cap of 0.
        runTopEmitter.maxParticles = (int)Mathf.Lerp(0, startTopMaxParticles, runDegree);
        runDownEmitter.startColor = Color.Lerp(Color.clear, startDownColor, runDegree);
        runDownEmitter.maxParticles = (int)Mathf.Lerp(0, startDownMaxParticles, runDegree);

        // When standing still, no footprints are emitted and the timer is left unchanged; the run
        // emitters above are still updated, so they fade out.
        if (speed == 0f)
            return;

        if (timer > footInterval)
        {
            // Vector3.Angle is unsigned; the sign of the cross product's y component picks the
            // side, giving a signed yaw from world forward.
            var angle = Vector3.Angle(dir, Vector3.forward);
            var cross = Vector3.Cross(dir, Vector3.forward);
            if (cross.y > 0f)
                angle = -angle;

            AddFootPrint(angle);
            AddFootDusts();

            timer = 0f;
        }
        else
        {
            timer += Time.deltaTime;
        }
    }

    void AddFootPrint(float rot)
    {
        var emitParams = new ParticleSystem.EmitParams();
        emitParams.startColor = footPrintEmitter.startColor;
        emitParams.startSize = footPrintEmitter.startSize;
        emitParams.startLifetime = footPrintEmitter.startLifetime;
        emitParams.position = footPrintEmitter.transform.position;
        emitParams.rotation = rot;

        footPrintEmitter.Emit(emitParams, 1);
    }

    void AddFootDusts()
    {
        var emitParams = new ParticleSystem.EmitParams();
        emitParams.startColor = footHDustEmitter.startColor;
        emitParams.startSize = footHDustEmitter.startSize;
        emitParams.startLifetime = footHDustEmitter.startLifetime;
        emitParams.position = footHDustEmitter.transform.position;
        // Dust rotation is random, unlike the footprint, which follows the direction of travel.
        emitParams.rotation = Random.Range(-360f, 360f);

        footHDustEmitter.Emit(emitParams, 1);
        // Also emits a burst of three particles using the dust emitter's own settings.
        footDustsEmitter.Emit(3);
    }

}
