/*
 * Drives a pooled, rigidbody-based projectile through one shot. Awake caches components and
 * settings once. An Init overload then places and configures the projectile, and Trigger starts
 * its motion, sound, particles and property callbacks. ShootableUpdate runs each frame to handle
 * overlap suppression, height correction, collision timers, heal-pickup homing, lifetime expiry
 * and property updates. Hits, health loss, off-arena checks, Repel and Freeze lead to EndOfLife or
 * SelfDestroy, which play a VFX state and then call Desactivate. Desactivate clears properties,
 * resets flags and puts the object to sleep until PoolableReset wakes it for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Projectile : Shootable, IPoolable
{
    public bool canBeParried = true;

    /// <summary>
    /// Graphic's radius in meters
    /// </summary>
    [Tooltip("Graphic's radius in meters")]
    public float radiusSize = 0.25f;

    /// <summary>
    /// Cleared together with collideWithEnvironment by DisableProjectileCollision for a timed
    /// window, then restored from the saved copies when that timer runs out.
    /// </summary>
    public bool collideWithProjectiles = true;

    /// <summary>
    /// Combined with the pawn timer in ShouldColliderWithPawn; nothing in this class changes the
    /// flag itself.
    /// </summary>
    public bool collideWithPawns = true;

    public bool collideWithEnvironment = true;


    /// <summary>
    /// When false, or when there is no VFXProjectile, EndOfLife skips the fade or impact effect and
    /// deactivates at once. ResetFlags sets these hidden per-shot flags back to their defaults
    /// during Desactivate.
    /// </summary>
    [HideInInspector]
    public bool playEOLFX = true;
    /// <summary>
    /// Chooses the Fade state over Impact in EndOfLife. OnProjectileDestroy clears it, so
    /// hit-driven endings stop the projectile and play Impact.
    /// </summary>
    [HideInInspector]
    public bool PlayfadeAtEOL = true;

    /// <summary>
    /// Gates the SimpleShot event that Trigger starts and Desactivate stops.
    /// </summary>
    [HideInInspector]
    public bool triggerProjectileShootEvent = true;
    /// <summary>
    /// Enables the random lifetime jitter in Trigger and SetNewLifeTime. Heal pickups turn it off
    /// to get a fixed lifetime.
    /// </summary>
    [HideInInspector]
    public bool applyLifeTimeRules = true;
    /// <summary>
    /// Lets the next non-parried hit on the player pawn pass without destroying the projectile.
    /// OnHitAsInstigator consumes it on that hit, and Trigger clears it.
    /// </summary>
    [HideInInspector]
    public bool cancelDestructionOnNextPlayerHit = false;
    /// <summary>
    /// Init overwrites this with whether a ProjectileArenaCenter is available, so any value set
    /// before Init does not survive.
    /// </summary>
    [HideInInspector]
    public bool enableValidityCheck = true;

    /// <summary>
    /// A value of -1 means inactive. The projectile timer counts down in ShootableUpdate and
    /// restores the collision flags once it drops below zero. The pawn timer blocks pawn collisions
    /// while it is zero or above.
    /// </summary>
    private float _dontCollideWithProjectileTimer = -1;
    private float _dontCollideWithPawnTimer = -1;

    /// <summary>
    /// Set in Awake when a ProjectileDamageable is present. A destructible projectile ends on any
    /// hit that reaches the destroy branch, including hits on pawns.
    /// </summary>
    public bool isDestructible { get; private set; }

    /// <summary>
    /// True when the owner is the arena player pawn cached in Awake. SetOwner reports changes to
    /// ActiveProjectilesManager, except during Init.
    /// </summary>
    public bool ownedByMC { get; private set; }
    /// <summary>
    /// Divisor for both _yDelta and _overlapTime in Init, so it has to be set before Init runs; the
    /// six-argument overload assigns it first.
    /// </summary>
    public float initialSpeed;

    /// <summary>
    /// Init hands out group indices 0 to 9 in turn. CheckValidity proceeds only for projectiles
    /// whose index equals validityCheckCurrentFrame.
    /// </summary>
    public const int validityCheckFrameCount = 10;

    /// <summary>
    /// NOTE: not working when projectiles are POSITIVE Z oriented.
    /// </summary>
    public bool flattened;

    public bool emitterFaceMCAtStart;

    /// <summary>
    /// Trigger sets this equal to flattened. UpdateHeight clears it once the projectile is within
    /// heightDiffMargin of the owner's height plus projectileHeight.
    /// </summary>
    public bool updatingHeight { get; private set; }
    public bool hasAlreadyBounce = false;
    /// <summary>
    /// Found in Awake through a HealProjectileHitResolver. When killed, such projectiles become
    /// heal pickups instead of being destroyed.
    /// </summary>
    public bool isHealProjectileType { get; private set; }

    /// <summary>
    /// Decided by the bouncing tag. It changes which hit targets end the projectile in
    /// OnHitAsInstigator.
    /// </summary>
    public bool canBounce { get; private set; }

    /// <summary>
    /// Name of the child transform looked up in Awake to find the model and its renderer.
    /// </summary>
    public static readonly string modelPath = "Model";
    /// <summary>
    /// Lower bound on _yDelta, the vertical speed in units per second that UpdateHeight feeds to
    /// MoveTowards.
    /// </summary>
    public static readonly float minYDeltaUpdateHeight = 1.0f;
    /// <summary>
    /// Tolerance on the height gap below which UpdateHeight stops correcting.
    /// </summary>
    public static readonly float heightDiffMargin = 0.05f;

    /// <summary>
    /// Set by ChangeToHealPickUp. It enables homing toward the player and tells Desactivate to
    /// restore the hit collider radius.
    /// </summary>
    public bool isCurrentlyHealPickup { get; private set; }

    /// <summary>
    /// Once true, homing continues whatever the distance, so a pickup that started homing keeps
    /// chasing the player.
    /// </summary>
    public bool trackingPlayerAsHealPickup { get; private set; }

    /// <summary>
    /// Set by Freeze. It stops heal homing and property updates in ShootableUpdate.
    /// </summary>
    public bool isFrozen { get; private set; }

    /// <summary>
    /// Recomputed in Trigger from the properties. Off-arena projectiles with this flag get a grace
    /// period before they are invalidated.
    /// </summary>
    public bool hasAimOption { get; private set; }

    public bool replacedByHealOption;

    /// <summary>
    /// Set by Repel. A parried heal projectile turns back at heal pickup speed when it hits,
    /// instead of being destroyed.
    /// </summary>
    public bool hasBeenParried { get; private set; }

    /// <summary>
    /// Radius of the SphereCollider on the HitResolver's object, or 0 when there is none.
    /// </summary>
    public float sphereColliderRadius { get; set; }

    /// <summary>
    /// Holds the speed last given to SetVelocity or UpdateSpeed. UpdateSpeed changes only this
    /// value, not the rigidbody velocity.
    /// </summary>
    public float currentSpeed { get; private set; }
    public float elapsedTime { get; private set; }
    public Vector3 originalForward { get; private set; }
    public Vector3 originalPosition { get; private set; }

    /// <summary>
    /// Captured by EndOfLife so that GetLastVelocity can report motion after the rigidbody is
    /// stopped.
    /// </summary>
    public Vector3 velocityAtEndOfLife { get; private set; }

    public Rigidbody mRigidbody { get; private set; }

    public VFXProjectile vfxProjectile { get; private set; }
    /// <summary>
    /// Child named by modelPath, or null when there is no such child.
    /// </summary>
    public Transform model { get; private set; }
    public Renderer modelRenderer { get; private set; }
    /// <summary>
    /// Child named "PHYSIC", or null when there is none.
    /// </summary>
    public Transform physic { get; private set; }
    public ExternalProjectileModel externalProjectileModel { get; set; }

    /// <summary>
    /// Projectiles with a parent skip validity checks. Desactivate clears the link.
    /// </summary>
    public Projectile projectileParent = null;


    protected ParticleSystem[] _particleSystems;

    private SpriteRenderer _spriteRenderer;
    private AkGameObj _akGameObj;
    private Animator _animator;
    private VFXProjectileSprite _vfxProjSprite;
    private ProjectileCollisionsHandler _pch;
    private VFXProjectileSpriteScaler _vfxProjSpriteScale;
    private VFXProjectileSpriteMPB _vfxProjSpriteMPB;

    /// <summary>
    /// Includes inactive children. Sleep and EnableProjectileCollisions toggle all of them.
    /// </summary>
    private Collider[] _colliders;

    /// <summary>
    /// Snapshot taken by DisableProjectileCollision and restored by
    /// ResetDontCollideWithProjectileTimer.
    /// </summary>
    private bool _oldCollideWithProjectiles;
    private bool _oldCollideWithEnvironment;

    /// <summary>
    /// Guards against running the ending twice. It also makes CheckValidity and OnProjectileDestroy
    /// no-ops once an ending has started. ResetFlags clears it.
    /// </summary>
    private bool _endOfLifeInit = false;
    private ProjectileSettings _settings;
    /// <summary>
    /// Records that SimpleShot was started, so that Desactivate stops it only once.
    /// </summary>
    private bool _triggerEventNeedStop = false;

    /// <summary>
    /// A pooled projectile leaves Sleep with its colliders and detectCollisions off, and WakeUp
    /// does not turn them back on. While this is true the projectile therefore stays non-colliding
    /// until EnableProjectileCollisions runs.
    /// </summary>
    public bool overlappingProjectile { get; private set; }


    /// <summary>
    /// Stored squared so it can be compared with sqrMagnitude without a square root.
    /// </summary>
    private float _healPickupMagnestimStartSqrDistance;

    private float _overlapCheckTimer;

    /// <summary>
    /// When set, collisions stay off for a computed _overlapTime instead of being checked by
    /// distance polling. Init falls back to polling when overlapTimeAngle is not positive.
    /// </summary>
    public bool useOverlapTimeMethod;
    public bool overlapTimeFirstBatch;
    /// <summary>
    /// Passed to Mathf.Sin, so it is in radians. Init halves it in place when overlapTimeFirstBatch
    /// is false.
    /// </summary>
    public float overlapTimeAngle;
    private float _overlapTime;

    /// <summary>
    /// Shared list of sibling projectiles given to the eight-argument Init. Desactivate removes
    /// this projectile from it and drops the reference.
    /// </summary>
    private List<Projectile> _overlappingProjs;

    public bool readyToUse { get { return isSleeping; } }
    /// <summary>
    /// Fetched without inactive children, unlike _colliders. CheckValidity uses it to see whether
    /// any part is still on screen.
    /// </summary>
    private Renderer[] _renderers;

    public int validityCheckFrameIndex { get; set; }
    public static int validityCheckCurrentFrame = 0;
    public static int validityCheckCurrentGroupIndex = 0;
    private float _validityTimer;

    public bool isSleeping { get; private set; }

    /// <summary>
    /// Looked up once in Awake and used for ownership, homing and height decisions.
    /// </summary>
    protected PlayerPawn playerPawn;

    public override void Awake()
    {
        base.Awake();

        // The settings object is read on every use, so tweak changes made at run time take effect.
        _settings = Tweakables.instance.projectileSettings;

        _projectileDamageable = GetComponent<ProjectileDamageable>();
        // Only destructible projectiles listen for health changes; OnDestroy removes the handler.
        if (_projectileDamageable != null)
        {
            isDestructible = true;
            _projectileDamageable.OnHealthChanged += OnHealthChanged;
        }
        _transform = transform;

        vfxProjectile = GetComponent<VFXProjectile>();

        mRigidbody = GetComponent<Rigidbody>();

        if (mRigidbody)
        {
            // Continuous dynamic detection helps fast projectiles avoid passing through colliders,
            // at a higher physics cost.
            mRigidbody.collisionDetectionMode = 
                (_settings.useContinousDynamicRigidbodyCollisionDetectionMode) ? 
                CollisionDetectionMode.ContinuousDynamic : 
                CollisionDetectionMode.Discrete;
        }

        isHealProjectileType = Helper.FindComponent(this, typeof(HealProjectileHitResolver), false) != null;

        canBounce = CompareTag(NORRELIAStrings.tagBouncing);

        // Transform.Find returns null when there is no such child, so model and physic can be
        // null.
        model = _transform.Find(modelPath);
        physic = _transform.Find("PHYSIC");

        if (model != null)
        {
            modelRenderer = model.GetComponent<Renderer>();
        }
        sphereColliderRadius = 0;
        HitResolver hitResolver = GetComponentInChildren<HitResolver>();
        if (hitResolver)
        {
            SphereCollider sphereCollider = hitResolver.gameObject.GetComponent<SphereCollider>();
            if (sphereCollider)
            {
                sphereColliderRadius = sphereCollider.radius;
            }            
        }

        _spriteRenderer = Helper.FindComponent(this, typeof(SpriteRenderer), true) as SpriteRenderer;
        _akGameObj = Helper.FindComponent(this, typeof(AkGameObj), true) as AkGameObj;
        _animator = Helper.FindComponent(this, typeof(Animator), true) as Animator;
        _vfxProjSprite = Helper.FindComponent(this, typeof(VFXProjectileSprite), true) as VFXProjectileSprite;
        _pch = Helper.FindComponent(this, typeof(ProjectileCollisionsHandler), true) as ProjectileCollisionsHandler;
        _vfxProjSpriteScale = Helper.FindComponent(this, typeof(VFXProjectileSpriteScaler), true) as VFXProjectileSpriteScaler;
        _vfxProjSpriteMPB = Helper.FindComponent(this, typeof(VFXProjectileSpriteMPB), true) as VFXProjectileSpriteMPB;
        // Cached with inactive children so that Sleep and EnableProjectileCollisions reach every
        // collider.
        _colliders = GetComponentsInChildren<Collider>(true);
        _particleSystems = GetComponentsInChildren<ParticleSystem>(true);
        _renderers = GetComponentsInChildren<Renderer>();
        playerPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
    }
    private ProjectileDamageable _projectileDamageable;


    private Transform _transform;

    /// <summary>
    /// Shared by all overloads: it places the projectile, sets its owner without notification,
    /// precomputes the height speed and overlap time, and assigns a validity group.
    /// </summary>
    public void Init(GameplayObjectOwner owner_, Vector3 initialPosition)
    {
        _transform.position = initialPosition;

        SetOwner(owner_, true);

        if (owner != null)
        {
            // Vertical speed needed to reach the owner's height by the time the projectile has
            // covered projectileHeightReachDistance. Example: gap 2, reach 10, speed 5 gives a
            // time of 2 s and a speed of 1; a gap of 1 gives 0.5, which is raised to the minimum
            // of 1.
            _yDelta = Mathf.Abs(_transform.position.y - (owner.transform.position.y + _settings.projectileHeight))
                / (_settings.projectileHeightReachDistance / initialSpeed);

            if (_yDelta < minYDeltaUpdateHeight)
            {
                _yDelta = minYDeltaUpdateHeight;
            }
        }
       // Captured after any facing set by the calling overload, but before Trigger applies
       // velocity.
       originalForward = _transform.forward;
       originalPosition = _transform.position;

        // Cleared so that a reused projectile does not test against a list from an earlier shot;
        // the eight-argument overload sets it afterwards.
        _overlappingProjs = null;

        enableValidityCheck = UnitySingleton<ProjectileArenaCenter>.IsAvailable();

        // Round-robin grouping: successive projectiles get 0, 1, …, 9, then 0 again.
        validityCheckFrameIndex = validityCheckCurrentGroupIndex;

        validityCheckCurrentGroupIndex++;
        validityCheckCurrentGroupIndex %= validityCheckFrameCount;

        if (useOverlapTimeMethod)
        {
            if (overlapTimeAngle > 0)
            {
                float radius = radiusSize * 0.6f;

                if (!overlapTimeFirstBatch)
                {
                    overlapTimeAngle /= 2;
                }

                // Time for the projectile to move clear of its neighbours fanned out at this
                // angle. Example: radiusSize 0.25 gives 0.15; an angle of 0.2 has a sine of about
                // 0.199, giving 0.755; at speed 10 this is about 0.075 s. Halving the angle to 0.1
                // roughly doubles it to 0.15 s.
                _overlapTime = (radius / Mathf.Sin(overlapTimeAngle)) / (initialSpeed);
            }
            else
            {
                useOverlapTimeMethod = false;
            }
        }

    }

    /// <summary>
    /// Sets the facing before the shared Init so that originalForward records it.
    /// </summary>
    public void Init(GameplayObjectOwner owner_, Vector3 initialPosition, Vector3 initialDirection)
    {
        _transform.forward = initialDirection;
        Init(owner_, initialPosition);      
    }

    /// <summary>
    /// Assigns speed, lifetime and flattening before the shared Init because Init divides by
    /// initialSpeed.
    /// </summary>
    public void Init(
        GameplayObjectOwner owner_, 
        Vector3 initialPosition, 
        Vector3 eulerAngles, 
        float initialSpeed_, 
        float maxLifeTime_, 
        bool flattened_)
    {
        _transform.eulerAngles = eulerAngles;
        initialSpeed = initialSpeed_;
        maxLifeTime = maxLifeTime_;
        flattened = flattened_;
        Init(owner_, initialPosition);     
    }

    /// <summary>
    /// Same as the six-argument overload, but also attaches the sibling list used for overlap
    /// tests. It is assigned after Init because Init resets it to null.
    /// </summary>
    public void Init(
        GameplayObjectOwner owner_, 
        Vector3 initialPosition, 
        Vector3 eulerAngles, 
        float initialSpeed_, 
        float maxLifeTime_, 
        bool flattened_,
        List<Projectile> overlappingToTest,
        Color groupColor)
    {

        Init(owner_, initialPosition,eulerAngles, initialSpeed_, maxLifeTime_, flattened_);

        _overlappingProjs = overlappingToTest;
    }

    /// <summary>
    /// Removes the health handler so that a destroyed object is not called back.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        if (_projectileDamageable != null)
        {
            _projectileDamageable.OnHealthChanged -= OnHealthChanged;
        }
    }

    /// <summary>
    /// Starts the shot: lifetime jitter, velocity along the current forward, events, height mode,
    /// collision enabling, particles and property triggers.
    /// </summary>
    public override void Trigger()
    {
        base.Trigger();

        if (applyLifeTimeRules)
        {
            // Only long-lived shots are jittered. Example: a threshold of 3 and a gap of 0.5 shift
            // a 4 s life to between 3.5 and 4.5 s.
            if (maxLifeTime >= _settings.projectileLifeTimeForRandomization)
            {
                remainingLifeTime += UnityEngine.Random.Range(-_settings.projectileLifeTimeRandomGapValue, _settings.projectileLifeTimeRandomGapValue);
            }
        }

        SetVelocity(_transform.forward, initialSpeed);

        elapsedTime = 0f;

        _overlapCheckTimer = 0;
        _validityTimer = 0;

        cancelDestructionOnNextPlayerHit = false;

        GameEventManager.ProjectileActivated(this, true);

        PlaySound(SoundEvent.ProjectileShoot);
    
        // Only flattened projectiles adjust height over time.
        updatingHeight = flattened;

        // testing fury
        if (updatingHeight)
        {
            // During a boss fury pattern, flattened projectiles snap straight to their target
            // height instead of easing toward it.
            Pawn bp = UnitySingleton<PawnManager>.Instance.GetActiveBossPawn();
            if (bp != null && bp.aiPawn != null && bp.aiPawn.aiPawnController != null && bp.aiPawn.aiPawnController.currentPlayedPattern != null && bp.aiPawn.aiPawnController.currentPlayedPattern.isFury)
            {
                Vector3 newPos = _transform.position;
                newPos.y = owner.transform.position.y + _settings.projectileHeight;
                _transform.position = newPos;
                updatingHeight = false;
            }
        }

        if(triggerProjectileShootEvent)
        {
            PlayEvent(EventHash.Projectile.SimpleShot);
            _triggerEventNeedStop = true;
        }

        // With the timed method, collisions stay off until ShootableUpdate counts _overlapTime
        // down. Otherwise they are enabled at once unless this projectile starts out overlapping a
        // sibling.
        if(!useOverlapTimeMethod)
        {
            if (currentSpeed == 0 || _overlappingProjs == null || _overlappingProjs.Count <= 0 ||
            (_overlappingProjs.Count == 1 && _overlappingProjs[0] == this))
            {
                // ce projectile ne doit pas etre overlap
                overlappingProjectile = false;
                EnableProjectileCollisions();
            }
            else
            {
                // overlappingProjs peut etre null
                // on en veut tous nos projectiles pour cela dans notre liste
                overlappingProjectile = _overlappingProjs != null && IsOverlappingProjectile();
                if (!overlappingProjectile)
                {
                    EnableProjectileCollisions();
                }
            }
        }

        // Restarts emission that Sleep disabled and cleared.
        if(_particleSystems != null)
        {
            for (int i = 0; i < _particleSystems.Length; i++)
            {
                ParticleSystem particleSystem = _particleSystems[i];
                ParticleSystem.EmissionModule emissionModule = particleSystem.emission;
                emissionModule.enabled = true;
                particleSystem.Play();
            }
        }

        hasAimOption = false;
        // Every property is cast to ProjectileProperty, so only that kind is expected in the list
        // here.
        for (int i = 0; i < properties.Count; i++)
        {
            ProjectileProperty p = properties[i] as ProjectileProperty;
            if (p.speType == SPEType.AimProjectileProperty)
            {
                hasAimOption = true;
            }
            p.OnProjectileTrigger();
        }
        _healPickupMagnestimStartSqrDistance = _settings.healPickMagnetismStartDistance * _settings.healPickMagnetismStartDistance;
    }


    /// <summary>
    /// THIS FUNCTION CAN BE CALLED PRIOR TO SHOOTABLE TRIGGER
    /// </summary>
    public virtual void Repel(Pawn newOwner, Vector3 direction, float speed, float newLifeTime, bool goThroughCloseIncomingProjectiles = false, float ownerRepelRadius = 0.5f)
    {
        // Passing false keeps maxLifeTime, so only the remaining time changes.
        SetNewLifeTime(newLifeTime, false);

        SetVelocity(direction, speed);

        SetOwner(newOwner, false);
        // Example: owner at the origin, direction (2,0,0), radius 0.5 moves the projectile to
        // (0.5, current y, 0), just outside the new owner at the same height.
        Vector3 p = newOwner.transform.position + direction.normalized * ownerRepelRadius;
        p.y = _transform.position.y;
        _transform.position = p;

        // A pending no-collide window is cut short when the repel does not ask to pass through.
        if (goThroughCloseIncomingProjectiles)
        {
            DisableProjectileCollision(0.3f);
        }
        else if (_dontCollideWithProjectileTimer >= 0)
        {
            ResetDontCollideWithProjectileTimer();
        }

        // The old properties are notified and turned off, then replaced by a single pooled
        // HighVelocityProjectileProperty.
        for (int i = 0; i < properties.Count; i++)
        {
            ProjectileProperty p_ = (properties[i] as ProjectileProperty);
            p_.OnProjectileRepel();
            p_.Desactivate();
        }

        HighVelocityProjectileProperty highVeocity = UnitySingleton<PoolManager>.Instance.GetNewBehaviour<HighVelocityProjectileProperty>();

        highVeocity.Init(this);
        properties.Clear();
        properties.Add(highVeocity);
        hasBeenParried = true;

        GameEventManager.ProjectileRepelled(this);
    }

    /// <summary>
    /// Undoes both halves of Sleep's collision shutdown: each collider and the rigidbody's
    /// detectCollisions.
    /// </summary>
    public void EnableProjectileCollisions()
    {

        for (int i = 0; i < _colliders.Length; i++)
        {
            _colliders[i].enabled = true;
        }
        mRigidbody.detectCollisions = true;

    }
    /// <summary>
    /// Only clears the two flags for a time; the colliders stay enabled. A call while the timer is
    /// running extends it instead. Example: 0.1 s left plus 0.3 gives 0.4 s.
    /// </summary>
    public void DisableProjectileCollision(float duration = 0.3f)
    {
        if (_dontCollideWithProjectileTimer > 0)
        {
            // projectile proche 
            _dontCollideWithProjectileTimer += duration;
            return;
        }

        // Saving now would store false as the value to restore, so the call returns when both
        // flags are already off.
        if (!collideWithEnvironment && !collideWithProjectiles)
        {
            // fait suite a la phrase precedente
            // projectile proche on a desactiver les collision
            // mais on a ete aussi hit(car destructible) et la c sense de ne rien désactivé
            return; 
        }

        _oldCollideWithProjectiles = collideWithProjectiles;
        _oldCollideWithEnvironment = collideWithEnvironment;

        collideWithProjectiles = false;
        collideWithEnvironment = false;

        _dontCollideWithProjectileTimer = duration;
    }

    private void ResetDontCollideWithProjectileTimer()
    {
        _dontCollideWithProjectileTimer = -1;
        collideWithProjectiles = _oldCollideWithProjectiles;
        collideWithEnvironment = _oldCollideWithEnvironment;
    }

    /// <summary>
    /// Replaces any running pawn timer rather than extending it.
    /// </summary>
    public void DisablePawnCollision(float duration = 0.2f)
    {
        _dontCollideWithPawnTimer = duration;
    }

    public bool ShouldColliderWithPawn()
    {
        return collideWithPawns && _dontCollideWithPawnTimer < 0;
    }

    /// <summary>
    /// Example: with a threshold of 3 and a gap of 0.5, a new lifetime of 4 becomes 3.5 to 4.5.
    /// Infinity and short lives are used as given.
    /// </summary>
    public void SetNewLifeTime(float newLifeTime, bool setMaxLifeTime = true)
    {
        if (applyLifeTimeRules && newLifeTime != float.PositiveInfinity && newLifeTime >= _settings.projectileLifeTimeForRandomization)
        {
            remainingLifeTime = newLifeTime + UnityEngine.Random.Range(-_settings.projectileLifeTimeRandomGapValue, _settings.projectileLifeTimeRandomGapValue);
        }
        else
        {
            remainingLifeTime = newLifeTime;
        }

        if (setMaxLifeTime)
        {
            maxLifeTime = newLifeTime;
        }
    }

    /// <summary>
    /// For flattened projectiles the vertical part is removed and the rest renormalised. Example:
    /// (1,1,0) becomes (1,0,0). A zero direction leaves the facing unchanged but stops the
    /// rigidbody.
    /// </summary>
    public void SetVelocity(Vector3 direction, float speed)
    {
        if (flattened && direction.y != 0)
        {
            direction.y = 0f;
            direction = direction.normalized;
        }

        if (direction != Vector3.zero)
        {
            _transform.forward = direction;
        }
        mRigidbody.velocity = direction * speed;
        currentSpeed = speed;
    }

    public void UpdateSpeed(float newSpeed)
    {
        currentSpeed = newSpeed;
    }

    /// <summary>
    /// Returns the live velocity while moving. After EndOfLife stops the body, it returns the
    /// velocity captured at that moment. Once ResetFlags clears _endOfLifeInit it returns zero.
    /// </summary>
    public Vector3 GetLastVelocity()
    {
        if (mRigidbody)
        {
            if (mRigidbody.velocity != Vector3.zero)
            {
                return mRigidbody.velocity;
            }
            else if (_endOfLifeInit)
            {
                return velocityAtEndOfLife;
            }
        }
        return Vector3.zero;
    }

    /// <summary>
    /// The base class always receives false; the init argument here only suppresses the
    /// owner-change notification.
    /// </summary>
    public override void SetOwner(GameplayObjectOwner newOwner, bool init = false)
    {
        bool prev = ownedByMC;
        base.SetOwner(newOwner, false);
        ownedByMC = owner == playerPawn;

        if (!init && prev != ownedByMC)
        {
            UnitySingleton<ActiveProjectilesManager>.Instance.OnMCProjectileOwnerChanged(this, ownedByMC);
        }

    }

    private float _yDelta = 0f;

    /// <summary>
    /// Runs once per frame: validity, overlap handling, height, timers, homing, lifetime expiry,
    /// then property updates.
    /// </summary>
    public override void ShootableUpdate()
    {
        base.ShootableUpdate();

        CheckValidity();

        if(useOverlapTimeMethod)
        {
            // The check comes before the decrement, so collisions turn on in the frame after the
            // time runs out.
            if(_overlapTime <= 0)
            {
                EnableProjectileCollisions();
                useOverlapTimeMethod = false;
                overlappingProjectile = false;
            }

            _overlapTime -= Time.deltaTime;
        }
        else if (overlappingProjectile)
        {
            _overlapCheckTimer += Time.deltaTime;

            overlappingProjectile = IsOverlappingProjectile();
            // The overlap check is capped at overlapSystemCheckDuration, after which collisions
            // are forced on even if the projectile is still overlapping.
            if (!overlappingProjectile || _overlapCheckTimer >= _settings.overlapSystemCheckDuration)
            {
                EnableProjectileCollisions();
                overlappingProjectile = false;
            }
        }

        if (updatingHeight && owner && currentSpeed > 0)
        {
            UpdateHeight();
        }

        if (_dontCollideWithProjectileTimer >= 0)
        {
            _dontCollideWithProjectileTimer -= Time.deltaTime;
            if (_dontCollideWithProjectileTimer < 0)
            {
                ResetDontCollideWithProjectileTimer();
            }
        }

        if (_dontCollideWithPawnTimer >= 0)
        {
            _dontCollideWithPawnTimer -= Time.deltaTime;
        }

        // Homing stops when the pickup is frozen or the player has no health left.
        if (isCurrentlyHealPickup && !isFrozen && playerPawn.damageable.hp > 0f)
        {
            Vector3 direction = playerPawn.transform.position - this.transform.position;

            if (trackingPlayerAsHealPickup || direction.sqrMagnitude <= _healPickupMagnestimStartSqrDistance)
            {
                trackingPlayerAsHealPickup = true;

                // Speed grows linearly. Example: 4 u/s with an acceleration of 10 becomes 4.5
                // after a 0.05 s frame.
                float newSpeed = currentSpeed + _settings.healPickupAcceleration * Time.deltaTime;
                SetVelocity(direction.normalized, newSpeed);
            }
        }

        // _endOfLifeInit ensures the properties get their end-of-life callback only once.
        if (remainingLifeTime <= 0 && !_endOfLifeInit)
        {
            for (int i = 0; i < properties.Count; i++)
            {
                ShootableProperty p = properties[i];
                p.OnShootableEndOfLife();
                p.Desactivate();
            }
            properties.Clear();

            EndOfLife();
        }

        elapsedTime += Time.deltaTime;

        // Properties cleared above do not update in the frame the lifetime expires.
        if (!isFrozen)
        {
            for (int i = 0; i < properties.Count; i++)
            {
                properties[i].PropertyUpdate();
            }
        }
    }

    /// <summary>
    /// Eases the projectile toward the owner's height plus projectileHeight. The caller guarantees
    /// currentSpeed is positive, so the division is defined.
    /// </summary>
    private void UpdateHeight()
    {
        Vector3 pre = _transform.position;

        if ((playerPawn.gameObject != owner))
        {
            // Close to the player, the vertical speed is recomputed so the height is reached by
            // the time the projectile covers the remaining distance. Example: gap 1.5, distance 6,
            // speed 12 gives 0.5 s and a speed of 3.
            if (((playerPawn.transform.position - pre).sqrMagnitude <
                _settings.projectileHeightReachDistance * _settings.projectileHeightReachDistance))
            {
                float newDistance =
                    ((playerPawn.transform.position - pre).magnitude);

                _yDelta = Mathf.Abs(pre.y - (owner.transform.position.y + _settings.projectileHeight))
                    / (newDistance / currentSpeed);

                if (_yDelta < minYDeltaUpdateHeight)
                {
                    _yDelta = minYDeltaUpdateHeight;
                }
            }
        }

        // MoveTowards does not overshoot, so the last step lands exactly on the target height.
        _transform.position = Vector3.MoveTowards(pre,
            new Vector3(pre.x, owner.transform.position.y + _settings.projectileHeight, pre.z),
            _yDelta * Time.deltaTime);

        if (Mathf.Abs(_transform.position.y - (owner.transform.position.y + _settings.projectileHeight)) <= heightDiffMargin)
        {
            updatingHeight = false;
        }
    }

    /// <summary>
    /// Gives each property the flattened-height callback, casting it as ProjectileProperty.
    /// </summary>
    private void HeightReached()
    {
        for (int i = 0; i < properties.Count; i++)
        {
            ProjectileProperty p = properties[i] as ProjectileProperty;
            p.OnFlatProjectileHeightReached();
        }
    }

    /// <summary>
    /// Cheap exits come first, so the arena and renderer tests run only for this frame's group.
    /// </summary>
    private void CheckValidity()
    {
        if(!ActiveProjectilesManager.projectileValidityTestEnable)
        { // DEBUG
            return;
        }

        if (validityCheckFrameIndex != validityCheckCurrentFrame)
        {
            return;
        }

        if(!enableValidityCheck)
        {
            // valid nimp projectile during the game
            return;
        }

        if (projectileParent != null)
        {
            return;
        }

        if(_endOfLifeInit)
        {
            return;
        }

        // Outside the arena, the projectile stays valid while any renderer is visible or its
        // remaining path crosses the arena circle.
        if (!UnitySingleton<ProjectileArenaCenter>.Instance.IsInArena(transform.position))
        {
            // test if still on screen.
            // by checking screens renderer state (NON-MODEL projectiles are supported)
            if (_renderers != null)
            {
                for (int i = 0; i < _renderers.Length; i++)
                {
                    if (_renderers[i].isVisible)
                    {
                        _validityTimer = 0;
                        return;
                    }
                }
            }

            // Example: position origin, forward (1,0,0), speed 5, 2 s left gives an end point of
            // (10,0,0).
            Vector3 pathEndPoint = transform.position + transform.forward * currentSpeed * remainingLifeTime;
            if (Helper.CircleSegmentIntersection(transform.position, pathEndPoint,
                UnitySingleton<ProjectileArenaCenter>.Instance.transform.position, UnitySingleton<ProjectileArenaCenter>.Instance.radius))
            {
                _validityTimer = 0;
                return;
            }

            // Aimed projectiles get aimProjectilesValidityWaitTime seconds off-arena, counted only
            // in frames when this group is checked. Others are removed at once.
            if (hasAimOption)
            {
                _validityTimer += Time.deltaTime;

                if (_validityTimer >= _settings.aimProjectilesValidityWaitTime)
                {
                    OnProjectecileNoLongerValid();
                }
            }
            else
            {
                OnProjectecileNoLongerValid();
            }
        }
        else
        {
            _validityTimer = 0;
        }
    }



    /// <summary>
    /// Notifies properties, ends the projectile and adds one to the shared removal counter.
    /// </summary>
    public void OnProjectecileNoLongerValid()
    {
        for (int i = 0; i < properties.Count; i++)
        {
            ProjectileProperty p = properties[i] as ProjectileProperty;
            p.OnProjectecileNoLongerValid();
        }
        Destroy();
        ActiveProjectilesManager.projectileValidityTestDestroyCount++;
    }
    public override void OnHitAsInstigator(HitResolution hitResolution)
    {
        base.OnHitAsInstigator(hitResolution);

        // Parried hits never end the projectile here.
        if (hitResolution.parried)
        {
            return;
        }

        if (cancelDestructionOnNextPlayerHit && hitResolution.targetGOO != null && 
            hitResolution.targetGOO.isPawn && hitResolution.targetGOO.pawn.IsPlayer())
        {
            cancelDestructionOnNextPlayerHit = false;
            return;
        }

        // Non-bouncing projectiles end on anything except the projectile layers. Bouncing ones end
        // only when owned by the player or when the target belongs to the player.
        if ((
                !canBounce &&
                hitResolution.targetGo.layer != _layerProjectileNPC &&
                hitResolution.targetGo.layer != _layerProjectileMC
            )
            || (
                canBounce &&
                (ownedByMC || Helper.GetGameplayObjectOwner(hitResolution.targetGo) == playerPawn.gameObject)
            )

           )
        {
            // A parried heal projectile loses its health and reverses at heal pickup speed instead
            // of ending.
            if (isHealProjectileType && hasBeenParried)
            {
                _projectileDamageable.hp = 0;

                SetVelocity(-_transform.forward, _settings.healPickUpSpeed);
            }
            else
            {

                for (int i = 0; i < properties.Count; i++)
                {
                    ProjectileProperty p = properties[i] as ProjectileProperty;
                    p.OnProjectileHit(hitResolution.targetGo);
                }

                if (hitResolution.targetPawnOwner == null)
                {
                    PlayEvent(EventHash.Projectile.BasicHit);
                }
                else
                {
                    PlayEvent(EventHash.Projectile.PawnHit);
                }

                // Destructible projectiles end on any hit. Others survive pawn hits, but end on
                // non-pawn owners or targets without an owner.
                if (isDestructible)
                {
                    OnProjectileDestroy();
                }
                else if (hitResolution.targetGOO != null)
                {
                    if (!hitResolution.targetGOO.isPawn)
                    {
                        OnProjectileDestroy();
                    }
                }
                else
                {
                    OnProjectileDestroy();
                }
            }       
        }
    }

    /// <summary>
    /// Runs only while awake and before an ending has started, which makes repeated hits harmless.
    /// </summary>
    private void OnProjectileDestroy()
    {
        if (!readyToUse && !_endOfLifeInit)
        {
            DestroyProperties();

            PlayfadeAtEOL = false;
            EndOfLife();
        }
    }

    /// <summary>
    /// Projectiles with VFX show damage while alive; at zero health they either become heal pickups
    /// or play the Destroy state. Without VFX, zero health simply ends the projectile.
    /// </summary>
    private void OnHealthChanged(float HP)
    {
        if (vfxProjectile != null)
        {
            if (HP > 0)
            {
                PlaySound(SoundEvent.ProjectileHit);
                vfxProjectile.SetState(VFXProjectile.State.Damage);
            }
            else
            {
                if (isHealProjectileType)
                {
                    ChangeToHealPickUp();
                }
                else
                {
                    for (int i = 0; i < properties.Count; i++)
                    {
                        ProjectileProperty p = properties[i] as ProjectileProperty;
                        p.OnProjectileKilled();
                    }

                    SelfDestroy();
                }
            }
        }
        else 
        {
            if (HP <= 0)
            {
                for (int i = 0; i < properties.Count; i++)
                {
                    ProjectileProperty p = properties[i] as ProjectileProperty;
                    p.OnProjectileKilled();
                }

                OnProjectileDestroy();
            }
        }
      
    }

    /// <summary>
    /// Turns a killed heal projectile into a pickup: properties removed, fixed lifetime, pickup
    /// speed, a resized hit collider and a new owner.
    /// </summary>
    private void ChangeToHealPickUp()
    {
        DestroyProperties();

        isCurrentlyHealPickup = true;

        if (!isFrozen)
        {
            applyLifeTimeRules = false;
            SetNewLifeTime(_settings.healPickUpLifetime, true);
            // A projectile that was nearly stopped stays still rather than jumping to pickup
            // speed.
            if (currentSpeed > 0.1)
            {
                SetVelocity(_transform.forward, _settings.healPickUpSpeed); 
            }
            else
            {
                SetVelocity(_transform.forward, 0); 
            }
        }

        // Desactivate reverses this scaling. Example: with ratios 2 and 3, radius 1 becomes 0.5
        // and then 1.5; later 1.5 × 2 ÷ 3 gives 1 again.
        vfxProjectile.hitCollider.radius /= _settings.hitCollisionToVisualRatio;
        vfxProjectile.hitCollider.radius *= _settings.healPickupHitCollisionToVisualRatio;

        vfxProjectile.SetState(VFXProjectile.State.Transform);

        UnitySingleton<ActiveProjectilesManager>.Instance.HealPickupStart(this);

        SetOwner(UnitySingleton<PawnManager>.Instance.GetCurrentBossPawn(), false);
    }

    /// <summary>
    /// Stops the projectile with an infinite lifetime, hands it to the boss, and pauses its
    /// properties. A heal projectile also becomes a pickup.
    /// </summary>
    public void Freeze()
    {
        SetVelocity(_transform.forward, 0);
        SetNewLifeTime(Mathf.Infinity, false);
        isFrozen = true;
        SetOwner(UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena));

        for (int i = 0; i < properties.Count; i++)
        {
            properties[i].SetPending(true);
        }        

        if (isHealProjectileType && !isCurrentlyHealPickup)
        {
            ChangeToHealPickUp();
        }
    }

    public void Destroy()
    {
        OnProjectileDestroy();
    }

    private void DestroyProperties()
    {
        for (int i = 0; i < properties.Count; i++)
        {
            properties[i].Desactivate();
        }
        properties.Clear();
    }

    /// <summary>
    /// Unlike EndOfLife, this sets the flag and stops collisions without saving the velocity, and
    /// always uses the Destroy state.
    /// </summary>
    private void SelfDestroy ()
    {
        DestroyProperties();
        _endOfLifeInit = true;
        vfxProjectile.SetState(VFXProjectile.State.Destroy);
        mRigidbody.detectCollisions = false;

        StartCoroutine(WaitAndDesactive(vfxProjectile.stateDuration));
    }

    /// <summary>
    /// Saves the velocity, stops collisions and plays Fade or Impact, then deactivates after the
    /// state's duration. Without effects it deactivates at once.
    /// </summary>
    public void EndOfLife()
    {
        _endOfLifeInit = true;
        if (mRigidbody)
        {
            velocityAtEndOfLife = mRigidbody.velocity;
        }
        if (vfxProjectile != null && playEOLFX)
        {
            mRigidbody.detectCollisions = false;
            if (PlayfadeAtEOL)
            {
                vfxProjectile.SetState(VFXProjectile.State.Fade);
            }
            else
            {
                SetVelocity(_transform.forward, 0);
                vfxProjectile.SetState(VFXProjectile.State.Impact); 
            }
            StartCoroutine(WaitAndDesactive(vfxProjectile.stateDuration));
        }
        else
        {
            Desactivate();
        }
    }

    /// <summary>
    /// Returns false to opt out of the base reset subscription; OnGameReset here does the reset
    /// work when it is called.
    /// </summary>
    protected override bool ShouldSubscribeToOnGameReset()
    {
        return false;
    }

    private IEnumerator WaitAndDesactive(float waitTime)
    {
        yield return Yielders.WaitForSeconds(waitTime);
        Desactivate();
    }

    /// <summary>
    /// Returns the projectile to a reusable state. Events stop, external models are informed, the
    /// pickup collider is restored and flags reset before Sleep.
    /// </summary>
    public virtual void Desactivate()
    {
        DestroyProperties();
        if (triggerProjectileShootEvent && _triggerEventNeedStop)
        {
            StopEvent(EventHash.Projectile.SimpleShot);
            _triggerEventNeedStop = false;
        }
        GameEventManager.ProjectileActivated(this, false);
        if (externalProjectileModel != null)
        {
            externalProjectileModel.OnProjectileEnd();
        }
        externalProjectileModel = null;
        projectileParent = null;
        // Must run before ResetFlags, which clears isCurrentlyHealPickup.
        if (isCurrentlyHealPickup)
        {
            vfxProjectile.hitCollider.radius *= _settings.hitCollisionToVisualRatio;
            vfxProjectile.hitCollider.radius /= _settings.healPickupHitCollisionToVisualRatio;
            UnitySingleton<ActiveProjectilesManager>.Instance.HealPickupOver(this);
        }
        ResetFlags();
        remainingLifeTime = 0;

        properties.Clear();

        // Removing itself keeps siblings from testing against a sleeping projectile.
        if (_overlappingProjs != null)
        {
            _overlappingProjs.Remove(this);
            _overlappingProjs = null;
        }

        if (_dontCollideWithProjectileTimer >= 0)
        {
            ResetDontCollideWithProjectileTimer();
        }
        Sleep();
    }

    /// <summary>
    /// Wakes components for reuse; collisions remain off until Trigger enables them.
    /// </summary>
    public virtual void PoolableReset ()
    {
        WakeUp();
    }

    private void ResetFlags()
    {
        playEOLFX = true;
        PlayfadeAtEOL = true;
        triggerProjectileShootEvent = true;
        applyLifeTimeRules = true;
        enableValidityCheck = true;
        _endOfLifeInit = false;
        isCurrentlyHealPickup = false;
        trackingPlayerAsHealPickup = false;
        isFrozen = false;
        hasAlreadyBounce = false;
        hasAimOption = false;
        replacedByHealOption = false;
        hasBeenParried = false;
    }

    /// <summary>
    /// Turns off rendering, audio, animation, VFX, particles, damage, colliders and the rigidbody's
    /// collisions, then marks the object ready for reuse.
    /// </summary>
    private void Sleep()
    {
        if (_spriteRenderer != null)
        {
            _spriteRenderer.enabled = false;
        }
        if (modelRenderer != null)
        {
            modelRenderer.enabled = false;
        }
        if (mRigidbody != null)
        {
            mRigidbody.velocity = Vector3.zero;
            mRigidbody.detectCollisions = false;
        }
        if (_akGameObj != null)
        {
            _akGameObj.enabled = false;
        }
        if (_animator != null)
        {
            _animator.enabled = false;
        }
        if (_vfxProjSprite != null)
        {
            _vfxProjSprite.enabled = false;
        }
        if (_pch != null)
        {
            _pch.enabled = false;
        }
        if (_vfxProjSpriteScale != null)
        {
            _vfxProjSpriteScale.enabled = false;
        }
        if (_vfxProjSpriteMPB != null)
        {
            _vfxProjSpriteMPB.enabled = false;
        }
        if (_particleSystems != null)
        {
            for (int i = 0; i < _particleSystems.Length; i++)
            {
                ParticleSystem.EmissionModule emissionModule = _particleSystems[i].emission;
                _particleSystems[i].Clear();
                emissionModule.enabled = false;
                _particleSystems[i].Stop();
            }
        }
        if (_projectileDamageable != null)
        {
            _projectileDamageable.enabled = false;
        }
        for (int i = 0; i < _colliders.Length; i++)
        {
            _colliders[i].enabled = false;
        }
        enabled = false;
        isSleeping = true;
    }

    /// <summary>
    /// Turns the components back on. Colliders and detectCollisions are left off, and
    /// EnableProjectileCollisions turns them on.
    /// </summary>
    private void WakeUp()
    {
        if (_spriteRenderer != null)
        {
            _spriteRenderer.enabled = true;
        }
        if (modelRenderer != null)
        {
            modelRenderer.enabled = true;
        }
        if (_akGameObj != null)
        {
            _akGameObj.enabled = true;
        }
        if (_animator != null)
        {
            _animator.enabled = true;
        }
        if (_vfxProjSprite != null)
        {
            _vfxProjSprite.enabled = true;
        }
        if (_pch != null)
        {
            _pch.enabled = true;
        }
        if (_vfxProjSpriteScale != null)
        {
            _vfxProjSpriteScale.enabled = true;
        }
        if (_vfxProjSpriteMPB != null)
        {
            _vfxProjSpriteMPB.enabled = true;
        }
        if (_particleSystems != null)
        {
            for (int i = 0; i < _particleSystems.Length; i++)
            {
                ParticleSystem particleSystem = _particleSystems[i];
                ParticleSystem.EmissionModule emissionModule = particleSystem.emission;
                emissionModule.enabled = true;
                particleSystem.Play();
            }
        }
        if (_projectileDamageable != null)
        {
            _projectileDamageable.enabled = true;
        }
        enabled = true;
        isSleeping = false;
    }

    /// <summary>
    /// Only projectiles in use are torn down; sleeping ones need nothing.
    /// </summary>
    public void OnGameReset()
    {
        HandleOnGameReset();

        if (!readyToUse)
        {
            DestroyProperties();
            Desactivate();
        }        
    }

    /// <summary>
    /// Returns true as soon as any other sibling that still detects collisions is within the scaled
    /// sum of radii.
    /// </summary>
    public bool IsOverlappingProjectile()
    {
        // find overlapping player projectile

        for (int i = 0; i < _overlappingProjs.Count; i++)
        {
            Projectile p = _overlappingProjs[i];
            if (p == this)
            {
                continue;
            }

            if (p.mRigidbody.detectCollisions)
            {
                float dist = (transform.position - p.transform.position).sqrMagnitude;
                // Example: radii of 0.25 each and a ratio of 1.2 give 0.6, compared as 0.36
                // against the squared distance.
                float checkDist = (radiusSize + p.radiusSize) * _settings.overlapSystemRadiusRatio;

                checkDist *= checkDist;

                if (dist < checkDist)
                {
                    return true;
                }

            }

        }

        return false;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    /// <summary>
    /// Checks whether any attached property has the circular type.
    /// </summary>
    private bool IsCircularType()
    {
        for (int i = 0; i < this.properties.Count; i++)
        {
            if(this.properties[i].speType == SPEType.CircularProjectileProperty)
            {
                return true;
            }
        }

        return false;
    }
}
