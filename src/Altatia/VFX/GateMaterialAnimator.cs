/*
 * Drives a gate material's shader properties over time. Awake takes this renderer's own material
 * instance through Renderer.material, records its starting _Color as the base color, and schedules
 * the first RGB split burst. Update fires random _RGBSplit bursts at random intervals on its own
 * and decays each one linearly to zero. The Play methods stop any running tween and start a
 * two-phase one, while the Init methods snap the same properties to their end values at once. Each
 * Play stops the other, so an interrupted tween does not blend from the current values but jumps
 * to the new tween's fixed starting values.
 */
using UnityEngine;
using System.Collections;
using System;

namespace Altatia.VFX{
    public class GateMaterialAnimator : MonoBehaviour
    {
        private Material mGateMat;
        private float mRGBSplitValue = 0;
        
        /// <summary>
        /// Captured once in Awake; every color tween lerps between this and RTFinalColor, with 0
        /// meaning base and 1 meaning final.
        /// </summary>
        private Color RTBaseColor = new Color();

        #region HEADER_VARIABLES =====================================================================================================

        [Header("TIMING")]
        public float GridAppearDuration = 1 ;
        public float AppearDuration = 2;
        public float GridDisappearDuration = 0.5f;
        public float DisappearDuration = 1;

        [Header("TWEENING")]
        public AnimationCurve GridLerp = AnimationCurve.Linear(0,0,1,1);
        public AnimationCurve AppearLerp = AnimationCurve.Linear(0, 0, 1, 1);
        public AnimationCurve DisappearLerp = AnimationCurve.Linear(0, 0, 1, 1);

        
        [Header("PARAMS")]
        public Color RTFinalColor = new Color(0.5f, 0.5f, 0.5f, 0.25f);
        
        public bool EnableRGBSplit = true;
        public float RGBSplitDecay = 5;
        public float RGBSplitMin = 0.002f;
        public float RGBSplitMax = 0.01f;
        public float RGBSplitDelayMin = 0.5f;
        public float RGBSplitDelayMax = 6f;

        #endregion

        public Texture AppearQuadTexture;
        public Texture DisappearQuadTexture;

        private Renderer mGateRenderer;

        private void Awake()
        {
            mGateRenderer = GetComponent<Renderer>();
            
            mGateMat = mGateRenderer.material;
            RTBaseColor = mGateMat.GetColor("_Color");
            // Delay in seconds before the first burst; Update picks a new one after each burst.
            rgbSplitTick = UnityEngine.Random.Range(RGBSplitDelayMin, RGBSplitDelayMax);
            mGateMat.SetFloat("_RGBSplit", mRGBSplitValue);
        }

        private void OnDisable()
        {
            StopAllCoroutines();
        }

        private float rgbSplitTime = 0;
        private float rgbSplitTick;
        
        private void Update()
        {
            if (!EnableRGBSplit)
                return;

            rgbSplitTime += Time.deltaTime;
            // When the accumulated time reaches the delay, the timer resets and both the next
            // delay and the new burst strength are drawn at random.
            if (rgbSplitTime >= rgbSplitTick)
            {
                rgbSplitTime = 0;
                rgbSplitTick = UnityEngine.Random.Range(RGBSplitDelayMin, RGBSplitDelayMax);
                mRGBSplitValue = UnityEngine.Random.Range(RGBSplitMin, RGBSplitMax);
            }
            
            // Skipped once the value reaches zero, so the material is not written every frame
            // between bursts.
            if (mRGBSplitValue > 0)
            {
                // Linear decay, e.g. a 0.01 burst with decay 5 reaches zero after 0.01 / 5 = 0.002
                // s, usually within one frame; the clamp below stops it going negative.
                mRGBSplitValue -= Time.deltaTime * RGBSplitDecay;
                if (mRGBSplitValue < 0) mRGBSplitValue = 0;
                mGateMat.SetFloat("_RGBSplit", mRGBSplitValue);
            }
        }

