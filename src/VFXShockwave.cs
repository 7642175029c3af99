/*
 * Drives a shockwave's visuals: a ring mesh set by six nested transforms, charging arc particles,
 * ground impact bursts, dust, optional 2D timelines and ground warning planes. Init has to run
 * first, because it resolves the Shockwave logic component and the dust particle system that later
 * setters use, and then applies alpha, radius, height, width and color. The radius, width and
 * height setters store their value and call UpdateGraphics, which recomputes the ring scales and
 * apex heights. StartShockwave runs a coroutine that copies currentRadius and currentWidth from
 * the logic component every frame until StopShockwave stops it and fades out. Charges and fades
 * also run as coroutines, and a new call replaces the running one. Warning planes are built on
 * first use.
 */
using UnityEngine;

public class VFXShockwave : MonoBehaviour
{
    /// <summary>
    /// Supplies currentRadius and currentWidth while the shockwave runs; Init looks it up in the
    /// parents when unassigned.
    /// </summary>
    public Shockwave shockwaveLogic;
    
    [System.Serializable]
    public class Structura
    {
        public Renderer renderer;
        public Transform minEnd;
        public Transform min;
        public Transform minApex;
        public Transform maxApex;
        public Transform max;
        public Transform maxEnd;
    }
    public Structura structura;

    [System.Serializable]
    public class ShockwaveCharge
    {
        [HideInInspector] public float radius;
        [HideInInspector] public float phase;
        public ParticleLines smallArcs;
        public ParticleLines bigArcs;
        public AnimationCurve arcsColorCurve;
    }
    public ShockwaveCharge chargeVFX;

    [System.Serializable]
    public class ShockwaveGroundImpact
    {
        public ParticleSystem mesh;
        public ParticleSystem sparkles;
        public ParticleSystem sparklesUp;
        public ParticleSystem light;
    }
    public ShockwaveGroundImpact groundImpactVFX;
    [System.Serializable]
    public class Apex
    {
        [Range(0f, 1f)]
        public float side = 0.6f;
        [Range(0f, 1f)]
        public float width = 0.2f;
    }
    public Apex apex;
    [System.Serializable]
    public class SFXDummies
    {
        public GameObject startCharge;
        public GameObject startShockwave;
        public GameObject groundImpact;
    }
    public SFXDummies sfxDummies;
    /// <summary>
    /// Scale margin added outside max and taken off inside min for the end transforms, limited to
    /// the radius.
    /// </summary>
    public float endOffset = 0.5f;
    public Transform dustsParticles;
    private ParticleSystem dustsPs;
    public VFXTimeline add2dFront;
    public VFXTimeline add2dBack;
    /// <summary>
    /// When set, UpdateGraphics disables the ring renderer so only the 2D timelines show.
    /// </summary>
    public bool useOnly2dShockwave = false;
    /// <summary>
    /// Starts at 1, so an Init with alpha 1 makes SetAlpha return early.
    /// </summary>
    private float alpha = 1;
    private Color color = Color.red;
    private float height = 0.25f;
    public float radius { get; private set; }
    public float width { get; private set; }
    public bool hasFadeOut { get; private set; }

