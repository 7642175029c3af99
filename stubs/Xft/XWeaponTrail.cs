// Stand-in for Xft's XWeaponTrail: a sword trail component that is switched on, off or faded out over a time.
using UnityEngine;

namespace Xft
{
    public class XWeaponTrail : MonoBehaviour
    {
        public int MaxFrame = 14, Granularity = 60, Fps = 60;
        public Color MyColor = Color.white;
        public bool IsActive { get; private set; }
        float fadeLeft;

        public void Activate() { IsActive = true; fadeLeft = 0f; }
        public void Deactivate() { IsActive = false; fadeLeft = 0f; }

        /// <summary>Fades the trail out over fadeTime seconds, then switches it off.</summary>
        public void StopSmoothly(float fadeTime) { fadeLeft = fadeTime; }

        void Update()
        {
            if (fadeLeft <= 0f) return;
            fadeLeft -= Time.deltaTime;
            if (fadeLeft <= 0f) Deactivate();
        }
    }
}
