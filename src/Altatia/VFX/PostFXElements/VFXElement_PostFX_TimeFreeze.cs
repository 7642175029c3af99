/*
 * Drives the phase of a PostFxTimeFreeze component on a camera from a curve over Duration seconds.
 * OnEnable finds the component on Cam, or on Camera.main when Cam is unset, and applies the
 * curve's start value. VFXElement_Simulate then samples the curve as time goes by, and
 * VFXElement_Stop applies its end value. When no camera or component is found, the object
 * deactivates itself.
 */
using UnityEngine;

namespace Altatia.VFX.PostFXElements
{
    public class VFXElement_PostFX_TimeFreeze : MonoBehaviour
    {
        public Camera Cam;
        public float Duration = 1f;
        [Tooltip("Curve must be in the range [0:1]")]
        public AnimationCurve PhaseCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f);

        PostFxTimeFreeze PFXTimeFreeze;

        void OnEnable()
        {
            GetTimeFreeze();

            if (PFXTimeFreeze != null)
            {
                PFXTimeFreeze.phase = PhaseCurve.Evaluate(0f);
            }
        }

        void VFXElement_Simulate(float time)
        {
            // Maps elapsed time onto the curve's [0,1] domain: with Duration 2, time 0.5 gives
            // 0.25, and any time past 2 stays at 1.
            float interp = Mathf.Clamp01(time / Duration);
            PFXTimeFreeze.phase = PhaseCurve.Evaluate(interp);
        }

        void VFXElement_Stop()
        {
            PFXTimeFreeze.phase = PhaseCurve.Evaluate(1f);
        }

        void GetTimeFreeze()
        {
            if (Cam == null)
            {
                Cam = Camera.main;
                if (Cam == null)
                {
                    Debug.LogWarning("VFXElement_PostFX_TimeFreeze: Can't find Main Camera. Deactivating FX.");
                    gameObject.SetActive(false);
                    return;
                }
            }
            PFXTimeFreeze = Cam.GetComponent<PostFxTimeFreeze>();
            if (PFXTimeFreeze == null)
            {
                Debug.LogWarning("VFXElement_PostFX_TimeFreeze: Can't get PostFxTimeFreeze from Camera '" + Cam.name + "'. Deactivating FX.");
                gameObject.SetActive(false);
                return;
            }
        }
    }
}
