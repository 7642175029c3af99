// Stand-in for the Standard Assets image effects: camera effect components holding the settings the game sets.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
        public Shader blurShader;
    }

    public class MotionBlur : MonoBehaviour
    {
        public Shader shader;
        public float blurAmount = 0.8f;
        public bool extraBlur;
    }

    public class VignetteAndChromaticAberration : MonoBehaviour
    {
        public float intensity = 0.036f, chromaticAberration = 0.2f, axialAberration = 0.5f, blur, blurSpread = 0.75f,
            luminanceDependency = 0.25f, blurDistance = 2.5f;
        public Shader vignetteShader, separableBlurShader, chromAberrationShader;
    }
}
