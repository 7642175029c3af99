/*
 * Drives a beam effect made of a renderer material, two line renderers, lightning bolts and
 * several particle systems, and keeps them in step through a few setters. Start picks a colour,
 * applies it, and forces both the beam and the charge off. After that, callers use SetLaser or
 * SetGlobalAlpha for the beam, SetCharge or SetChargePhase for the wind-up, SetWidth for sizes and
 * SetDestination for aim and length. CreateScratch leaves marks and smoke where the beam hits.
 * Whether the pivot is shown depends on both globalAlpha and charge.phase, and turning the beam
 * fully on resets the charge to 0.
 */
using System;
using UnityEngine;

public class VFXLaserRenderer : MonoBehaviour
{
    /// <summary>
    /// When true, Start replaces startColor with a per-pawn colour from Tweakables, but only if the
    /// parent pawn's name matches one of the listed cases.
    /// </summary>
    public bool useStartColorFromTweakables = true;
    public Color startColor = Color.cyan;

    public Renderer laserRenderer;
    public Transform pivot;
    public Transform root;
    /// <summary>
    /// SetLength moves this to lie length units from root along root's negative up axis.
    /// </summary>
    public Transform end;

    public Muzzle muzzle;
    public GlowLines glowLines;
    public LightningBolts lightningBolts;

    // Scratches stuffs
    public Scratches scratches;
    public Smokes smokes;

    // Charge stuffs
    public Charge charge;

    public SFXDummies sfxDummies;

    /// <summary>
    /// Width starts at -1, so the first SetWidth call with any non-negative value passes the
    /// equality check.
    /// </summary>
    private float length = -1;
    private float width = -1;
    /// <summary>
    /// Starts at 0.5 rather than 0 so that Start's SetLaser(false) passes the equality check in
    /// SetGlobalAlpha and really hides everything. Because the flash only fires when leaving 0,
    /// that first call emits no muzzle flash.
    /// </summary>
    private float globalAlpha = 0.5f;
    private Color laserColor;
    private LinkToBone linkToBone;

    /// <summary>
    /// SetColor must run before SetLaser(false), because SetGlobalAlpha paints the outer line from
    /// laserColor. linkToBone must be fetched before SetLaser(false) too, because that call
    /// reinitialises it.
    /// </summary>
    void Start ()
    {
        if (useStartColorFromTweakables)
        {
            GetStartColorFromTweakbales();
        }

        linkToBone = GetComponent<LinkToBone>();

        SetColor(startColor);

        sfxDummies.Init();

        SetLaser(false);
        SetCharge(false);
    }

    private void EnableParticleSystemEmission(ParticleSystem ps, bool value)
    {
        // The emission module is a struct handle, but setting enabled through the local copy still
        // changes the particle system itself.
        var emissionModule = ps.emission;
        emissionModule.enabled = value;
    }

    private void GetStartColorFromTweakbales()
    {
        // Without a Pawn parent, or with a name not listed below, startColor keeps its inspector
        // value.
        var pawn = GetComponentInParent<Pawn>();
        if (pawn == null)
        {
            return;
        }

        switch (pawn.pawnName)
        {
            case "MC":
                startColor = Tweakables.instance.vfxSettings.laserRendererSettings.defaultColors.McDefaultColor;
                break;
            case "Law":
                startColor = Tweakables.instance.vfxSettings.laserRendererSettings.defaultColors.LawDefaultColor;
                break;
            case "Nemesis":
                startColor = Tweakables.instance.vfxSettings.laserRendererSettings.defaultColors.NemesisDefaultColor;
                break;
            case "Wise":
                startColor = Tweakables.instance.vfxSettings.laserRendererSettings.defaultColors.WiseDefaultColor;
                break;
            case "Scale":
                startColor = Tweakables.instance.vfxSettings.laserRendererSettings.defaultColors.ScaleDefaultColor;
                break;
            case "Father":
                startColor = Tweakables.instance.vfxSettings.laserRendererSettings.defaultColors.FatherDefaultColor;
                break;
            case "Wing":
                startColor = Tweakables.instance.vfxSettings.laserRendererSettings.defaultColors.WingDefaultColor;
                break;
            case "Avenger":
                startColor = Tweakables.instance.vfxSettings.laserRendererSettings.defaultColors.AvengerDefaultColor;
                break;
            case "Voice":
                startColor = Tweakables.instance.vfxSettings.laserRendererSettings.defaultColors.VoiceDefaultColor;
                break;
            case "Maze":
                startColor = Tweakables.instance.vfxSettings.laserRendererSettings.defaultColors.MazeDefaultColor;
                break;
            case "Challenger":
                startColor = Tweakables.instance.vfxSettings.laserRendererSettings.defaultColors.ChallengerDefaultColor;
                break;
            case "Horn":
                startColor = Tweakables.instance.vfxSettings.laserRendererSettings.defaultColors.HornDefaultColor;
                break;
            case "Mothership":
                startColor = Tweakables.instance.vfxSettings.laserRendererSettings.defaultColors.MothershipDefaultColor;
                break;
            case "Bernard":
                startColor = Tweakables.instance.vfxSettings.laserRendererSettings.defaultColors.BernardDefaultColor;
                break;
            default:
                break;
        }
    }

