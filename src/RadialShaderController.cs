/*
 * Packs cone settings into two vectors for the quad's shader through a MaterialPropertyBlock,
 * every frame and in the editor, and scales this object uniformly by range. The block is created
 * in OnEnable; until then, Update only sets the scale.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RadialShaderController : MonoBehaviour {

    public Renderer quad;
    public float range = 1f;
    public float innerMaskRange;
    public float innerMaskMul = 10f;

    private MaterialPropertyBlock mpb;

    [Range(0, 360)]
    public float angle = 90f;
    [Range(0, 1)]
    public float angleSoftness = 0.05f;

    [Range(0, 100)]
    public float linearAtten = 10f;
    [Range(0, 4)]
    public float uniformAtten = 1f;


    void OnEnable()
    {
        if (mpb == null)
            mpb = new MaterialPropertyBlock();

        if (!Application.isPlaying)
            return;
    }

    void OnDisable()
    {
        if (!Application.isPlaying)
            return;
    }

    void Update()
    {
        transform.localScale = Vector3.one * range;

        if (quad == null || mpb == null)
            return;

        // Forces the quad renderer on whenever this component updates it.
        if(!quad.enabled)
            quad.enabled = true;

        // Gives a direction in XZ from the quad's local yaw plus 90 degrees. For example, yaw 0
        // gives (1, 0), and the shader receives its negation.
        Vector2 dir = new Vector2(Mathf.Sin((quad.transform.localEulerAngles.y + 90f) * Mathf.PI / 180f), -Mathf.Cos((quad.transform.localEulerAngles.y + 90f) * Mathf.PI / 180f));
        // angle is the full cone in degrees; half of it, in radians, is subtracted from PI.
        // Example: 90 degrees gives about 2.356.
        float regularAngle = Mathf.Abs(Mathf.PI - angle * Mathf.PI / 360f);
        Vector4 param1 = new Vector4(-dir.x, -dir.y, regularAngle, Mathf.Max(0.0f, angleSoftness));
        // The inner mask range is floored at 0.001 and softness at 0.
        Vector4 param2 = new Vector4(linearAtten, uniformAtten, Mathf.Max(0.001f , innerMaskRange) , innerMaskMul);

        // Clearing first ensures only these two vectors are applied by the block.
        mpb.Clear();
        mpb.SetVector("_Params1", param1);
        mpb.SetVector("_Params2", param2);

        quad.SetPropertyBlock(mpb);
    }

}
