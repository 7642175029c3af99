/*
 * Adds an impact material to a shield renderer and plays a ripple whenever a player's bullet hits
 * this shield's collider. The ripple moves the shader's _Position onto a sphere around the
 * renderer, plays particles, and animates _Distance along impactCurve. A game reset or disabling
 * the component stops the ripple, hard-stops the parent timeline and parks the effect. AI owners
 * are told about each hit.
 */
using System.Collections;
using UnityEngine;

public class VFXShieldImpact : MonoBehaviour
{
    public Renderer m_renderer;
    public Shader impactShader;
    public AnimationCurve impactCurve;

    public ParticleSystem m_particleSystem;

    public float rendererRadius = 1.0f;

    public Color impactColor = Color.cyan;
    public float impactMaxDistance = 0.5f;
    public float impactMul = 2;

    VFXTimeline vfxTimeline;

    AIPawnController aiPawnControllerOwner;

    void Awake()
    {
        Init();

        // Fetched after Init; reset and hit handling both depend on it.
        vfxTimeline = GetComponentInParent<VFXTimeline>();
    }

    void Start()
    {
        GameplayObjectOwner owner = Helper.GetGameplayObjectOwnerComponent(gameObject);
        if (owner is AIPawn)
        {
            aiPawnControllerOwner = ((AIPawn)owner).aiPawnController;
        }
    }

    void OnEnable()
    {
        GameEventManager.OnGameReset += HandleOnGameReset;
        GameEventManager.OnHit += HandleOnHit;
    }

    void OnDisable()
    {
        GameEventManager.OnGameReset -= HandleOnGameReset;
        GameEventManager.OnHit -= HandleOnHit;
        // Disabling also clears any running ripple, so none is left showing when the shield is
        // enabled again.
        HandleOnGameReset();
    }

    private void HandleOnGameReset()
    {
        StopAllCoroutines();

        if (m_renderer == null || impactShader == null || vfxTimeline == null)
            return;

        vfxTimeline.HardStop();
        // Every method assumes the impact material is the last slot, as AddImpactMaterial
        // arranges. A zero distance and a far-away position hide the ripple.
        m_renderer.materials[m_renderer.materials.Length - 1].SetFloat("_Distance", 0);
        m_renderer.materials[m_renderer.materials.Length - 1].SetVector("_Position", Vector3.up * 1000);
    }

    private void HandleOnHit(HitResolution hitResolution)
    {
        if (hitResolution.hitProperties.type == HitProperties.EHitType.Bullet &&
            hitResolution.instigatorPawnOwner.IsPlayer() && hitResolution.targetGo == vfxTimeline.vfxCollider.gameObject)
        {
            TriggerAt(hitResolution.instigatorGo.transform.position);
            if (aiPawnControllerOwner != null)
            {
                aiPawnControllerOwner.HandleOnShieldHit();
            }
        }
    }

    private void Init()
    {
        if (m_renderer == null)
        {
            m_renderer = gameObject.GetComponent<Renderer>();
        }

        if (m_renderer != null && impactShader != null)
        {
            AddImpactMaterial();
            SetImpactPhase(0);
        }
    }

    private void AddImpactMaterial()
    {
        var material = new Material(impactShader);
        // Keeps the shared material in the first slot and appends the impact material, making it
        // last.
        m_renderer.materials = new Material[] { m_renderer.sharedMaterial, material };
        m_renderer.materials[m_renderer.materials.Length - 1].SetFloat("_DistanceMul", impactMul);
        m_renderer.materials[m_renderer.materials.Length - 1].SetColor("_Color", impactColor);
    }

    public void TriggerAt(Vector3 worldPos)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if (m_renderer == null || impactShader == null) return;

        StopAllCoroutines();
        StartCoroutine(Feedback(worldPos));
    }

    private Vector3 GetPointOnSphere(Vector3 worldPos)
    {
        var ray = (worldPos - m_renderer.transform.position).normalized;
        // Projects onto a sphere of rendererRadius. A renderer at the origin with radius 1 and a
        // hit from (0, 0, 10) gives (0, 0, 1).
        return (m_renderer.transform.position + ray * rendererRadius);
    }

    private IEnumerator Feedback(Vector3 worldPos)
    {
        worldPos = GetPointOnSphere(worldPos);

        // do the setshader stuffs
        m_renderer.materials[m_renderer.materials.Length - 1].SetVector("_Position", worldPos);

        if (m_particleSystem != null)
        {
            m_particleSystem.Play();
        }

        float timer = 0;
        while (timer < 1)
        {
            // Doubling deltaTime makes the ripple last about half a second. The last step can
            // overshoot 1 slightly before the curve is evaluated.
            timer += Time.deltaTime * 2f;
            SetImpactPhase(impactCurve.Evaluate(timer));
            yield return null;
        }
    }

    private void SetImpactPhase(float phase)
    {
        // A curve value of 1 with the default impactMaxDistance gives a _Distance of 0.5.
        m_renderer.materials[m_renderer.materials.Length - 1].SetFloat("_Distance", phase * impactMaxDistance);
    }
}