    public void SetLaser(bool value)
    {
        if (value)
        {
            SetGlobalAlpha(1);
        }
        else
        {
            SetGlobalAlpha(0);
            if (linkToBone != null)
            {
                linkToBone.InitLink();
            }
        }
    }

    public void SetCharge(bool value)
    {
        if (value)
        {
            SetChargePhase(1);
        }
        else
        {
            SetChargePhase(0);
        }
    }

    public void SetChargePhase(float value)
    {
        // After clamping, only exact 0 and exact 1 take the end branches. For example, 1.3 becomes
        // 1, while 0.4 falls to the middle branch.
        value = Mathf.Clamp01(value);

        if (value == charge.phase)
        {
            return;
        }

        charge.phase = value;

        // Re-enabled first so every branch starts from a visible pivot; only phase 0 with the
        // beam off hides it again.
        pivot.gameObject.SetActive(true);
        if (charge.phase == 0)
        {
            // At phase 0 the pivot stays shown only while the beam alpha is above 0.
            // SetGlobalAlpha(1) sets globalAlpha before calling SetCharge(false), so the beam
            // stays visible there.
            pivot.gameObject.SetActive(globalAlpha > 0);
            EnableParticleSystemEmission(charge.collapseParticles, false);
            EnableParticleSystemEmission(charge.growingParticles, false);
            EnableParticleSystemEmission(charge.innerGlow, false);

            sfxDummies.SetStartCharge(false);
        }
        else if (charge.phase == 1)
        {
            // Full charge does not touch the charge SFX dummy, so it keeps whatever state the
            // middle phases set. This branch turns on the inner glow, which the middle phases
            // never touch.
            EnableParticleSystemEmission(charge.collapseParticles, true);
            EnableParticleSystemEmission(charge.growingParticles, true);
            charge.growingParticles.startSize = width * 6 * charge.phase;
            EnableParticleSystemEmission(charge.collapseParticles, false);
            EnableParticleSystemEmission(charge.innerGlow, true);
        }
        else
        {
            EnableParticleSystemEmission(charge.collapseParticles, true);
            EnableParticleSystemEmission(charge.growingParticles, true);
            // Growing particles scale with both width and phase. With width 0.1, phase 0.5 gives a
            // start size of 0.3 and phase 1 gives 0.6.
            charge.growingParticles.startSize = width * 6 * charge.phase;

            sfxDummies.SetStartCharge(true);
        }
    }

