/*
 * Every updateFrequency frames, renders a disabled camera into its target texture, passes that
 * through freeworldRenderMat into destination, and copies the result into temp. The material reads
 * temp as _MultiplyTex, so each pass takes in the previous result, starting from white.
 */
using UnityEngine;

public class FreeWorldDestructionMask : MonoBehaviour
{

    // Shader Settings



    public Texture2D overlayTex;
    public Material freeworldRenderMat;
    public Transform center;
    public Transform player;

    private Camera cam;

    // Textures
    public RenderTexture source;
    public RenderTexture temp;
    public RenderTexture destination;

    [Range(1, 120)]
    public int updateFrequency = 10;

    //scaling
    public float width = 20.0f;
    public float height = 20.0f;

    public float areaOfEffectMin = 5.0f;
    public float areaOfEffectMax = 10.0f;
    [Range(0, 1)]
    public float intensity = 1.0f;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }



    void Start()
    {
        cam = GetComponent<Camera>();
        cam.enabled = false;
        source = cam.targetTexture;

        // Clears temp to white before it is bound as _MultiplyTex.
        RenderTexture.active = temp;
        GL.Clear(true, true, Color.white);
        RenderTexture.active = null;

        freeworldRenderMat.SetVector("_UV_Transform", new Vector4(1.0f, 0.0f, 0.0f, 1.0f));
        freeworldRenderMat.SetFloat("_Intensity", intensity);
        freeworldRenderMat.SetTexture("_MultiplyTex", temp);


    }
    void Update()
    {
        // Example: with updateFrequency 10, updates run on frames whose count is divisible by 10.
        // The Range attribute only limits the inspector value to 1–120.
        if (Time.frameCount % updateFrequency == 0)
        {
            freeworldRenderMat.SetFloat("_Intensity", intensity);
            cam.Render();

            Graphics.Blit(source, destination, freeworldRenderMat, 0);
            Graphics.Blit(destination, temp);
        }

    }

}