    public void Init(float _alpha, float _radius, float _height, float _width, Color _color)
    {
        // Only logs an error when no Shockwave is found in the parents; Init carries on either
        // way.
        if (shockwaveLogic == null)
        {
            shockwaveLogic = GetComponentInParent<Shockwave>();
            if (shockwaveLogic == null)
            {
                Debug.LogError("Can't find logic shockwave!", gameObject);
            }
        }

        // dustsPs has to be cached before the setters below, since SetAlpha, SetColor and
        // UpdateGraphics all write to it.
        if (dustsPs == null)
        {
            dustsPs = dustsParticles.GetComponent<ParticleSystem>();
        }

        // SetColor runs last, so the dust start color picks up the new color even when SetAlpha
        // returned early because alpha was unchanged.
        SetAlpha(_alpha);
        SetRadius(_radius);
        SetHeight(_height);
        SetWidth(_width);
        SetColor(_color);
        
        // Disable charge VFX
        EnableParticleSystemEmission(chargeVFX.smallArcs._ps, false);
        EnableParticleSystemEmission(chargeVFX.bigArcs._ps, false);

        // Init warnings
        if (plainWarning != null && plainWarning.renderer != null)
        {
            plainWarning.renderer.gameObject.SetActive(false);
        }
        if (ringWarning != null && ringWarning.renderer != null)
        {
            ringWarning.renderer.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// ParticleSystem.emission returns a module struct whose setters write straight to the system,
    /// so assigning through the local copy takes effect.
    /// </summary>
    private void EnableParticleSystemEmission(ParticleSystem ps, bool value)
    {
        var emmission = ps.emission;
        emmission.enabled = value;
    }

    /// <summary>
    /// Sets a constant emission rate; UpdateGraphics uses it to scale dust emission with radius.
    /// </summary>
    private void SetParticleSystemEmissionRate(ParticleSystem ps, float value)
    {
        var emmission = ps.emission;
        emmission.rate = new ParticleSystem.MinMaxCurve(value);
    }

    private Coroutine chargeCoroutine;

    public void StartCharge(float chargeRadius, float duration)
    {
        // Stops the previous charge coroutine, if any, before a new one starts.
        if (chargeCoroutine != null)
        {
            StopCoroutine(chargeCoroutine);
            chargeCoroutine = null;
        }

        // A radius or duration of zero or less only cancels the running charge and starts nothing.
        if (chargeRadius <= 0f || duration <= 0f)
        {
            return;
        }

        chargeCoroutine = StartCoroutine(Charge(chargeRadius, duration));
    }

    /// <summary>
    /// Phase rises by deltaTime / duration per frame, so a 2 second charge crosses 0.5 after about
    /// one second.
    /// </summary>
    private System.Collections.IEnumerator Charge(float chargeRadius, float duration)
    {
        sfxDummies.startCharge.SetActive(true);
        float phase = 0f;

        SetCharge(chargeRadius);
        SetChargePhase(phase);

        // Phase is clamped to 1 and the loop ends once it reaches 1;
        // the last SetChargePhase(1) turns emission off.
        while (phase < 1f)
        {
            phase += Time.deltaTime * (1f / duration);
            phase = Mathf.Clamp01(phase);
            SetChargePhase(phase);

            yield return null;
        }
    }

    /// <summary>
    /// Scales both arc systems to the charge radius in x and y and caps their particles at 20 ×
    /// radius × the stored phase; radius 2 at phase 0.5 allows 20 particles.
    /// </summary>
    private void SetCharge(float chargeRadius)
    {
        chargeVFX.radius = chargeRadius;
        chargeVFX.smallArcs._ps.transform.localScale = new Vector3(chargeVFX.radius, chargeVFX.radius, 1f);
        chargeVFX.smallArcs._ps.maxParticles = (int)(20 * chargeVFX.radius * chargeVFX.phase);
        
        chargeVFX.bigArcs._ps.transform.localScale = new Vector3(chargeVFX.radius, chargeVFX.radius, 1f);
        chargeVFX.bigArcs._ps.maxParticles = (int)(20 * chargeVFX.radius * chargeVFX.phase);
    }

    /// <summary>
    /// Emission is on only strictly between 0 and 1, so the first call with phase 0 and the final
    /// clamped call with 1 both leave the arcs off.
    /// </summary>
    private void SetChargePhase(float phase)
    {
        chargeVFX.phase = phase;
        if (chargeVFX.phase <= 0f || chargeVFX.phase >= 1f)
        {
            EnableParticleSystemEmission(chargeVFX.smallArcs._ps, false);
            EnableParticleSystemEmission(chargeVFX.bigArcs._ps, false);
        }
        else
        {
            EnableParticleSystemEmission(chargeVFX.smallArcs._ps, true);
            EnableParticleSystemEmission(chargeVFX.bigArcs._ps, true);

            // The cap grows with phase: radius 2 gives 4 particles at 0.1 and 36 at 0.9.
            chargeVFX.smallArcs._ps.maxParticles = (int)(20 * chargeVFX.radius * chargeVFX.phase);
            chargeVFX.bigArcs._ps.maxParticles = (int)(20 * chargeVFX.radius * chargeVFX.phase);

            // The color curve moves the arcs from clear toward the shockwave color; the big arcs'
            // line gets double that color.
            Color c = Color.Lerp(Color.clear, color, chargeVFX.arcsColorCurve.Evaluate(phase));
            chargeVFX.smallArcs._ps.startColor = c;
            chargeVFX.smallArcs._line.SetColors(c, c);

            chargeVFX.bigArcs._line.SetColors(c * 2f, c * 2f);
        }
    }

    /// <summary>
    /// Tints all four impact systems with the current color and emits a fixed burst: 3 light, 1
    /// mesh and 60 for each of the two sparkle systems.
    /// </summary>
    public void TriggerGroundImpact()
    {
        sfxDummies.groundImpact.SetActive(true);

        groundImpactVFX.light.startColor = color;
        groundImpactVFX.mesh.startColor = color;
        groundImpactVFX.sparkles.startColor = color;
        groundImpactVFX.sparklesUp.startColor = color;

        groundImpactVFX.light.Emit(3);
        groundImpactVFX.mesh.Emit(1);
        groundImpactVFX.sparkles.Emit(60);
        groundImpactVFX.sparklesUp.Emit(60);
    }

    public void StartShockwave()
    {
        if (add2dFront && add2dBack)
        {
            add2dFront.Play(false);
            add2dBack.Play(false);
        }

        // Started by name so StopCoroutine with the same string, here and in StopShockwave, can
        // end it; stopping first keeps a single copy following the logic.
        StopCoroutine("StartShockwave_CR");
        StartCoroutine("StartShockwave_CR");
    }

    /// <summary>
    /// Fades in over 0.1 seconds, then loops until stopped, copying radius and width from the logic
    /// each frame; the setters skip unchanged values, so such frames do no graphics work.
    /// </summary>
    private System.Collections.IEnumerator StartShockwave_CR()
    {
        StartFade(true, 0.1f);

        sfxDummies.startShockwave.SetActive(true);

        // Follow the logic shockwave params
        while (true)
        {
            SetRadius(shockwaveLogic.currentRadius);
            SetWidth(shockwaveLogic.currentWidth);

            yield return null;
        }
    }

    /// <summary>
    /// Hard-stops the 2D timelines, ends the follow loop and fades alpha to 0 over fadeOutDuration;
    /// reaching 0 also switches off the SFX dummies.
    /// </summary>
    public void StopShockwave(float fadeOutDuration)
    {
        if (add2dFront && add2dBack)
        {
            add2dFront.HardStop();
            add2dBack.HardStop();
        }

        StopCoroutine("StartShockwave_CR");
        StartFade(false, fadeOutDuration);
    }

    private Coroutine fadeCoroutine;

    /// <summary>
    /// Only one fade runs at a time: a new call stops the previous one, and the new fade continues
    /// from the current alpha.
    /// </summary>
    public void StartFade(bool fadeIn, float duration)
    {
        if (fadeCoroutine != null)
        {
            StopCoroutine(fadeCoroutine);
        }
        fadeCoroutine = StartCoroutine(Fade(fadeIn, duration));
    }

    /// <summary>
    /// Alpha moves by deltaTime / duration per frame toward 1 or 0 and stops once clamped there;
    /// from alpha 0, a 0.1 second fade-in reaches 1 after about 0.1 seconds of frames.
    /// </summary>
    private System.Collections.IEnumerator Fade(bool fadeIn, float duration)
    {
        float currentAlpha = alpha;

        while (true)
        {
            currentAlpha += Time.deltaTime * (1f / duration) * (fadeIn ? 1 : -1);
            currentAlpha = Mathf.Clamp01(currentAlpha);
            SetAlpha(currentAlpha);

            if (fadeIn && currentAlpha >= 1f)
            {
                break;
            }
            if (!fadeIn && currentAlpha <= 0f)
            {
                break;
            }

            yield return true;
        }
    }
    /// <summary>
    /// Inner and outer ring scales computed by UpdateGraphics.
    /// </summary>
    public float min { get; private set; }
    public float max { get; private set; }
    
    /// <summary>
    /// Skips the redraw when the value is unchanged; a negative value is stored as its absolute
    /// value.
    /// </summary>
    private void SetRadius(float value)
    {
        if (value == radius)
        {
            return;
        }

        radius = Mathf.Abs(value);
        UpdateGraphics();
    }

    private void SetWidth(float value)
    {
        if (value == width)
        {
            return;
        }

        width = Mathf.Abs(value);
        UpdateGraphics();
    }

    /// <summary>
    /// Height is stored as given; UpdateGraphics limits it to the radius.
    /// </summary>
    private void SetHeight(float value)
    {
        if (value == height)
        {
            return;
        }

        height = value;
        UpdateGraphics();
    }

    /// <summary>
    /// Pushes alpha to the ring material's _Alpha and the dust start color; dust emits only at full
    /// alpha 1, so any partial fade stops new dust.
    /// </summary>
    private void SetAlpha(float value)
    {
        if (value == alpha)
        {
            return;
        }

        alpha = Mathf.Abs(value);
        structura.renderer.material.SetFloat("_Alpha", alpha);

        // At alpha 0 all three SFX dummies are turned off, so the next SetActive(true) in Charge,
        // StartShockwave_CR or TriggerGroundImpact switches each back on.
        if (alpha == 0f)
        {
            sfxDummies.startCharge.SetActive(false);
            sfxDummies.startShockwave.SetActive(false);
            sfxDummies.groundImpact.SetActive(false);
        }
        if (alpha == 1f)
        {
            EnableParticleSystemEmission(dustsPs, true);
        }
        else
        {
            EnableParticleSystemEmission(dustsPs, false);
        }

        dustsPs.startColor = new Color(color.r, color.g, color.b, alpha);
    }

    /// <summary>
    /// Sends the color to the ring material, to the dusts with the current alpha and to all four
    /// impact systems; there is no equality check, so it always applies.
    /// </summary>
    private void SetColor(Color value)
    {
        color = value;
        structura.renderer.material.SetColor("_Color", color);
        dustsPs.startColor = new Color(color.r, color.g, color.b, alpha);

        groundImpactVFX.light.startColor = color;
        groundImpactVFX.mesh.startColor = color;
        groundImpactVFX.sparkles.startColor = color;
        groundImpactVFX.sparklesUp.startColor = color;
    }

    private void UpdateGraphics()
    {
        // Update dusts
        dustsParticles.localScale = new Vector3(radius, radius, 1f);
        // Dust spread and emission both follow radius: radius 3 gives scale 3 and 300 particles
        // per second.
        SetParticleSystemEmissionRate(dustsPs, 100f * radius);
        
        // Height and end offset are clamped to at most the radius, and the doubled width to at
        // least 0.
        float h = Mathf.Clamp(height, 0f, radius);
        float end = Mathf.Clamp(endOffset, 0f, radius);
        float w = Mathf.Clamp(width * 2f, 0f, float.PositiveInfinity);
        // min is kept at 1 or more however wide the ring, and max is the diameter; with radius 3,
        // width 0.5 and endOffset 0.5: w = 1, min = 5, max = 6, minEnd 4.5, maxEnd 6.5.
        min = Mathf.Clamp(radius * 2f - w, 1, float.PositiveInfinity);
        max = radius * 2f;

        structura.min.localScale = Vector3.one * min;
        structura.max.localScale = Vector3.one * max;

        structura.minEnd.localScale = structura.min.localScale - (Vector3.one * end);
        structura.maxEnd.localScale = structura.max.localScale + (Vector3.one * end);

        // Mathf.Lerp clamps its factor, so apex scales stay within [min, max] at side ± width/2;
        // the defaults give factors 0.5 and 0.7, so 5.5 and 5.7 in the example above.
        structura.minApex.localScale = Vector3.one * Mathf.Lerp(min, max, apex.side - (apex.width * 0.5f));
        structura.maxApex.localScale = Vector3.one * Mathf.Lerp(min, max, apex.side + (apex.width * 0.5f));
        // Apexes are raised by h scaled between 0.5 and 1 by side: with side 0.6 and h 0.25 the
        // inner apex rises 0.175 above min and the outer 0.2 above max.
        structura.minApex.position = structura.min.position + Vector3.up * h * Mathf.Lerp(1f, 0.5f, apex.side);
        structura.maxApex.position = structura.max.position + Vector3.up * h * Mathf.Lerp(0.5f, 1f, apex.side);

        // Checked on every redraw, so the ring renderer is hidden from the first update after the
        // flag is set.
        if (useOnly2dShockwave && structura.renderer.enabled)
        {
            structura.renderer.enabled = false;
        }

        // The 2D timelines sit half a radius ahead of and behind the shockwave along its forward
        // axis.
        if (add2dFront && add2dBack)
        {
            add2dFront.transform.position = transform.position + transform.forward * radius * 0.5f;
            add2dBack.transform.position = transform.position - transform.forward * radius * 0.5f;
        }
    }

    [System.Serializable]
    public class Warning
    {
        public Renderer renderer;
        public AnimationCurve curve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
        public float maxRadius;
        public float duration;
        public Color color;
        [HideInInspector] public bool isInit;
    }
    public enum WarningType
    {
        Plain   = 0,
        Ring    = 1
    }

    public Warning plainWarning;
    public Warning ringWarning;
    public float warningVerticalOffset = 0f;

    /// <summary>
    /// Both planes are hidden before the chosen coroutine restarts by name, so only the chosen
    /// warning is visible.
    /// </summary>
    public void ShockwaveWarning(WarningType type, Color color, float maxRadius = 4f, float duration = 1f)
    {
        CheckWarningsInit();

        Warning w = plainWarning;
        if (type == WarningType.Ring)
        {
            w = ringWarning;
        }

        w.duration   = duration;
        w.maxRadius  = maxRadius;
        w.color      = color;
                
        // Scale is the diameter, twice maxRadius; the ring coroutine overwrites it every frame.
        w.renderer.transform.localScale = Vector3.one * w.maxRadius * 2f;

        plainWarning.renderer.gameObject.SetActive(false);
        ringWarning.renderer.gameObject.SetActive(false);

        if (type == WarningType.Plain)
        {
            StopCoroutine("ShockwavePlainWarning_CR");
            StartCoroutine("ShockwavePlainWarning_CR");
        }
        else
        {
            StopCoroutine("ShockwaveRingWarning_CR");
            StartCoroutine("ShockwaveRingWarning_CR");
        }
    }

    /// <summary>
    /// timer rises by deltaTime / duration and the loop ends once it passes 1; _Value follows the
    /// curve over the whole duration, while the color uses timer × 2 and so reaches full color at
    /// the halfway point.
    /// </summary>
    private System.Collections.IEnumerator ShockwavePlainWarning_CR()
    {
        plainWarning.renderer.gameObject.SetActive(true);
        float timer = 0f;
        Color clearColor = new Color(plainWarning.color.r, plainWarning.color.g, plainWarning.color.b, 0f);

        while (timer <= 1f)
        {
            timer += Time.deltaTime * (1f / plainWarning.duration);
            plainWarning.renderer.material.SetFloat("_Value", plainWarning.curve.Evaluate(timer));
            plainWarning.renderer.material.SetColor("_Color", Color.Lerp(clearColor, plainWarning.color, plainWarning.curve.Evaluate(timer * 2f)));
            yield return null;
        }

        plainWarning.renderer.gameObject.SetActive(false);
    }

    /// <summary>
    /// The plane grows from 0 to twice maxRadius as timer goes from 0 to 1; _Value is 1 − 0.1 /
    /// (maxRadius × timer), e.g. 0.95 for maxRadius 4 at timer 0.5.
    /// </summary>
    private System.Collections.IEnumerator ShockwaveRingWarning_CR()
    {
        ringWarning.renderer.gameObject.SetActive(true);
        float timer = 0f;
        Color clearColor = new Color(ringWarning.color.r, ringWarning.color.g, ringWarning.color.b, 0f);

        while (timer <= 1f)
        {
            timer += Time.deltaTime * (1f / ringWarning.duration);
            ringWarning.renderer.transform.localScale = Vector3.one * ringWarning.maxRadius * 2f * timer;
            ringWarning.renderer.material.SetFloat("_Value", 1f - 0.1f / (ringWarning.maxRadius * timer));
            // Color.Lerp clamps its factor, so the ring keeps full color until timer 0.5 and then
            // fades to clear by timer 1 along the linear curve.
            ringWarning.renderer.material.SetColor("_Color", Color.Lerp(ringWarning.color, clearColor, ringWarning.curve.Evaluate((timer - 0.5f) * 2f)));
            yield return null;
        }

        ringWarning.renderer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs once per warning: a missing renderer is replaced by a plane primitive without its
    /// collider, parented here, with a new copy of the ShockwaveWarning material from Resources.
    /// </summary>
    private void CheckWarningsInit()
    {
        if (!plainWarning.isInit)
        {
            if (plainWarning.renderer == null)
            {
                GameObject g = GameObject.CreatePrimitive(PrimitiveType.Plane);
                Destroy(g.GetComponent<MeshCollider>());
                g.name = "PlainWarningRenderer";
                g.transform.SetParent(transform);
                plainWarning.renderer = g.GetComponent<Renderer>();
                plainWarning.renderer.material = new Material(Resources.Load("Materials/ShockwaveWarning", typeof(Material)) as Material);
            }

            // Lays the plane flat, puts it warningVerticalOffset above this transform, sets the
            // shader _Type (0 plain, 1 ring) and replaces the curve, overriding any inspector
            // value.
            plainWarning.renderer.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
            plainWarning.renderer.transform.localPosition = Vector3.zero + Vector3.up * warningVerticalOffset;
            plainWarning.renderer.material.SetFloat("_Type", 0f);
            plainWarning.curve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
            plainWarning.renderer.gameObject.SetActive(false);
            plainWarning.isInit = true;
        }

        if (!ringWarning.isInit)
        {
            if (ringWarning.renderer == null)
            {
                GameObject g = GameObject.CreatePrimitive(PrimitiveType.Plane);
                Destroy(g.GetComponent<MeshCollider>());
                g.name = "RingWarningRenderer";
                g.transform.SetParent(transform);
                ringWarning.renderer = g.GetComponent<Renderer>();
                ringWarning.renderer.material = new Material(Resources.Load("Materials/ShockwaveWarning", typeof(Material)) as Material);
            }

            ringWarning.renderer.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
            ringWarning.renderer.transform.localPosition = Vector3.zero + Vector3.up * warningVerticalOffset;
            ringWarning.renderer.material.SetFloat("_Type", 1f);
            // The ring uses a linear curve where the plain warning uses ease-in-out.
            ringWarning.curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            ringWarning.renderer.gameObject.SetActive(false);
            ringWarning.isInit = true;
        }
    }
}
