// Stand-in for the Colorful image effects (CC_*): camera effect components holding the settings the game sets.
using UnityEngine;

public abstract class CC_Base : MonoBehaviour
{
    public Shader shader;
}

public class CC_BrightnessContrastGamma : CC_Base { public float brightness, contrast; }
public class CC_HueSaturationValue : CC_Base { public float saturation; }
public class CC_Wiggle : CC_Base { public float speed = 1f, scale = 12f, lerp = 1f; }
public class CC_RadialBlur : CC_Base { public float amount; public int quality; }
public class CC_PhotoFilter : CC_Base { public Color color = Color.white; public float density; }
public class CC_RGBSplit : CC_Base { public float amount, angle; }
public class CC_Negative : CC_Base { public float amount = 1f; }