    #region ALPHA, WIDTH, LENGTH, DESTINATION STUFFS
    public void SetGlobalAlpha(float value)
    {
        // Any value between 0 and 1 takes the "on" branch below. For example, 0.3 activates bolts,
        // muzzle emission and the laser SFX just like 1, only with fainter line colours.
        value = Mathf.Clamp01(value);

        if (value == globalAlpha)
        {
            return;
        }

        // The two-particle flash bursts only on the step away from 0.
        if (globalAlpha == 0)
        {
            muzzle.flash.Emit(2);
        }

        globalAlpha = value;

        // Shown for every change; only the alpha-0 branch below hides it again.
        pivot.gameObject.SetActive(true);

        // Renderer.material gives the renderer its own material instance, so it is only touched in
        // play mode.
        if (laserRenderer != null && Application.isPlaying)
        {
            laserRenderer.material.SetFloat("_GlobalAlpha", globalAlpha);
        }

        glowLines.outerLine.SetColors(new Color(laserColor.r, laserColor.g, laserColor.b, globalAlpha), new Color(laserColor.r, laserColor.g, laserColor.b, globalAlpha));
        // Multiplying a Color by a float scales alpha too, so the grey inner line fades fully. At
        // 0.5 it becomes (0.25, 0.25, 0.25, 0.5).
        glowLines.innerLine.SetColors(Color.grey * globalAlpha, Color.grey * globalAlpha);

        if (globalAlpha == 1)
        {
            // Reaching full alpha ends any charge. Since globalAlpha is already 1,
            // SetChargePhase(0) keeps the pivot active.
            SetCharge(false);

            sfxDummies.SetStartCharge(false);
        }

        if (globalAlpha == 0)
        {
            pivot.gameObject.SetActive(false);

            for (int i = 0; i < lightningBolts.bolts.Length; i++)
            {
                lightningBolts.bolts[i].Deactivate();
            }

            EnableParticleSystemEmission(muzzle.outerGlow, false);
            EnableParticleSystemEmission(muzzle.innerGlow, false);
            EnableParticleSystemEmission(muzzle.blastMeshes, false);
            EnableParticleSystemEmission(muzzle.blastSparkles, false);
            EnableParticleSystemEmission(scratches.sparkles, false);

            sfxDummies.SetStartLaser(false);
        }
        else
        {
            for (int i = 0; i < lightningBolts.bolts.Length; i++)
            {
                lightningBolts.bolts[i].Activate();
            }

            EnableParticleSystemEmission(muzzle.outerGlow, true);
            EnableParticleSystemEmission(muzzle.innerGlow, true);
            EnableParticleSystemEmission(muzzle.blastMeshes, true);
            EnableParticleSystemEmission(muzzle.blastSparkles, true);
            EnableParticleSystemEmission(scratches.sparkles, true);

            sfxDummies.SetStartLaser(true);
        }
    }

    public void SetColor(Color color)
    {
        laserColor = color;
        // Opacity comes from globalAlpha instead, so the colour's own alpha is forced to 1.
        laserColor.a = 1;

        charge.collapseParticles.startColor = laserColor;
        charge.growingParticles.startColor = laserColor;

        if (laserRenderer != null && Application.isPlaying)
        {
            laserRenderer.material.SetColor("_Color", laserColor);
        }

        for (int i = 0; i < lightningBolts.bolts.Length; i++)
        {
            // Each bolt gets two line colours: the laser colour and the same colour at alpha 0.
            lightningBolts.bolts[i].SetLineColor(laserColor, new Color(laserColor.r, laserColor.g, laserColor.b, 0));
        }

        // Uses the current globalAlpha, so a colour change keeps the beam's present opacity.
        glowLines.outerLine.SetColors(new Color(laserColor.r, laserColor.g, laserColor.b, globalAlpha), new Color(laserColor.r, laserColor.g, laserColor.b, globalAlpha));
        // Adding 0.25 white brightens the colour, and Color values are not clamped. Cyan becomes
        // (0.25, 1.25, 1.25, 1.25).
        muzzle.flash.startColor = laserColor + Color.white * 0.25f;
        muzzle.outerGlow.startColor = laserColor;
        muzzle.blastMeshes.startColor = laserColor;
        muzzle.blastSparkles.startColor = laserColor + Color.white * 0.25f;
        scratches.horizontalParticles.startColor = laserColor;
        scratches.verticalParticles.startColor = laserColor;
        smokes.particles.startColor = laserColor;
        scratches.sparkles.startColor = laserColor + Color.white * 0.25f;
    }

