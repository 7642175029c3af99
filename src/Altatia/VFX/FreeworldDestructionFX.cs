/*
 * Drives a camera that is rendered only by hand, painting brushes into its target texture around a
 * player. In forceRender mode it renders at a capped rate with the brushes centred on the player.
 * Otherwise it renders whenever the player's X/Z movement since the last recorded position reaches
 * SpeedThreshold, with the brushes placed ahead of the player. Before a render, the child brushes
 * may receive a random yaw. Clearing switches the camera to a solid colour for one render and then
 * back to Nothing, so ordinary renders draw over what the texture already holds.
 */
using UnityEngine;

namespace Altatia.VFX
{
    [RequireComponent(typeof(Camera))]
    public class FreeworldDestructionFX : MonoBehaviour
    {

        private RenderTexture _RT;

        public GameObject Player;

        private Camera _Cam;
        public bool clearOnStart = false;

        public bool forceRender = false;

        private float m_Time = 0f;

        private RenderTexture RT
        {
            get
            {
                if (_RT == null)
                    _RT = GetComponent<Camera>().targetTexture;
                return _RT;
            }
        }

        private Camera Cam
        {
            get
            {
                if (_Cam == null)
                    _Cam = GetComponent<Camera>();
                return _Cam;
            }
        }



        // Use this for initialization
        void Start()
        {
            // Disabled so Unity never renders this camera on its own; every image comes from the
            // explicit Render calls.
            Cam.enabled = false;

            if (clearOnStart)
                ClearRT();

            Cam.Render();
        }

        public Transform BrushesRoot;

        public float BrushForwardOffset;

        private Vector2 mPlayerPrevFrame;

        public float SpeedThreshold = 0.05f;

        public float forceRender_UpdateRate = 30f;

        /// <summary>
        /// Fixed-rate gate that accumulates deltaTime and counts whole periods of
        /// 1/forceRender_UpdateRate. Example: at rate 30 the period is about 0.033 s, so a 0.05 s
        /// frame counts one period and keeps about 0.017 s. A long hitch stops counting at three
        /// periods and drops the rest. A rate of zero or less lets every frame through.
        /// </summary>
        bool ForceRenderCanUpdate()
        {
            int can_update = 1;

            if (forceRender_UpdateRate > 0f)
            {
                var one_over_frequency = 1f / forceRender_UpdateRate;
                m_Time += Time.deltaTime;

                can_update = 0;
                while (m_Time >= one_over_frequency)
                {
                    m_Time -= one_over_frequency;
                    if (++can_update >= 3)
                    {
                        m_Time = 0f;
                        break;
                    }
                }
            }

            return can_update > 0 ? true : false;
        }

        // Update is called once per frame 
        void Update()
        {
            if (forceRender)
            {
                if (ForceRenderCanUpdate())
                {
                    RotateBrushes();
                    Cam.Render();
                }
                BrushesRoot.position = Player.transform.position;
            }
            else
            {

                Vector2 current_player_pos = new Vector2(Player.transform.position.x, Player.transform.position.z);

                // mPlayerPrevFrame is updated on every frame where the position changed, so speed
                // is the X/Z distance moved since the previous frame, not a per-second value.
                if (current_player_pos != mPlayerPrevFrame)
                {
                    Vector2 dist = current_player_pos - mPlayerPrevFrame;
                    float speed = dist.magnitude;

                    if (speed >= SpeedThreshold)
                    {
                        RotateBrushes();
                        Cam.Render();
                    }

                    mPlayerPrevFrame = current_player_pos;
                }

                // Brushes lead the player by BrushForwardOffset along its facing in this mode, but
                // sit exactly on the player in forceRender mode.
                BrushesRoot.position = Player.transform.position + Player.transform.forward * BrushForwardOffset;
            }
        }

        float mTimer;

        void RotateBrushes()
        {
            // mTimer advances only on frames that call this method, so the 0.15 s threshold counts
            // time from rendering frames only.
            mTimer += Time.deltaTime;

            if (mTimer >= 0.15f)
            {
                mTimer = 0f;
                foreach (Transform child in BrushesRoot)
                {
                    child.Rotate(Vector3.up, Random.Range(0f, 360f));
                }
            }
        }

        void ClearRT()
        {
            ClearRT(Color.black);
        }

        void ClearRT(Color color)
        {
            if (Cam != null)
            {
                // The solid-colour clear applies to this single render; restoring Nothing lets
                // later renders accumulate onto the texture.
                Cam.clearFlags = CameraClearFlags.SolidColor;
                Cam.backgroundColor = color;
                Cam.Render();
                Cam.clearFlags = CameraClearFlags.Nothing;
            }
        }

        [ContextMenu("Clear RT")]
        void MenuClearRT()
        {
            ClearRT(Color.black);
        }

        [ContextMenu("Clear RT (Dark)")]
        void MenuClearRTBlack()
        {
            ClearRT(Color.white);
        }

    }
}