        public void PlayAppearAnimation()
        {
            // StopAllCoroutines only stops coroutines started on this component, so a running
            // disappear tween ends here without hiding the renderer.
            StopAllCoroutines();
            StartCoroutine(CR_Appear());
        }

        public void PlayDisappearAnimation()
        {
            StopAllCoroutines();
            StartCoroutine(CR_Disappear());
        }

        private IEnumerator CR_Disappear()
        {
            mGateMat.SetTexture("_QuadTex", DisappearQuadTexture);

            float duration = GridDisappearDuration;
            float t = 0;

            // t accumulates frame time and Clamp01 keeps the curve input in [0,1] when the last
            // frame overshoots; with a duration of 0 the loop never runs and _GridLerp keeps its
            // previous value.
            while (t < duration)
            {
                t += Time.deltaTime;
                float delta = GridLerp.Evaluate(Mathf.Clamp01(t / duration));
                mGateMat.SetFloat("_GridLerp", delta);
                mGateMat.SetColor("_Color", Color.Lerp(RTBaseColor, RTFinalColor, delta));
                yield return null;
            }

            duration = DisappearDuration;
            t = 0;

            while (t < duration)
            {
                t += Time.deltaTime;
                float delta = DisappearLerp.Evaluate(Mathf.Clamp01(t / duration));
                mGateMat.SetFloat("_Lerp", delta);
                yield return null;
            }

            // Reached only when both phases finish uninterrupted; a Play call made before then
            // leaves the renderer enabled.
            mGateRenderer.enabled = false;
        }

        /// <summary>
        /// Snaps straight to the values the disappear tween ends on, with the renderer hidden.
        /// </summary>
        public void InitDisappear()
        {
            mGateMat.SetTexture("_QuadTex", DisappearQuadTexture);
            mGateMat.SetFloat("_GridLerp", 1);
            mGateMat.SetColor("_Color", Color.Lerp(RTBaseColor, RTFinalColor, 1));
            mGateMat.SetFloat("_Lerp", 1);
            mGateRenderer.enabled = false;
        }

        public void InitAppear()
        {
            mGateRenderer.enabled = true;
            mGateMat.SetTexture("_QuadTex", AppearQuadTexture);
            mGateMat.SetFloat("_Lerp", 0);
            mGateMat.SetFloat("_GridLerp", 0);
            mGateMat.SetColor("_Color", Color.Lerp(RTBaseColor, RTFinalColor, 0));
        }

        private IEnumerator CR_Appear()
        {
            // Starts from the disappear end state and runs the phases in reverse order: _Lerp
            // first, then grid and color.
            mGateRenderer.enabled = true;
            mGateMat.SetTexture("_QuadTex", AppearQuadTexture);
            mGateMat.SetFloat("_GridLerp", 1);
            mGateMat.SetColor("_Color", Color.Lerp(RTBaseColor, RTFinalColor, 1));

            float duration = AppearDuration;
            float t = 0;

            while (t < duration)
            {
                t += Time.deltaTime;
                // Inverted so _Lerp falls from 1 to 0, e.g. with the linear curve and a 2 s
                // duration, t = 1 gives 1 - 0.5 = 0.5.
                float delta = 1 - AppearLerp.Evaluate(Mathf.Clamp01(t / duration));
                mGateMat.SetFloat("_Lerp",  delta);
                yield return null;
            }

            duration = GridAppearDuration;
            t = 0;

            while (t < duration)
            {
                t += Time.deltaTime;
                // Grid and color return from their final values toward 0 and the base color.
                float delta = 1- GridLerp.Evaluate(Mathf.Clamp01(t / duration));
                mGateMat.SetFloat("_GridLerp", delta);
                mGateMat.SetColor("_Color", Color.Lerp(RTBaseColor, RTFinalColor, delta));
                yield return null;
            }
        }

    }
}
