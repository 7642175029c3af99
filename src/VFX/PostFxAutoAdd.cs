/*
 * Puts one selectable image effect on a camera while this component is enabled and removes it
 * again when it is disabled. OnEnable runs Init, which picks a camera, gets or adds the component
 * for the chosen postFX, fills in a missing shader and copies the hidden settings fields into it.
 * Update keeps copying those settings every frame. If postFX changes, or a game reset arrives
 * while an effect exists, Update or OnGameReset deactivates the GameObject. OnDisable then
 * disables the effect and destroys it unless DontDestroyFX is set. The object stays inactive until
 * something reactivates it, and that runs Init again with the current postFX.
 */
using UnityEngine;

namespace VFX
{
    public class PostFxAutoAdd : MonoBehaviour
    {
        public enum PostFX
        {
            None,
            CC_RGBSplit, CC_Negative, CC_PhotoFilter, CC_Wiggle, CC_RadialBlur, CC_DirectionalBlur, CC_WiggleAndFog
        }

        public Camera cam;
        /// <summary>
        /// The effect currently managed, stored under a common base type so enabling and destroying
        /// it needs no switch.
        /// </summary>
        MonoBehaviour camFx;

        public PostFX postFX;
        public bool DontGetExistingFX;
        public bool DontDestroyFX;
        /// <summary>
        /// The effect type that Init last set up; Update compares it against postFX to detect a
        /// change of selection.
        /// </summary>
        PostFX lastPostFX;

        //--------------------------------------------------------------------------------
        // Camera FX
        // -----------------------------------------------------------------------------

        // CC_RGBSplit
        CC_RGBSplit cc_rgbSplit;
        [HideInInspector]
        public Shader cc_rgbsplit_shader; // optional target shader for this script if original fail
        [HideInInspector]
        public float cc_rgbSplit_amount = 5f;
        [HideInInspector]
        public float cc_rgbSplit_angle;


        // CC_Negative
        CC_Negative cc_negative;
        [HideInInspector]
        public Shader cc_negative_shader; // optional target shader for this script if original fail
        [HideInInspector]
        public float cc_negative_amount;


        // CC_PhotoFilter
        CC_PhotoFilter cc_photoFilter;
        [HideInInspector]
        public Shader cc_photofilter_shader; // optional target shader for this script if original fail
        [HideInInspector]
        public Color cc_photoFilter_color = Color.black;
        [HideInInspector]
        public float cc_photoFilter_density;


        // CC_Wiggle
        CC_Wiggle cc_wiggle;
        [HideInInspector]
        public Shader cc_wiggle_shader;
        [HideInInspector]
        public float cc_wiggle_speed = 1f;
        [HideInInspector]
        public float cc_wiggle_scale = 12f;


        // CC_RadialBlur
        CC_RadialBlur cc_radialblur;
        [HideInInspector]
        public Shader cc_radialblur_shader; // optional target shader for this script if original fail
        [HideInInspector]
        public float cc_radialblur_amount;
        [HideInInspector]
        public int cc_radialblur_quality = 2;


        // CC_DirectionalBlur
        CC_Duels_DirectionalBlur cc_directionalblur;
        [HideInInspector]
        public Shader cc_directionalblur_shader; // optional target shader for this script if original fail
        [HideInInspector]
        public float cc_directionalblur_amount;
        [HideInInspector]
        public int cc_directionalblur_quality = 2;
        [HideInInspector]
        public Vector2 cc_directionalblur_direction = new Vector2(1,0);


        // CC_Wiggle & Fog
        CC_Duels_Wiggle_and_Fog cc_wiggleandfog;
        [HideInInspector]
        public Shader cc_wiggleandfog_shader;
        [HideInInspector]
        public float cc_wiggleandfog_speed = 1f;
        [HideInInspector]
        public float cc_wiggleandfog_scale = 12f;
        [HideInInspector]
        public float cc_wiggleandfog_fogStart;
        [HideInInspector]
        public float cc_wiggleandfog_fogEnd = 1;
        [HideInInspector]
        public Color cc_wiggleandfog_fogColor1 = new Color(0, 0, 0, 0);
        [HideInInspector]
        public Color cc_wiggleandfog_fogColor2 = new Color(1, 1, 1, 0);

        
        // -----------------------------------------------------------------------------
        // [END] Camera FX
        //--------------------------------------------------------------------------------

