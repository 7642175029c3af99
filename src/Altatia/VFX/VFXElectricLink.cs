/*
 * Draws a jagged line between two Transforms with a LineRenderer. Both ends track the points each
 * frame, and the in-between vertices sit at even steps along the segment plus random offsets that
 * are redrawn every UpdateRate seconds. Enabling the component fades the line colors in from
 * transparent, and disabling it fades them out while the GameObject stays active, both through the
 * same fade coroutine.
 */
using UnityEngine;
using System.Collections;
using Altatia.Tools;

namespace Altatia.VFX
{
    [RequireComponent(typeof(LineRenderer))]
    public class VFXElectricLink : MonoBehaviour
    {
        [Header("VISUAL")]
        public Transform StartPoint, EndPoint;

        public int MidPointCount = 1;

        
        [Header("ANIMATION")]
        public float UpdateRate = 0.2f;
        public float OffsetMultiplier = 1f;
        public Vector3 OffsetMin = new Vector3(-0.1f, -0.1f, -0.1f);
        public Vector3 OffsetMax = new Vector3(0.1f, 0.1f, 0.1f);


        [Header("FADE IN/OUT")]
        public Color StartColor = Color.white;
        public float FadeInDuration = 0.2f;

        public Color EndColor = Color.white;
        public float FadeOutDuration = 0.2f;

        private LineRenderer _lr;
        /// <summary>
        /// The lookup is lazy because OnEnable runs before Start, so its fade coroutine may need
        /// the renderer first.
        /// </summary>
        private LineRenderer lr
        {
            get
            {
                if (_lr == null)
                    _lr = GetComponent<LineRenderer>();
                return _lr;
            }
        }

        private float mTimeCounter;

        private Vector3[] mMidOffsets;

        private Color mStartColor, mEndColor;

        void Start()
        {
            if (StartPoint == null || EndPoint == null)
            {
                Debug.LogWarning("VFXElectricLink: no StartPoint and/or EndPoint defined! Disabling component.");
                this.enabled = false;
            }
            // There is one vertex per midpoint plus both ends; e.g. MidPointCount 3 gives 5
            // vertices, with the ends at indices 0 and 4.
            lr.SetVertexCount(MidPointCount + 2);
            mMidOffsets = new Vector3[MidPointCount];
        }

        void OnEnable()
        {
            StopAllCoroutines();
            Color start = StartColor, end = EndColor;
            start.a = 0;
            end.a = 0;
            StartCoroutine(CR_Fade(start, StartColor, end, EndColor, FadeInDuration));
        }

        void OnDisable()
        {
            StopAllCoroutines();
            Color start = StartColor, end = EndColor;
            start.a = 0;
            end.a = 0;
            // Coroutines can't be started on an inactive GameObject, so the fade-out runs only
            // when just this component was disabled; disabling a component does not stop its
            // coroutines.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(CR_Fade(StartColor, start, EndColor, end, FadeOutDuration));
            }
        }
        void Update()
        {
            bool update = false;
            mTimeCounter += Time.deltaTime;
            // The counter resets to zero rather than subtracting UpdateRate, so any leftover time
            // past UpdateRate is dropped.
            if (mTimeCounter >= UpdateRate)
            {
                mTimeCounter = 0;
                update = true;
            }

            lr.SetPosition(0, StartPoint.position);
            lr.SetPosition(MidPointCount + 1, EndPoint.position);

            for (int i = 1; i < MidPointCount + 1; i++)
            {
                if (update)
                {
                    mMidOffsets[i - 1] = new Vector3(Random.Range(OffsetMin.x, OffsetMax.x),
                                                  Random.Range(OffsetMin.y, OffsetMax.y),
                                                  Random.Range(OffsetMin.z, OffsetMax.z));
                }
                // Midpoint i sits at fraction i/(MidPointCount+1); with 3 midpoints they fall at
                // 0.25, 0.5 and 0.75 of the way, then shift by their stored offset.
                Vector3 pos = Vector3.Lerp(StartPoint.position, EndPoint.position, (float)i / (MidPointCount + 1)) + mMidOffsets[i - 1];
                lr.SetPosition(i, pos);
            }

            Debug.DrawLine(StartPoint.position, StartPoint.position + Vector3.up * 0.05f, Color.yellow);
            Debug.DrawLine(EndPoint.position, EndPoint.position + Vector3.up * 0.05f, Color.red);
        }

        private IEnumerator CR_Fade(Color start, Color start_target, Color end, Color end_target, float duration)
        {
            float t = 0;
            while (t < duration)
            {
                t += Time.deltaTime;
                // Clamping makes the last frame land exactly on the target colors; a duration of 0
                // skips the loop and leaves the colors unchanged.
                float delta = Mathf.Clamp01(t / duration);
                lr.SetColors(Color.Lerp(start, start_target, delta), Color.Lerp(end, end_target, delta));
                yield return null;
            }
        }
    }
}
