using UnityEngine;

/// <summary>
/// Law's stick effects: the area of effect around a thrown stick, its glow and its maces.
/// </summary>
public class VFXLawStick : MonoBehaviour
{
    public GameObject aoe;
    public GameObject glow;
    public GameObject maces;

    public void EnableAoe(bool enable)
    {
        if (aoe != null) aoe.SetActive(enable);
    }

    public void EnableGlow(bool enable)
    {
        if (glow != null) glow.SetActive(enable);
    }

    public void EnableMaces(bool enable)
    {
        if (maces != null) maces.SetActive(enable);
    }

    /// <summary>
    /// Centres the area on the stick's pivot and scales it to the given diameter.
    /// </summary>
    public void UpdateAoE(Vector3 position, float size)
    {
        if (aoe == null) return;
        aoe.transform.position = position;
        aoe.transform.localScale = Vector3.one * size;
    }
}
