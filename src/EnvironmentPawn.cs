/*
 * Registers this object with the environment manager's pawns as MC or Guardian, by type, each time
 * it is enabled; if no manager exists then, nothing is registered. The selected-object gizmo shows
 * radius, with opacity following weight.
 */
using UnityEngine;

public class EnvironmentPawn : MonoBehaviour
{
    public enum Type { MC, Guardian, }
    public Type type;
    
    public float radius;

    [Range(0f, 10f)]
    public float weight;

    public ShroudInstance shroudInstance;

    [Range(0f, 100f)]
    public float shroudWindMultiply = 100f;

    public DynamicBone dynamicBone;

    [Range(0f, 1f)]
    public float dynamicBoneWindMultiply = .05f;

    public float worldLimitRadius = 10f;
    public float worldLimitMul = 1f;

	void OnEnable()
    {
        Init();
    }

    void Init()
    {
        if (!EnvironmentManager.instance) return;

        if (type == Type.MC)
        {
            EnvironmentManager.instance.pawns.SetMC(this);
        }

        if (type == Type.Guardian)
        {
            EnvironmentManager.instance.pawns.SetGuardian(this);
        }

    }

    void OnDrawGizmosSelected()
    {
        var color1 = new Color(1f, 1f, 0f, .1f);
        var color2 = new Color(1f, 1f, 0f, .5f);

        // Weight 0–10 maps to 0–1, so alpha runs from 0.1 to 0.5; weight 5 gives 0.3.
        Gizmos.color = Color.Lerp(color1, color2, weight * 0.1f);
        Gizmos.DrawSphere(transform.position, radius);
    }
}
