/*
 * Turns a projectile's path into a hit zone that lasts lifeTime seconds. The path is split into
 * segments between TrailPoints, each with a pooled box collider, and the player goes to the
 * projectile's hit resolver whenever one of those colliders contains the player's position. While
 * the projectile flies, PropertyUpdate stretches the newest segment, opens a new one at sharp
 * turns, at maximum length or when the flat height is reached, and trims the tail. After the
 * projectile ends, a coroutine keeps trimming at end of frame until the trail is gone, and only
 * then lets deactivation finish.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TrailProjectileProperty : ProjectileProperty
{
    /// <summary>
    /// Starting capacity of points and colliders; Desactivate warns when either list has grown past
    /// it.
    /// </summary>
    private const int listCapacity = 64;
    /// <summary>
    /// Starting capacity of each TrailPoint's subPoints; the TrailPoint finalizer warns when that
    /// list has grown.
    /// </summary>
    private const int subPointsCapacity = 128;
    /// <summary>
    /// Longest flat length of a segment before a new one starts; NormalUpdate compares squared
    /// lengths, so 5 splits at 25.
    /// </summary>
    public static float trailMaxLength = 5f;

    /// <summary>
    /// Shared by every instance and loaded from Resources by the first Awake that finds it unset.
    /// </summary>
    public static TransformTrailCollider trailColliderPrefab;


    #region Fields

    public float lifeTime = 1f;
    public float width = 5f;
    public GameObject FXPrefab;

    [HideInInspector]
    public bool drawWithGizmos;

    /// <summary>
    /// Index of the newest point, kept at points.Count - 1 while the trail runs; the live segment
    /// goes from points[_lastPointIndex - 1] to it.
    /// </summary>
    private int _lastPointIndex;
    /// <summary>
    /// Index of the collider on the live segment; colliders[i] covers the segment from points[i] to
    /// points[i + 1], because points and colliders are added and removed in pairs.
    /// </summary>
    private int _lastColliderIndex;
    /// <summary>
    /// Projectile direction when the live segment began; turning away from it by more than
    /// projectileTrailMaxDiffDegree starts a new segment.
    /// </summary>
    private Vector3 _referenceDirection;
    private PlayerPawn _player;
    private HitResolver _projResolver;
    private ProjectileSettings _settings;
    private GameEventDelegateSubscriber _onRemoveProjectileTrails = new GameEventDelegateSubscriber();

    private VFXProjectileTrail _vfx;

    /// <summary>
    /// Set by OnFlatProjectileHeightReached and cleared by the next NormalUpdate, which starts a
    /// new segment because of it.
    /// </summary>
    private bool _flatProjectileHeightReached;
    /// <summary>
    /// True from the end of the projectile until the trail has fully faded; it stops NormalUpdate,
    /// keeps PostProjUpdate looping, makes Desactivate return early and keeps readyToUse false.
    /// </summary>
    private bool _waitUntilLastTrail;
    #endregion

    #region Properties

    public List<TrailPoint> points { get; private set; }

    public List<TransformTrailCollider> colliders { get; private set; }


    private Vector3 currentProjPosition
    {
        get { return projectileOwner.transform.position; }
    }
    private Vector3 currentProjDirection
    {
        get { return projectileOwner.transform.forward; }
    }
    #endregion



    #region Init/Destroy
    void Awake()
    {
        _onRemoveProjectileTrails.Callback = OnRemoveProjectileTrails;
        points = new List<TrailPoint>(listCapacity);
        colliders = new List<TransformTrailCollider>(listCapacity);
        _settings = Tweakables.instance.projectileSettings;

        if (trailColliderPrefab == null)
        {
            trailColliderPrefab = Resources.Load<TransformTrailCollider>("SPE/ProjectileTrailCollider");
        }
    }

    public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
    {
        base.Init(info, shootable, speType);

        var trailedInfo = info as TrailedPropertyInfo;
        lifeTime = trailedInfo.lifeTime;
        width = trailedInfo.width;
        FXPrefab = trailedInfo.FXPrefab;

        _player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
    }

    protected override void OnDestroy()
    {
        if (UnitySingleton<DelegateManager>.IsAvailable())
        {
            UnitySingleton<DelegateManager>.Instance.UnsubscribeOnRemoveProjectileTrails(_onRemoveProjectileTrails);
        }
        base.OnDestroy();
    }
    #endregion


    #region Events



    public override void OnProjectileTrigger()
    {
        base.OnProjectileTrigger();
        // Without an FX prefab the trail is shown only by drawing its colliders as gizmos.
        if (FXPrefab != null)
        {
            _vfx = UnitySingleton<PoolManager>.Instance.GetNewGameObject<VFXProjectileTrail>(FXPrefab);
            _vfx.Init(this);
            drawWithGizmos = false;
        }
        else
        {
            _vfx = null;
            drawWithGizmos = true;
        }
        _referenceDirection = currentProjDirection;
        _projResolver = projectileOwner.hitResolver;
        _waitUntilLastTrail = false;

        // Two points at the same spot make a zero-length first segment for NormalUpdate to
        // stretch; the update code indexes points[_lastPointIndex - 1] and points[1], so at least
        // two points must exist.
        points.Add(new TrailPoint(currentProjPosition));
        points.Add(new TrailPoint(currentProjPosition));
        _lastPointIndex = 1;

        var ttc = UnitySingleton<PoolManager>.Instance.GetNewGameObject<TransformTrailCollider>(trailColliderPrefab.gameObject);

        ttc.drawCollider = drawWithGizmos;

        colliders.Add(ttc);
        _lastColliderIndex = 0;
        // From here the trail reacts to the global remove-trails event; Desactivate and OnDestroy
        // unsubscribe it.
        UnitySingleton<DelegateManager>.Instance.SubscribeOnRemoveProjectileTrails(_onRemoveProjectileTrails);
    }

    public override void OnFlatProjectileHeightReached()
    {
        base.OnFlatProjectileHeightReached();
        _flatProjectileHeightReached = true;
    }

    public override void OnProjectileKilled()
    {
        // Every way the projectile can end hands the trail to the post-projectile fading before
        // the base handling runs; StartPostProjectileUpdate ignores calls after the first.
        StartPostProjectileUpdate();
        base.OnProjectileKilled();
    }

    public override void OnProjectileHit(GameObject other)
    {
        StartPostProjectileUpdate();
        base.OnProjectileHit(other);
    }
    public override void OnShootableEndOfLife()
    {
        StartPostProjectileUpdate();
        base.OnShootableEndOfLife();
    }
    public override void OnProjectileRepel()
    {
        StartPostProjectileUpdate();
        base.OnProjectileRepel();
    }
    public override void OnProjectecileNoLongerValid()
    {
        StartPostProjectileUpdate();
        base.OnProjectecileNoLongerValid();
    }

    private void OnRemoveProjectileTrails()
    {
        try
        {
            // Setting lifeTime to the age of the oldest sample puts the cutoff Time.time -
            // lifeTime exactly on that sample, so the trail fades from its current length.
            // Example: oldest sample at 10 s, now 12 s, lifeTime 2; at 13 s everything older than
            // 11 s is trimmed. If no sample exists yet the indexing throws and the catch
            // deactivates at once.
            lifeTime = Time.time - points[0].subPoints[0].time;
            StartPostProjectileUpdate();
        }
        catch
        {
            _waitUntilLastTrail = false;
            Desactivate();
        }
    }

    public override void OnGameReset()
    {
        _waitUntilLastTrail = false;
        base.OnGameReset();
    }

    private void StartPostProjectileUpdate()
    {
        // Prevents a second coroutine when several end events arrive.
        if (_waitUntilLastTrail)
        {
            return;
        }
        _waitUntilLastTrail = true;
        StartCoroutine(PostProjUpdate());
    }

    IEnumerator PostProjUpdate()
    {
        // Waits for end of frame before each step and ends once PostProjectileUpdate clears the
        // flag.
        while (_waitUntilLastTrail)
        {
            yield return Yielders.EndOfFrame;
            PostProjectileUpdate();
        }
    }
    #endregion

    #region Updates
    public override void PropertyUpdate()
    {
        base.PropertyUpdate();
        if (!_waitUntilLastTrail)
        {
            NormalUpdate();
        }
    }

    private void NormalUpdate()
    {
        // Flat squared length of the live segment as left by the last frame.
        var previousPointDistance = Helper.GetFlatVectorBetweenPoints(points[_lastPointIndex - 1].recordPosition.position, points[_lastPointIndex].recordPosition.position).sqrMagnitude;

        // histoire de spliter les triggers/Collider sur les cassures de trajectoire
        if (Vector3.Angle(_referenceDirection, currentProjDirection) > _settings.projectileTrailMaxDiffDegree
         || previousPointDistance >= trailMaxLength * trailMaxLength
         || _flatProjectileHeightReached)
        {
            // A split that comes with a turn gives the old collider a triangle filling the wedge
            // outside the bend; a split for length or height alone adds none.
            if (_referenceDirection != currentProjDirection)
            { //protection si on utilise ceci dans la mise à jour de la direction

                // A negative dot means the new direction leans to the old collider's left, so the
                // open wedge is on its right. The triangle runs from the bend point A to the old
                // collider's edge B, halfSize.x out, and to the new path's edge C, half the width
                // out.
                var onRight = Vector3.Dot(colliders[_lastColliderIndex].transform.right, currentProjDirection) < 0;

                var pointA = points[_lastPointIndex].recordPosition.position;

                var pointB = pointA +
                    (onRight ? colliders[_lastColliderIndex].transform.right : -colliders[_lastColliderIndex].transform.right) * colliders[_lastColliderIndex].halfSize.x;

                var pointC = pointA +
                    (onRight ? projectileOwner.transform.right : -projectileOwner.transform.right) * width * 0.5f;

                colliders[_lastColliderIndex].SetTriangleCollider(pointA, pointB, pointC, onRight);
            }
            _referenceDirection = currentProjDirection;
            // The new point starts at the projectile, and its collider has zero length until
            // UpdateCollider stretches it as the point moves.
            points.Add(new TrailPoint(currentProjPosition));
            _lastPointIndex++;

            var ttc = UnitySingleton<PoolManager>.Instance.GetNewGameObject<TransformTrailCollider>(trailColliderPrefab.gameObject);
            ttc.drawCollider = drawWithGizmos;
            colliders.Add(ttc);
            _lastColliderIndex++;
            ttc.transform.position = points[_lastPointIndex].recordPosition.position;
            ttc.transform.forward = projectileOwner.transform.forward;
            ttc.size = new Vector3(width, 0, 0f);

            _flatProjectileHeightReached = false;
        }

        // The newest point follows the projectile, and each position is also recorded with its
        // time on the segment's start point, so the tail is later trimmed along the exact path
        // taken.
        points[_lastPointIndex].recordPosition.position = currentProjPosition;
        points[_lastPointIndex - 1].subPoints.Add(new RecordedPosition(currentProjPosition, Time.time));

        // Moves the tail along the first point's samples to the oldest one still within lifeTime;
        // when all of them are older, the first point and its collider are dropped. Two points and
        // one collider are always kept, so the live segment survives.
        while (points[0].MoveToNearestPoint(Time.time - lifeTime) && points.Count > 2)
        {
            if (colliders.Count > 1)
            {
                colliders[0].Desactivate();
                colliders.RemoveAt(0);
                _lastColliderIndex--;
            }
            points.RemoveAt(0);
            _lastPointIndex--;
        }

        // The first collider follows the trimmed tail and the last one the head; colliders in
        // between keep their shape.
        UpdateFirstCollider();
        UpdateCollider(colliders[_lastColliderIndex]);

        // Keeps the bend triangle between the last two colliders up to date: an existing triangle
        // has its C corner turned with the live collider, and otherwise a triangle is built once
        // the two colliders face different ways.
        if (colliders.Count > 1)
        {
            if (colliders[_lastColliderIndex - 1].triangleColliderActive)
            {
                var pointC = colliders[_lastColliderIndex - 1].a +
                                      (colliders[_lastColliderIndex - 1].gapOnRight ? colliders[_lastColliderIndex].transform.right : -colliders[_lastColliderIndex].transform.right) * width * 0.5f;
                colliders[_lastColliderIndex - 1].UpdatePointC(pointC);
            }
            else if (colliders[_lastColliderIndex - 1].transform.forward != colliders[_lastColliderIndex].transform.forward)
            {
                var onRight = Vector3.Dot(colliders[_lastColliderIndex - 1].transform.right, colliders[_lastColliderIndex].transform.forward) < 0;

                var pointA = colliders[_lastColliderIndex].transform.position;

                var pointB = pointA +
                    (onRight ? colliders[_lastColliderIndex - 1].transform.right : -colliders[_lastColliderIndex - 1].transform.right) * colliders[_lastColliderIndex - 1].halfSize.x;

                var pointC = pointA +
                                      (onRight ? colliders[_lastColliderIndex].transform.right : -colliders[_lastColliderIndex].transform.right) * width * 0.5f;

                colliders[_lastColliderIndex - 1].SetTriangleCollider(pointA, pointB, pointC, onRight);
            }
        }
        CheckForPlayerHit();
        if (_vfx != null)
        {
            _vfx.ManualUpdate();
        }
    }

    /// <summary>
    /// Trims the tail as NormalUpdate does but never grows the head; once the first segment has
    /// fully expired with only two points left, the flag is cleared and Desactivate runs to the
    /// end.
    /// </summary>
    private void PostProjectileUpdate()
    {
        if (!_waitUntilLastTrail)
        {
            return;
        }

        while (points[0].MoveToNearestPoint(Time.time - lifeTime))
        {
            if (points.Count > 2)
            {
                if (colliders.Count > 1)
                {
                    colliders[0].Desactivate();
                    colliders.RemoveAt(0);
                    _lastColliderIndex--;
                }
                points.RemoveAt(0);
                _lastPointIndex--;
            }
            else
            {
                _waitUntilLastTrail = false;
                Desactivate();
                return;
            }
        }
        UpdateFirstCollider();

        CheckForPlayerHit();
        if (_vfx != null)
        {
            _vfx.ManualUpdate();
        }
    }

    /// <summary>
    /// Fits the box to the live segment, centred on its midpoint, facing along its flat vector and
    /// as long as it. Example: ends (0,0,0) and (0,0,4) give centre (0,0,2) and size (width, 0, 4);
    /// a zero vector falls back to the projectile's forward.
    /// </summary>
    private void UpdateCollider(TransformTrailCollider ttc)
    {
        var flatVector = Helper.GetFlatVectorBetweenPoints(points[_lastPointIndex - 1].recordPosition.position, points[_lastPointIndex].recordPosition.position);

        ttc.transform.position = (points[_lastPointIndex - 1].recordPosition.position + points[_lastPointIndex].recordPosition.position) * 0.5f;
        ttc.transform.forward = flatVector != Vector3.zero ? flatVector.normalized : projectileOwner.transform.forward;
        ttc.size = new Vector3(width, 0f, flatVector.magnitude);
    }

    /// <summary>
    /// Same fit for the first segment, whose start moves as the tail is trimmed.
    /// </summary>
    private void UpdateFirstCollider()
    {
        var flatVector = Helper.GetFlatVectorBetweenPoints(points[0].recordPosition.position, points[1].recordPosition.position);

        colliders[0].transform.position = (points[0].recordPosition.position + points[1].recordPosition.position) * 0.5f;
        colliders[0].transform.forward = flatVector != Vector3.zero ? flatVector.normalized : projectileOwner.transform.forward;
        colliders[0].size = new Vector3(width, 0f, flatVector.magnitude);
    }

    /// <summary>
    /// Every collider that contains the player's position marks the projectile to cancel
    /// destruction on that hit and passes the player to the hit resolver, so overlapping colliders
    /// each process the player once.
    /// </summary>
    private void CheckForPlayerHit()
    {
        for (int i = 0; i < colliders.Count; i++)
        {
            if (colliders[i].Contains(_player.transform.position))
            {
                projectileOwner.cancelDestructionOnNextPlayerHit = true;
                _projResolver.ProcessGameObject(_player.gameObject);
            }
        }
    }
    #endregion

    /// <summary>
    /// A trail vertex: recordPosition is where it is now, and subPoints are the projectile
    /// positions sampled in time order while this point started the live segment.
    /// </summary>
    public class TrailPoint
    {
        public RecordedPosition recordPosition;

        public List<RecordedPosition> subPoints;
        int _subPointsIndex;

        public TrailPoint(Vector3 position)
        {
            _subPointsIndex = 0;
            subPoints = new List<RecordedPosition>(subPointsCapacity);
            recordPosition = new RecordedPosition(position, Time.time);
        }

        ~TrailPoint()
        {
            if (subPoints.Capacity != subPointsCapacity)
            {
                Debug.LogWarning("TrailProjectileProperty.TrailPoint.subPoints.Capacity is not what it is intended to be: " + subPoints.Capacity + " != " + subPointsCapacity);
            }
        }

        /// <summary>
        /// Resumes from where the last call stopped, because samples only grow older. It moves the
        /// point onto the first sample at or after time and returns false, or returns true when no
        /// sample is that recent, which means the whole segment has expired. Example: samples 1.0,
        /// 1.1, 1.2 with time 1.15 put the point on the 1.2 sample.
        /// </summary>
        public bool MoveToNearestPoint(float time)
        {
            while (_subPointsIndex < subPoints.Count)
            {
                if (subPoints[_subPointsIndex].time >= time)
                {
                    recordPosition.position = subPoints[_subPointsIndex].position;
                    return false;
                }
                _subPointsIndex++;
            }
            return true;
        }
    }
    public class RecordedPosition
    {
        public Vector3 position;
        public float time;

        public RecordedPosition(Vector3 position, float time)
        {
            this.position = position;
            this.time = time;
        }
    }

    public override void Desactivate()
    {
        if (points.Capacity != listCapacity)
        {
            Debug.LogWarning("TrailProjectileProperty.points.Capacity is not what it is intended to be: " + points.Capacity + " != " + listCapacity);
        }
        if (colliders.Capacity != listCapacity)
        {
            Debug.LogWarning("TrailProjectileProperty.colliders.Capacity is not what it is intended to be: " + colliders.Capacity + " != " + listCapacity);
        }

        // While the trail is still fading, only the capacity checks run; PostProjectileUpdate
        // calls this again after clearing the flag, and only then are the pooled colliders and VFX
        // released and the lists emptied.
        if (_waitUntilLastTrail)
        {
            return;
        }

        if (UnitySingleton<DelegateManager>.IsAvailable())
        {
            UnitySingleton<DelegateManager>.Instance.UnsubscribeOnRemoveProjectileTrails(_onRemoveProjectileTrails);
        }

        if (_vfx != null)
        {
            _vfx.Desactivate();
        }

        if (colliders != null)
        {
            for (int i = 0; i < colliders.Count; i++)
            {
                colliders[i].Desactivate();
            }
        }
        points.Clear();
        colliders.Clear();
        base.Desactivate();
    }

    public override bool readyToUse
    {
        get
        {
            // The pool can't reuse this property until its trail has finished fading.
            return !_waitUntilLastTrail && base.readyToUse;
        }
    }
}
