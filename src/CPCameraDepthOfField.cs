using UnityEngine;

public class CPCameraDepthOfField : MonoBehaviour
{
    public Camera cam;// the camera which render the scene
    public Transform target;// the object where you're looking

    DepthOfFieldDuels dof;

    [Tooltip("-1 = Blur Foreground  /  0 = No Blur  /  1 = Blur Background")]
    [Range(-1.0f, 1.0f)]
    public float focalSign = 1;
    [Tooltip("Transition between blur/noblur, a higher value makes harder transition (default 11.5)")]
    public float aperture = 11.5f;
    [Tooltip("Global blur size (default 4)")]
    public float maxBlurSize = 4.0f;

    void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// Init and ApplySettings on valid target
    /// </summary>
    void Init()
    {
        // Without both camera and target nothing is applied. Assigning them later takes effect
        // only on the next enable.
        if (cam == null || target == null)
        {
            return;
        }

        // Find DepthOfFieldDuels component in camera
        if (dof == null)
        {
            dof = cam.GetComponent<DepthOfFieldDuels>();
            if (dof == null)
            {
                // The effect is added to the camera when missing and stays there afterwards, only
                // disabled.
                dof = cam.gameObject.AddComponent<DepthOfFieldDuels>()as DepthOfFieldDuels;
            }
        }
        // Enable DepthOfFieldDuels 
        if (dof.enabled == false)
        {
            dof.enabled = true;
        }

        // apply component settings 
        ApplySettings();
    }

    void ApplySettings()
    {
        // DepthOfFieldDuels settings         
        dof.focalTransform = target;
        // The settings are copied once on enable, so later edits to these fields need a re-enable.
        dof.focalSign = focalSign;
        dof.aperture = aperture;
        dof.maxBlurSize = maxBlurSize;
    }

    void OnDisable()
    {
        //Le script FallingCameraDash ne faisant pas la remise
        //a 0 comme le script CameraHelperCP,
        //il serait simple d'oublier de le désactiver dans séquenceur.
        if (dof)
        {
            dof.enabled = false;
        }
    }
}
