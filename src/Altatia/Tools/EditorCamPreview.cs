/*
 * Flies a preview camera around a Pivot transform, driven by the mouse, the arrow keys and the
 * scroll wheel. Each input adds to an orbit, pan, zoom or move velocity, and every velocity decays
 * toward zero each frame, so motion eases out after input stops. Steps use unscaled frame time, so
 * the camera keeps its speed when the slow-motion toggle in OnGUI changes Time.timeScale. Awake
 * records the starting poses of camera and pivot, and the R key restores them. Pivot must be
 * assigned before Awake runs.
 */
using UnityEngine;

namespace Altatia.Tools
{
    public class EditorCamPreview : MonoBehaviour
    {
        /// <summary>
        /// Pitch limits in localEulerAngles.x degrees: 60 is the steepest downward pitch, and 300
        /// (that is, -60) is the steepest upward pitch.
        /// </summary>
        private const float XMax = 60;
        private const float XMin = 300;

        public Transform Pivot;
        public bool FPSKeyboard = false;

        /// <summary>
        /// Holds last frame's mouse position between frames, and the movement in pixels during
        /// Update.
        /// </summary>
        private Vector3 mouseDelta;
        /// <summary>
        /// x is the yaw speed around world up and y is the pitch speed around the camera's right
        /// axis, both in degrees per second.
        /// </summary>
        private Vector3 orbitAcceleration;
        private Vector3 panAcceleration;
        private Vector3 moveAcceleration;
        private float zoomAcceleration;
        private Vector3 mResetCamPos;
        private Vector3 mResetPivotPos;
        private Vector3 mResetCamRot;
        private Vector3 mResetPivotRot;
        private bool mSlowMo;

        [Header("Orbit")]
        public float OrbitStrg = 3f;
        public float OrbitClamp = 50f;
        [Header("Panning")]
        public float PanStrg = 0.1f;
        public float PanClamp = 2f;
        [Header("Zooming")]
        public float ZoomStrg = 40f;
        public float ZoomClamp = 30f;
        public float ZoomDist = 50f;
        [Header("Misc")]
        public float Decceleration = 8f;
        public AnimationCurve FocusCurve = AnimationCurve.Linear(0, 0, 1, 1);
        public bool ShowInterface = true;

        /// <summary>
        /// Undoes time scaling to give a real-time step: at slow motion 0.33, a scaled deltaTime of
        /// 0.0033 becomes 0.01.
        /// </summary>
        private float DeltaTime { get { return Time.deltaTime / Time.timeScale; } }

        /// <summary>
        /// Captures the poses ResetView restores; reading Pivot here means it must already be set.
        /// </summary>
        void Awake()
        {
            mResetCamPos = transform.position;
            mResetCamRot = transform.eulerAngles;
            mResetPivotPos = Pivot.position;
            mResetPivotRot = Pivot.eulerAngles;
        }

        void OnEnable()
        {
            // Seeds the previous position, so the first Update does not treat the whole mouse
            // position as one frame's movement.
            mouseDelta = Input.mousePosition;
        }

        void OnGUI()
        {
            if (ShowInterface)
            {
                GUI.Label(new Rect(16, 16, XMin, 48), "Hold left mouse button to rotate view"
                    + "\nHold right or middle mouse button to pan view");
                if (GUI.Button(
                    new Rect(16, 50, 300, 24),
                    mSlowMo ? ("<b><i>Slowmo</i></b> | <color=#909090>Realtime</color>") : ("<color=#909090>Slowmo</color> | <b><i>Realtime</i></b>")))
                {
                    mSlowMo = !mSlowMo;
                    // Applies the new toggle state to the global time scale right away.
                    UpdateSlowMo();
                }
            }
        }

        private void UpdateSlowMo()
        {
            Time.timeScale = mSlowMo ? 0.33f : 1;
        }

