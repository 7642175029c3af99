/*
 * Raises a pole from the floor when the player comes near, then lights its emission. Awake stores
 * the placed position as the target, sinks the pole to FloorYPosition, gives it a random yaw and
 * emission offset, and hides the emission. Update triggers the rise once the player is within a
 * random distance, unless the pole is in a trigger group, in which case ComeOut has to be called
 * from outside. The rise coroutine moves the pole along OutCurve while pinning OutParticles to
 * floor height, then fades the emission alpha in.
 */
using System.Collections;
using UnityEngine;

namespace Altatia.VFX {

[RequireComponent(typeof(MeshRenderer))]
public class VFXHexaPole : MonoBehaviour {

    public GameState mcGameState;
    public float FloorYPosition;
    public Vector2 ActivationDistance = new Vector2(4f, 8f);
    public AnimationCurve OutCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
    public float OutDuration = 0.75f;
    public ParticleSystem OutParticles;

    // Used to align animation on melting pole
    [Range(0, 8)]
    public int MaskPosition;
    private float MaskOffsetGizmos {
        get {
            // Gizmo height offset; e.g. MaskPosition 3 gives (8 - 3) * -0.46 = -2.3.
            return (8 - MaskPosition) * -0.46f;
        }
    }
    private float MaskOffset {
        get {
            // Texture offset for the mask; e.g. MaskPosition 3 gives 3 * -0.5 + 0.5 = -1.
            return MaskPosition * -0.5f + 0.5f;
        }
    }

    void OnDrawGizmosSelected() {
        MeshRenderer m = GetComponent<MeshRenderer>();
        if (m != null && m.sharedMaterials != null && m.sharedMaterials.Length > 1) {
            Gizmos.color = Color.cyan;
            Gizmos.DrawWireCube(transform.position + new Vector3(0, MaskOffsetGizmos, 0), new Vector3(0.75f, 0.5f, 0.75f));
        }
    }

    [HideInInspector]
    public bool InTriggerGroup;

    private GameObject mPlayer;
    private Vector3 mTargetPosition;
    private float mActivationDist;
    private bool mBurried;

    void Awake() {
        if (mcGameState == GameState.None) {
            Debug.LogError("Error: a VFXHexaPole still has a mcGameState of None.", gameObject);
        }

        mBurried = true;
        mTargetPosition = transform.position;

        transform.position = new Vector3(transform.position.x, FloorYPosition, transform.position.z);

        // Integer Random.Range excludes the max, so r is 0 to 3 and the yaw is 90, 150, 210 or 270
        // degrees.
        int r = Random.Range(0, 4);
        float a = 90 + r * 60;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, a, transform.eulerAngles.z);

        // Reading materials gives this renderer its own material instances, so the changes below
        // affect only this pole.
        Material[] mats = GetComponent<MeshRenderer>().materials;
        if (mats != null && mats.Length > 0)
        {
            Material mPoleEmission = mats[0];
            mPoleEmission.SetFloat("_Offset", Random.value);
            Color col = mPoleEmission.GetColor("_EmissionColor");
            // A zero emission alpha keeps the pole unlit until CR_ComeOut fades it in.
            col.a = 0;
            mPoleEmission.SetColor("_EmissionColor", col);
            
            if (mats.Length > 1)
            {
                // Used for animated mask alignment on melting pole
                Material mBase = mats[1];
                Vector2 offset = new Vector2(0, MaskOffset);
                mPoleEmission.SetTextureOffset("_EmissionMask", offset);
                mBase.SetTextureOffset("_MainTex", offset);
            }
        }
        // Each pole picks its own trigger distance, between 4 and 8 units by default.
        mActivationDist = Random.Range(ActivationDistance.x, ActivationDistance.y);
    }

    void OnEnable() {
        if (mPlayer == null) {
            mPlayer = UnitySingleton<PawnManager>.Instance.GetPlayerGameObject(mcGameState);
        }
    }

    void Update() {
        if (!InTriggerGroup && mPlayer != null && mBurried)
        {
            float dist = Vector3.Distance(transform.position, mPlayer.transform.position);
            if (dist < mActivationDist)
            {
                // The flag is cleared before ComeOut so the rise starts only once.
                mBurried = false;
                ComeOut();
            }
        }
    }

    public void ComeOut(float delay = 0) {
        StartCoroutine(CR_ComeOut(delay));
    }

    private IEnumerator CR_ComeOut(float delay)
    {
        if (delay > 0) {
            yield return Yielders.WaitForSeconds(delay);
        }

        if (OutParticles != null) {
            // The particles are re-pinned each frame so they stay at floor height while the pole
            // moves.
            OutParticles.transform.position = new Vector3(OutParticles.transform.position.x, FloorYPosition, OutParticles.transform.position.z);
            OutParticles.Play();
        }

        Vector3 basePosition = transform.position;
        float t = 0;
        while (t < OutDuration)
        {
            t += Time.deltaTime;
            float d = Mathf.Clamp01(t / OutDuration);
            // The curve reshapes progress; with the default ease-in-out, halfway in time gives
            // 0.5, but the start and end are slow.
            transform.position = Vector3.Lerp(basePosition, mTargetPosition, OutCurve.Evaluate(d));

            if (OutParticles != null) {
                OutParticles.transform.position = new Vector3(OutParticles.transform.position.x, FloorYPosition, OutParticles.transform.position.z);
            }
            yield return null;
        }

        // Manabeam animation
        Material mat = GetComponent<MeshRenderer>().material;
        if (mat != null) {
            t = 0;
            float lightUpDuration = 0.25f;
            Color baseColor = mat.GetColor("_EmissionColor");
            baseColor.a = 0;
            Color targetColor = baseColor;
            targetColor.a = 1;
            while (t < lightUpDuration) {
                t += Time.deltaTime;
                float d = Mathf.Clamp01(t / lightUpDuration);
                mat.SetColor("_EmissionColor", Color.Lerp(baseColor, targetColor, d));
                yield return null;
            }
        }
    }
}

}