        private void OnEnable()
        {
            Init();

            // Removing the handler before adding it keeps repeated enables from registering it
            // more than once.
            GameEventManager.OnGameReset -= OnGameReset;
            GameEventManager.OnGameReset += OnGameReset;
        }
        private void OnDisable()
        {
            // camFx may be a component that was already on the camera before this one ran; it is
            // destroyed as well unless DontDestroyFX is set.
            if (camFx)
            {
                camFx.enabled = false;

                if (!DontDestroyFX)
                {
                    Destroy(camFx);
                }
            }
        }
        void OnGameReset()
        {
            // Deactivating the whole object triggers OnDisable, which removes the effect. Other
            // components on this object are deactivated too.
            if (camFx) gameObject.SetActive(false);
        }
        private void Update()
        {
            // A mismatch also occurs when Init returned early without a camera: on first enable
            // lastPostFX still holds the default None, so the object deactivates itself.
            if (lastPostFX != postFX)
            {
                gameObject.SetActive(false);
                return;
            }

            UpdateShaderValues();

            lastPostFX = postFX;
        }
        /// <summary>
        /// With postFX set to None this returns before camFx or lastPostFX are touched. Update then
        /// finds both equal to None, and UpdateShaderValues has no case to run.
        /// </summary>
        void Init()
        {
            if(postFX == PostFX.None) return;
            
            // activeSelf checks only the camera object's own flag, so a camera under an inactive
            // parent is kept. Camera.main is the fallback, and without it no effect is added.
            if (cam == null || !cam.gameObject.activeSelf)
            { 
                cam = Camera.main;
                if (cam == null) return;
            }

            // Each of the seven non-None values has its own case, so camFx is always set when the
            // switch is reached.
            switch (postFX)
            {
                case PostFX.CC_RGBSplit:
                    Init_CC_RGBSplit();
                    FixNullShader(cc_rgbSplit);
                    camFx = cc_rgbSplit;
                    break;
                case PostFX.CC_Negative:
                    Init_CC_Negative();
                    FixNullShader(cc_negative);
                    camFx = cc_negative;
                    break;
                case PostFX.CC_PhotoFilter:
                    Init_CC_PhotoFilter();
                    FixNullShader(cc_photoFilter);
                    camFx = cc_photoFilter;
                    break;
                case PostFX.CC_Wiggle:
                    Init_CC_Wiggle();
                    FixNullShader(cc_wiggle);
                    camFx = cc_wiggle;
                    break;
                case PostFX.CC_RadialBlur:
                    Init_CC_RadialBlur();
                    FixNullShader(cc_radialblur);
                    camFx = cc_radialblur;
                    break;
                case PostFX.CC_DirectionalBlur:
                    Init_CC_DirectionalBlur();
                    FixNullShader(cc_directionalblur);
                    camFx = cc_directionalblur;
                    break;
                case PostFX.CC_WiggleAndFog:
                    Init_CC_WiggleAndFog();
                    FixNullShader(cc_wiggleandfog);
                    camFx = cc_wiggleandfog;
                    break;
            }

            UpdateShaderValues();

            lastPostFX = postFX;

            // The settings are copied before the effect is enabled, so its first rendered frame
            // uses them.
            if (!camFx.enabled) camFx.enabled = true;
        }
        void FixNullShader(CC_Base cc)
        {
            // A shader already set on the effect is kept; the matching fallback field is used only
            // when it is empty, and it may be empty itself.
            if (cc.shader != null) return;

            switch (postFX)
            {
                case PostFX.CC_RGBSplit:
                    cc.shader = cc_rgbsplit_shader;
                    break;
                case PostFX.CC_Negative:
                    cc.shader = cc_negative_shader;
                    break;
                case PostFX.CC_PhotoFilter:
                    cc.shader = cc_photofilter_shader;
                    break;
                case PostFX.CC_Wiggle:
                    cc.shader = cc_wiggle_shader;
                    break;
                case PostFX.CC_RadialBlur:
                    cc.shader = cc_radialblur_shader;
                    break;
                case PostFX.CC_DirectionalBlur:
                    cc.shader = cc_directionalblur_shader;
                    break;
                case PostFX.CC_WiggleAndFog:
                    cc.shader = cc_wiggleandfog_shader;
                    break;
            }
        }