    public void SetWidth(float value)
    {
        if (value == width)
        {
            return;
        }

        width = value;

        root.localScale = Vector3.one * 2 * width;
        charge.innerGlow.startSize = width * 2;
        muzzle.flash.startSize = width * 8;
        muzzle.outerGlow.startSize = width * 4 + 0.2f;
        muzzle.innerGlow.startSize = width * 2;
        muzzle.blastMeshes.startSize = width * 16;

        glowLines.outerLine.SetWidth(width * 4, width * 4);
        glowLines.innerLine.SetWidth(width, width);

        for (int i = 0; i < lightningBolts.bolts.Length; i++)
        {
            // With the default multiplier of 1.4, width 0.1 gives a distortion of 0.14.
            lightningBolts.bolts[i].UpdateDistortion(lightningBolts.boltsDistortionMul * width);
        }
    }

    public void SetLength(float value)
    {
        // There is no equality check here. The positions below depend on root's current transform,
        // so they must be refreshed even when length is unchanged.
        length = value;
        end.position = root.position - root.up * length;

        // Each line gets four points: root and end, each paired with a point 0.5 units further
        // along root.up.
        glowLines.outerLine.SetPosition(0, root.position + root.up * 0.5f);
        glowLines.outerLine.SetPosition(1, root.position);
        glowLines.outerLine.SetPosition(2, end.position + root.up * 0.5f);
        glowLines.outerLine.SetPosition(3, end.position);

        glowLines.innerLine.SetPosition(0, root.position + root.up * 0.5f);
        glowLines.innerLine.SetPosition(1, root.position);
        glowLines.innerLine.SetPosition(2, end.position + root.up * 0.5f);
        glowLines.innerLine.SetPosition(3, end.position);

        for (int i = 0; i < lightningBolts.bolts.Length; i++)
        {
            // With the default multiplier of 1/4, a length of 8 passes 2.
            lightningBolts.bolts[i].UpdateIntersections(length * lightningBolts.boltsIntersectionsMul);
        }
    }

    public void SetDestination(Vector3 value)
    {
        // LookAt turns the pivot's forward axis toward the target, and the beam length becomes the
        // pivot-to-target distance.
        pivot.LookAt(value);
        SetLength(Vector3.Distance(pivot.position, value));
    }
    #endregion

    #region SCRATCHES AND SMOKE STUFFS
    public void CreateScratch(RaycastHit hit)
    {
        // too close, too early
        var distance = Vector3.Distance(hit.point, scratches.lastPos);
        // Skips only when the hit is both near (under 0.5 units) and early (within timeSpacing). A
        // far jump always emits, and a near hit emits once the spacing has passed.
        if (distance < 0.5f && Time.time < scratches.lastTime + scratches.timeSpacing)
        {
            return;
        }

        // horizontal surface
        if (Mathf.Abs(hit.normal.y) > Mathf.Abs(hit.normal.x) + Mathf.Abs(hit.normal.z))
        {
            // Get the angle between nextPoint's forward vector and the normal to make straight trails
            var ray = (hit.point - scratches.lastPos);
            // This branch runs when |normal.y| exceeds |normal.x| + |normal.z|. For example,
            // normal (0.6, 0.8, 0) counts as horizontal and (0.8, 0.6, 0) as vertical. Flattening
            // to XZ measures only the trail direction across the surface.
            ray.y = 0;
            ray = ray.normalized;
            var angle = Vector3.Angle(ray, Vector3.forward);

            var cross = Vector3.Cross(ray, Vector3.forward);
            // Vector3.Angle is unsigned (0 to 180). The sign of cross.y tells which side the ray
            // lies on, giving a signed rotation.
            if (cross.y > 0) { angle = -angle; }

            AddScratchParticle(hit.point + Vector3.up * scratches.offset, angle, scratches.horizontalParticles);
        }
        else
        {
            // Vertical surface, same calculation as a particle surface
            var angle = Vector3.Angle(hit.normal, -Vector3.forward);
            // Same signed-angle method, measured between the surface normal and world back.
            var cross = Vector3.Cross(hit.normal, -Vector3.forward);
            if (cross.y > 0) { angle = -angle; }

            // Pushed out along the normal by offset so the mark sits just off the wall.
            AddScratchParticle(hit.point + hit.normal * scratches.offset, angle, scratches.verticalParticles);
        }

        // Smoke is only reached when a scratch was emitted, and it has its own timer.
        if (Time.time > smokes.lastTime + smokes.timeSpacing)
        {
            AddSmokeParticle(smokes.particles);
        }
    }

