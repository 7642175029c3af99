/*
 * Measures a straight beam by raycast each frame and sends a hit to the opposing pawn only when it
 * enters the beam. Init stores size, life, owner, hit properties and colour; Trigger shows the
 * beam and starts it; Update then remeasures, updates properties and checks the hit until the life
 * runs out and Disable clears the properties. PoolManager wakes pooled copies through
 * PoolableReset, which marks them pooled so Disable also hides them.
 */
using UnityEngine;

/// <summary>
/// A beam shootable: fired from its transform along its forward, stopped by the environment,
/// hitting the opposing pawn each time it enters the beam, for maxLifeTime seconds. Lasers built
/// into a model are switched with enabled; pooled ones also leave the scene when they end.
/// </summary>
public class Laser : Shootable, IPoolable
{
    public float width = 1f;
    public float maxLength = 50f;
    public float currentLaserLength { get; private set; }

    bool flattened;
    bool pooled;
    /// <summary>
    /// Whether the target was inside the beam at the last check; a hit is sent only when this goes
    /// from false to true, and Trigger clears it so a pawn already in the beam is hit on the first
    /// check.
    /// </summary>
    bool targetInBeam;
    /// <summary>
    /// Hit properties the resolver had at Awake; Init falls back to them when given null, so a
    /// laser reused after a custom shot does not keep the custom ones.
    /// </summary>
    HitProperties defaultHitProperties;
    LineRenderer lineRenderer;

    public override void Awake()
    {
        base.Awake();
        lineRenderer = GetComponentInChildren<LineRenderer>();
        if (hitResolver != null)
            defaultHitProperties = hitResolver.hitProperties;
    }

    public void Init(float width, float length, float lifeTime, bool flattened, GameplayObjectOwner owner, HitProperties hitProperties, bool useCustomColor = false, Color customColor = default(Color))
    {
        this.width = width;
        maxLength = length;
        maxLifeTime = lifeTime;
        this.flattened = flattened;
        SetOwner(owner, true);
        if (hitResolver != null)
            hitResolver.hitProperties = hitProperties ?? defaultHitProperties;
        if (useCustomColor && lineRenderer != null)
            lineRenderer.SetColors(customColor, customColor);
    }

    public override void Trigger()
    {
        base.Trigger();
        gameObject.SetActive(true);
        enabled = true;
        targetInBeam = false;
        UpdateLength();
    }

    public void SetTarget(Vector3 target)
    {
        Vector3 direction = target - transform.position;
        if (flattened)
            direction.y = 0;
        if (direction != Vector3.zero)
            transform.forward = direction;
    }

    void Update()
    {
        ShootableUpdate();
    }

    public override void ShootableUpdate()
    {
        base.ShootableUpdate();
        if (remainingLifeTime <= 0)
        {
            Disable();
            return;
        }
        UpdateLength();
        for (int i = 0; i < properties.Count; i++)
            properties[i].PropertyUpdate();
        CheckHit();
    }

    void UpdateLength()
    {
        RaycastHit hit;
        // Only colliders on the Default layer stop the beam; with no hit it keeps maxLength, e.g.
        // a wall 12 units ahead with maxLength 50 gives 12.
        currentLaserLength = Physics.Raycast(transform.position, transform.forward, out hit, maxLength, LayerMask.GetMask(NORRELIAStrings.layerDefault))
            ? hit.distance : maxLength;
    }

    /// <summary>
    /// The opposing pawn is hit when it enters the beam: within half the width (plus its own
    /// radius) of the segment the beam covers.
    /// </summary>
    void CheckHit()
    {
        if (hitResolver == null || owner == null)
            return;
        PawnManager pawns = UnitySingleton<PawnManager>.Instance;
        // A laser owned by the player pawn aims at the boss pawn; any other owner aims at the
        // player pawn.
        Pawn target = owner is PlayerPawn ? (Pawn)pawns.GetBossPawn(GameState.Arena) : pawns.GetPlayerPawn(GameState.Arena);
        if (target == null)
            return;
        Vector3 toTarget = target.transform.position - transform.position;
        Vector3 forward = transform.forward;
        if (flattened)
        {
            toTarget.y = 0;
            forward.y = 0;
            forward.Normalize();
        }
        // Example: beam along +z, length 10, width 1, target radius 0.5; a target at (0.8,0,5)
        // projects to 5 and lies 0.8 off the axis, within 1, so it is in the beam; at (0.8,0,12)
        // the projection clamps to 10 and the distance is about 2.15, so it is not.
        float along = Mathf.Clamp(Vector3.Dot(toTarget, forward), 0, currentLaserLength);
        float radius = target.characterController != null ? target.characterController.radius : 0;
        bool inBeam = (toTarget - forward * along).magnitude <= width * 0.5f + radius;
        if (inBeam && !targetInBeam)
            hitResolver.ProcessGameObject(target.gameObject);
        targetInBeam = inBeam;
    }

    public void Disable()
    {
        for (int i = 0; i < properties.Count; i++)
            properties[i].Desactivate();
        properties.Clear();
        remainingLifeTime = 0;
        enabled = false;
        // Lasers built into a model stay active and are only disabled; pooled ones are also
        // deactivated, which makes readyToUse true again.
        if (pooled)
            gameObject.SetActive(false);
    }

    #region IPoolable
    public bool readyToUse { get { return !gameObject.activeSelf; } }

    public void Desactivate()
    {
        Disable();
        gameObject.SetActive(false);
    }

    public void PoolableReset()
    {
        pooled = true;
        gameObject.SetActive(true);
        enabled = true;
    }

    public void OnGameReset()
    {
        if (!readyToUse)
            Desactivate();
    }
    #endregion
}