        void Init_CC_RGBSplit()
        {
            cc_rgbSplit = cam.GetComponent<CC_RGBSplit>();
            // GetComponent returns the first matching component; with DontGetExistingFX set, a new
            // one is always added even if one already exists. The same pattern is used in the
            // other Init methods except the radial blur one.
            if (cc_rgbSplit == null || DontGetExistingFX)
                cc_rgbSplit = cam.gameObject.AddComponent<CC_RGBSplit>();
        }
        void Init_CC_Negative()
        {
            cc_negative = cam.GetComponent<CC_Negative>();
            if (cc_negative == null || DontGetExistingFX)
                cc_negative = cam.gameObject.AddComponent<CC_Negative>();
        }
        void Init_CC_PhotoFilter()
        {
            cc_photoFilter = cam.GetComponent<CC_PhotoFilter>();
            if (cc_photoFilter == null || DontGetExistingFX)
                cc_photoFilter = cam.gameObject.AddComponent<CC_PhotoFilter>();
        }
        void Init_CC_Wiggle()
        {
            cc_wiggle = cam.GetComponent<CC_Wiggle>();
            if (cc_wiggle == null || DontGetExistingFX)
                cc_wiggle = cam.gameObject.AddComponent<CC_Wiggle>();
        }
        void Init_CC_RadialBlur()
        {
            // The reference is reused across enables unless it is null; after a Destroy in
            // OnDisable, Unity's null check reports it as null, so it is looked up again.
            if (cc_radialblur == null)
            {
                CC_RadialBlur[] rad = cam.GetComponents<CC_RadialBlur>();
                // Only the second radial blur on the camera is reused, when at least two exist;
                // with one or none, or with DontGetExistingFX set, a new one is added.
                if (rad.Length >= 2 && !DontGetExistingFX && rad[1] != null)
                    cc_radialblur = rad[1];
                else
                    cc_radialblur = cam.gameObject.AddComponent<CC_RadialBlur>();
            }
            // Quality is written only during Init and is not in UpdateShaderValues, so changing
            // cc_radialblur_quality takes effect on the next enable; the same holds for
            // directional blur quality.
            cc_radialblur.quality = cc_radialblur_quality;
        }
        void Init_CC_DirectionalBlur()
        {
            cc_directionalblur = cam.GetComponent<CC_Duels_DirectionalBlur>();

            if (cc_directionalblur == null || DontGetExistingFX)
            {
                cc_directionalblur = cam.gameObject.AddComponent<CC_Duels_DirectionalBlur>();
            }

            cc_directionalblur.quality = cc_directionalblur_quality;
        }
        void Init_CC_WiggleAndFog()
        {
            cc_wiggleandfog = cam.GetComponent<CC_Duels_Wiggle_and_Fog>();
            if (cc_wiggleandfog == null || DontGetExistingFX)
                cc_wiggleandfog = cam.gameObject.AddComponent<CC_Duels_Wiggle_and_Fog>();
        }

        void UpdateShaderValues()
        {
            // Runs every frame from Update and once from Init, overwriting any values set directly
            // on the effect with this component's fields.
            switch (postFX)
            {
                case PostFX.CC_RGBSplit:
                    cc_rgbSplit.amount = cc_rgbSplit_amount;
                    cc_rgbSplit.angle = cc_rgbSplit_angle;
                    break;
                case PostFX.CC_Negative:
                    cc_negative.amount = cc_negative_amount;
                    break;
                case PostFX.CC_PhotoFilter:
                    cc_photoFilter.color = cc_photoFilter_color;
                    cc_photoFilter.density = cc_photoFilter_density;
                    break;
                case PostFX.CC_Wiggle:
                    cc_wiggle.speed = cc_wiggle_speed;
                    cc_wiggle.scale = cc_wiggle_scale;
                    break;
                case PostFX.CC_RadialBlur:
                    cc_radialblur.amount = cc_radialblur_amount;
                    break;
                case PostFX.CC_DirectionalBlur:
                    cc_directionalblur.amount = cc_directionalblur_amount;
                    cc_directionalblur.direction = cc_directionalblur_direction;
                    break;
                case PostFX.CC_WiggleAndFog:
                    cc_wiggleandfog.speed = cc_wiggleandfog_speed;
                    cc_wiggleandfog.scale = cc_wiggleandfog_scale;
                    cc_wiggleandfog.fogStart = cc_wiggleandfog_fogStart;
                    cc_wiggleandfog.fogEnd = cc_wiggleandfog_fogEnd;
                    cc_wiggleandfog.fogColor1 = cc_wiggleandfog_fogColor1;
                    cc_wiggleandfog.fogColor2 = cc_wiggleandfog_fogColor2;
                    break;
            }
        }
    }
}