    private void AddScratchParticle(Vector3 pos, float angle, ParticleSystem pSystem)
    {
        scratches.lastTime = Time.time;
        // Stores the offset position, so the next distance check in CreateScratch measures from
        // that point, not from the raw hit.
        scratches.lastPos = pos;

        CreateParticle(pos, angle, pSystem);
    }

    private void AddSmokeParticle(ParticleSystem pSystem)
    {
        smokes.lastTime = Time.time;

        // Smoke appears at the latest scratch position with a random rotation.
        CreateParticle(scratches.lastPos, UnityEngine.Random.Range(0.0f, 360.0f), pSystem);
    }

    private void CreateParticle(Vector3 pos, float angle, ParticleSystem pSystem)
    {
        // Copies the system's start colour, size and lifetime, so the single particle looks like
        // normal emission. Only position and rotation (in degrees) are overridden.
        var emitParams = new ParticleSystem.EmitParams();
#pragma warning disable 0618
        // Suppresses the obsolete-member warning for the startColor property.
        emitParams.startColor = pSystem.startColor;
#pragma warning restore 0618
        emitParams.startSize = pSystem.startSize;
        emitParams.startLifetime = pSystem.startLifetime;
        emitParams.position = pos;
        emitParams.rotation = angle;

        pSystem.Emit(emitParams, 1);
    }
    #endregion

    #region AUX CLASSES
    [Serializable]
    public class LightningBolts
    {
        public EnvironmentParticlesBolt[] bolts;
        /// <summary>
        /// Scales beam length into the bolts' intersection value in SetLength.
        /// </summary>
        public float boltsIntersectionsMul = 1f / 4f;
        /// <summary>
        /// Scales beam width into the bolts' distortion value in SetWidth.
        /// </summary>
        public float boltsDistortionMul = 1.4f;
    }

    [Serializable]
    public class Scratches
    {
        public ParticleSystem horizontalParticles;
        public ParticleSystem verticalParticles;
        public ParticleSystem sparkles;
        [HideInInspector]
        public float lastTime;
        [HideInInspector]
        public Vector3 lastPos;
        public float timeSpacing = 0.05f;
        public float offset = 0.02f;
    }

    [Serializable]
    public class Smokes
    {
        public ParticleSystem particles;
        [HideInInspector]
        public float lastTime;
        public float timeSpacing = 0.05f;
    }

    [Serializable]
    public class Muzzle
    {
        public ParticleSystem flash;
        public ParticleSystem outerGlow;
        public ParticleSystem innerGlow;
        public ParticleSystem blastMeshes;
        public ParticleSystem blastSparkles;
    }

    [Serializable]
    public class GlowLines
    {
        public LineRenderer outerLine;
        public LineRenderer innerLine;
    }

    [Serializable]
    public class Charge
    {
        public ParticleSystem collapseParticles;
        public ParticleSystem growingParticles;
        public ParticleSystem innerGlow;
        [HideInInspector]
        public float phase = 0.5f;
    }

    [Serializable]
    public class SFXDummies
    {
        public GameObject startCharge;
        public GameObject startLaser;

        public void Init()
        {
            SetStartCharge(false);
            SetStartLaser(false);
        }

        public void SetStartCharge(bool value)
        {
            // Unity's bool conversion treats unassigned or destroyed objects as false, so missing
            // dummies are skipped.
            if (startCharge)
            {
                startCharge.SetActive(value);
            }
        }

        public void SetStartLaser(bool value)
        {
            if (startLaser)
            {
                startLaser.SetActive(value);
            }
        }
    }
    #endregion
}
