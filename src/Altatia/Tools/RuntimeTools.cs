/*
 * Lets the player scale game time while a key is held: the fast key multiplies the time scale up
 * and the slow key multiplies it down. Releasing both keys puts back the scale seen when the hold
 * began. Optionally, Update forces the scale to 1 every frame. Because Update runs before
 * LateUpdate, a held key still takes effect that frame. OnGUI shows the key hints.
 */
using UnityEngine;

namespace Altatia.Tools
{
    public class RuntimeTools : MonoBehaviour
    {
        [Tooltip("Toggle if the current Cutscene doesn't change TimeScale")]
        public bool NoTimescaleCutscene = false;
        public bool ViewGUI = true;
        public KeyCode SlowTimeKey = KeyCode.H;
        public float SlowTimeScale = 0.25f;
        public KeyCode FastTimeKey = KeyCode.J;
        public float FastTimeScale = 4f;

        /// <summary>
        /// -1 or less means no key is held; the starting 1 makes the first key-free LateUpdate set
        /// timeScale to 1 before the sentinel is stored.
        /// </summary>
        private float orgTimeScale = 1f;

        void Update()
        {
            if (NoTimescaleCutscene)
            {
                // Runs each frame, so it overrides any scale set elsewhere before LateUpdate
                // applies held keys.
                Time.timeScale = 1f;
            }
        }

        void LateUpdate()
        {
            // When both keys are held, fast wins.
            bool fast = Input.GetKey(FastTimeKey);
            bool slow = Input.GetKey(SlowTimeKey);

            // The scale is set from the value seen when a key was first held, so it stays steady
            // while held; orgTimeScale keeps that value.
            if (fast)
            {
                if (orgTimeScale <= -1f) orgTimeScale = Time.timeScale;
                Time.timeScale = orgTimeScale * FastTimeScale;
            }
            else if (slow)
            {
                if (orgTimeScale <= -1f) orgTimeScale = Time.timeScale;
                Time.timeScale = orgTimeScale * SlowTimeScale;
            }
            else if (!slow && !fast && orgTimeScale > -1f)
            {
                Time.timeScale = orgTimeScale;
                orgTimeScale = -1f;
            }
        }

        void OnGUI()
        {
            if (ViewGUI)
            {
                // KeyCode.ToString gives the enum name, for example "H".
                GUI.Label(new Rect(16, 16, 500, 24), "Hold " + SlowTimeKey.ToString() + " to slow time down");
                GUI.Label(new Rect(16, 40, 500, 24), "Hold " + FastTimeKey.ToString() + " to speed time up");
            }
        }
    }
}