        void Update()
        {
            // Current position minus the one stored at the end of the previous Update gives this
            // frame's mouse movement.
            mouseDelta = Input.mousePosition - mouseDelta;

            // The left button wins; panning only happens while it is up.
            if (Input.GetMouseButton(0))
            {
                // Primary mouse button down, we're Orbiting
                orbitAcceleration.x += Mathf.Clamp(mouseDelta.x * OrbitStrg, -OrbitClamp, OrbitClamp);
                orbitAcceleration.y += Mathf.Clamp(-mouseDelta.y * OrbitStrg, -OrbitClamp, OrbitClamp);
            }
            else if (Input.GetMouseButton(2) || Input.GetMouseButton(1))
            {
                // Middle or right mouse button pans
                panAcceleration.x += Mathf.Clamp(-mouseDelta.x * PanStrg, -PanClamp, PanClamp);
                panAcceleration.y += Mathf.Clamp(-mouseDelta.y * PanStrg, -PanClamp, PanClamp);
            }

            if (!FPSKeyboard)
            {
                // Without FPS mode, arrows add 15 deg/s of orbit per frame; Left takes priority
                // over Right and Up over Down.
                orbitAcceleration.x += Input.GetKey(KeyCode.LeftArrow) ? 15 : Input.GetKey(KeyCode.RightArrow) ? -15 : 0;
                orbitAcceleration.y += Input.GetKey(KeyCode.UpArrow) ? 15 : Input.GetKey(KeyCode.DownArrow) ? -15 : 0;
            }
            else if(FPSKeyboard)
            {
                // FPS mode builds a local-space move velocity from the arrows instead of orbiting.
                float v = Input.GetKey(KeyCode.UpArrow) ? 1 : Input.GetKey(KeyCode.DownArrow) ? -1 : 0;
                float h = Input.GetKey(KeyCode.RightArrow) ? 1 : Input.GetKey(KeyCode.LeftArrow) ? -1 : 0;
                moveAcceleration += new Vector3(h, 0, v);
                // Measures how far the camera moved, then shifts the pivot by the same amount so
                // the orbit centre follows the camera.
                Vector3 delta = transform.position;
                transform.Translate(moveAcceleration * DeltaTime, Space.Self);
                delta -= transform.position;
                Pivot.position -= delta;
            }

            if (Input.GetKeyDown(KeyCode.R))
            {
                ResetView();
            }

            // Limit angle so you don't flip the controls...
            var angles = transform.localEulerAngles;
            // localEulerAngles.x wraps into 0..360, so below 180 means pitched down; at 60 or
            // more, further downward pitch is cancelled.
            if (angles.x < 180 && angles.x >= XMax && orbitAcceleration.y > 0)
            {
                orbitAcceleration.y = 0;
            }
            // Between 180 and 300 the camera is pitched up by more than 60 degrees, so further
            // upward pitch is cancelled.
            if (angles.x > 180 && angles.x <= XMin && orbitAcceleration.y < 0)
            {
                orbitAcceleration.y = 0;
            }

            // Orbit around our pivot point
            transform.RotateAround(Pivot.position, transform.right, orbitAcceleration.y * DeltaTime);
            transform.RotateAround(Pivot.position, Vector3.up, orbitAcceleration.x * DeltaTime);

            // Pivot and camera move by the same vector in the main camera's space, so their
            // distance is unchanged by panning.
            Pivot.Translate(panAcceleration * DeltaTime, Camera.main.transform);
            transform.Translate(panAcceleration * DeltaTime, Camera.main.transform);

            float scrollWheel = Input.GetAxis("Mouse ScrollWheel");
            // Scroll adds ZoomStrg per unit, and the total is capped at ±ZoomClamp.
            zoomAcceleration += scrollWheel * ZoomStrg;
            zoomAcceleration = Mathf.Clamp(zoomAcceleration, -ZoomClamp, ZoomClamp);
            float currentDistance = Vector3.Distance(transform.position, Pivot.position);
            // Zooming in is only allowed while at least 1 unit from the pivot, and zooming out
            // only within ZoomDist. At distance 0.8 a positive zoom is skipped, but a negative one
            // still applies.
            if ((currentDistance >= 1f && zoomAcceleration > 0) || (currentDistance <= ZoomDist && zoomAcceleration < 0))
            {
                transform.Translate(Vector3.forward * zoomAcceleration * DeltaTime, Space.Self);
            }

            // Apply some Decceleration
            orbitAcceleration = Vector3.Lerp(orbitAcceleration, Vector3.zero, Decceleration * DeltaTime);
            panAcceleration = Vector3.Lerp(panAcceleration, Vector3.zero, Decceleration * DeltaTime);
            zoomAcceleration = Mathf.Lerp(zoomAcceleration, 0, Decceleration * DeltaTime);
            moveAcceleration = Vector3.Lerp(moveAcceleration, Vector3.zero, Decceleration * DeltaTime);

            // Stored for next frame's delta.
            mouseDelta = Input.mousePosition;
        }

        /// <summary>
        /// Only the transforms are restored; velocities are kept, so leftover motion still decays
        /// after a reset.
        /// </summary>
        public void ResetView()
        {
            transform.position = mResetCamPos;
            transform.eulerAngles = mResetCamRot;
            Pivot.position = mResetPivotPos;
            Pivot.eulerAngles = mResetPivotRot;
        }
    }
}
