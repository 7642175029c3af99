/*
 * Lays a chain of pooled Trailed effect segments behind a moving object. Init copies settings from
 * a MovingTrailInfo, optionally spawns one main segment that rides on this object, and parents the
 * object to a bone under the owner. Each Update spawns segments whenever the object has moved at
 * least width from the newest one, spacing them width apart. Desactivate drops the chain and
 * releases the main segment, so a pooled reuse starts fresh.
 */
using UnityEngine;

public class MovingTrail : SpecialShoot
{
    public bool emitAtOrigin;
    public float lifeTime;
    public float width;
    public GameObject trailFXPrefab;

    public GameObject test;

    public delegate void createTrailCallback(Vector3 position, Vector3 forward);

    private Trailed _mainTrail;
    private Trailed _lastTrail;
    private float _sqrWidth;

    public override void Init(SpecialShootInfo data, GameplayObjectOwner owner)
    {
        base.Init(data, owner);
        MovingTrailInfo movingTrailInfo = data as MovingTrailInfo;

        emitAtOrigin = movingTrailInfo.emitAtOrigin;
        lifeTime = movingTrailInfo.lifeTime;
        width = movingTrailInfo.width;
        // Cached square so GapeEnough can compare squared distances without a square root.
        _sqrWidth = width * width;
        trailFXPrefab = movingTrailInfo.FXPrefab;
        if (emitAtOrigin)
            CreateMainTrail();
        // Transform.Find resolves the path below the owner, and the trail then moves with that
        // child.
        transform.parent = owner.transform.Find(movingTrailInfo.bonePath);
    }

    void Update()
    {
        TrailUpdate(CreateTrail);
    }

    void TrailUpdate(createTrailCallback callback)
    {
        // Fills the gap one segment per pass. Each new segment sits width beyond the previous one,
        // toward the object, so a frame that moved 3.5 widths adds 3 segments. With no segment
        // yet, the first goes at the object's own position.
        while (GapeEnough())
        {
            Vector3 position, forward;
            if (_lastTrail)
            {
                forward = (transform.position - _lastTrail.transform.position).normalized;
                position = _lastTrail.transform.position + forward * width;
            }
            else
            {
                forward = transform.forward;
                position = transform.position;
            }
            callback(position, forward);
        }
    }

    void CreateTrail(Vector3 position, Vector3 forward)
    {
        _lastTrail = UnitySingleton<PoolManager>.Instance.GetNewGameObject<Trailed>(trailFXPrefab);
        Vector3 colliderSize = new Vector3(width, 0, width);
        // Scales the prefab's particle cap by the segment's X and Z scale. For example, 100
        // particles at scale (2,1,2) gives 400.
        int maxParticlesCount = (int)(_lastTrail.GetComponent<ParticleSystem>().maxParticles * _lastTrail.transform.localScale.x * _lastTrail.transform.localScale.z);
        _lastTrail.Init(position, colliderSize, forward, this.lifeTime, maxParticlesCount, UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).transform);
    }

    void CreateMainTrail()
    {
        _mainTrail = UnitySingleton<PoolManager>.Instance.GetNewGameObject<Trailed>(trailFXPrefab);
        Vector3 colliderSize = new Vector3(width, 0, width);
        int maxParticlesCount = (int)(_mainTrail.GetComponent<ParticleSystem>().maxParticles * _mainTrail.transform.localScale.x * _mainTrail.transform.localScale.z);
        // Uses lifetime 0 and this transform as target, unlike dropped segments, which get the
        // configured lifetime and the boss transform. Zero scale and identity rotation are then
        // set locally.
        _mainTrail.Init(transform.position, colliderSize, transform.forward, 0, maxParticlesCount, transform);
        _mainTrail.transform.parent = transform;
        _mainTrail.transform.localScale = Vector3.zero;
        _mainTrail.transform.localRotation = Quaternion.identity;

    }

    bool GapeEnough()
    {
        if (_lastTrail == null) return true;
        float dist = (_lastTrail.transform.position - transform.position).sqrMagnitude;
        return dist >= _sqrWidth;
    }

    public override void Desactivate()
    {
        base.Desactivate();
        gameObject.SetActive(false);
        transform.parent = null;

        // Forgetting the newest segment makes the next activation start a new chain at the
        // object's own position.
        _lastTrail = null;

        if (_mainTrail)
        {
            // Unparented first so the pooled main segment does not stay under this deactivated
            // object.
            _mainTrail.transform.parent = null;
            _mainTrail.Desactivate();
            _mainTrail = null;
        }
    }

    public override void PoolableReset()
    {
        base.PoolableReset();
        gameObject.SetActive(true);
    }

    public override void OnGameReset()
    {
        if (gameObject.activeSelf)
            Desactivate();
    }
}
