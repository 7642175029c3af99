/*
 * Runs a turret that fires a ShootPatternInfo at the player while the player is inside its trigger
 * and in clear line of sight. OnTriggerEnter starts WaitAndFire, which waits detectionDelay and
 * then loops once per frame while _canShootMC holds. Each pass raycasts for obstruction, turns
 * poleTransform toward the target within half of maxAngle on either side of its starting forward,
 * and fires the pattern's shootables in order of their time, pausing shootPatternGapDelay between
 * passes. Fire builds pooled projectiles or freshly instantiated lasers, with their properties,
 * owner and pose taken from emitterTransform. A destructible pole tracks HP and tints its
 * renderers redder as HP falls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Pole : MonoBehaviour, IDamageable
{
    public bool dontRotate;

    [Tooltip("Is this pole owned by the boss or MC ?")]
    public bool targetMC = true;                        //Is this pole owned by the boss or MC ?
    [Tooltip("Use if can rotate")]
    public float maxAngle = 360.0f;                     //Use if can rotate
    [Tooltip("Use if can rotate")]
    public float speedAngle = 50.0f;                    //Use if can rotate
    public float detectionDelay = 0.25f;
    /// <summary>
    /// When set, Start overwrites shootPatternGapDelay with the lifeTime of the last shootable.
    /// </summary>
    public bool waitForLastProjectile;
    [Tooltip("can set wait time if waitForLastProjectile is false")]
    public float shootPatternGapDelay = 0.5f;
    public ShootPatternInfo pattern;
    public Transform emitterTransform;
    /// <summary>
    /// Seconds since the current pass began; each shootable's time is compared against it.
    /// </summary>
    private float _timer = 0.0f;
    public LayerMask raycastLayer;
    public Transform poleTransform;

    public bool destructible = false;
    public float maxHP = 0.0f;
    private float _HP = 0.0f;

    /// <summary>
    /// Index of the next shootable to fire; a value equal to the array length means the pass is
    /// done and the gap is running.
    /// </summary>
    private int _currentIndex = 0;
    private bool _canShootMC = false;
    private Coroutine _fireRoutine = null;

    private Transform _MCTransform = null;
    private Vector3 _baseForward = Vector3.zero;
    private Vector3 _limitRight = Vector3.zero;
    private Vector3 _limitLeft = Vector3.zero;
    private Vector3	_projectilePosition = Vector3.zero;
    private Transform _bone = null;
    private VFXProjectile _vfxProj = null;

    private Renderer[] renders = null;

    private Vector3	_toTarget = Vector3.zero;

    private void Awake()
    {
        if(pattern == null || pattern.shootables == null)
        {
            Debug.LogWarning("No Pattern found on Turret : " + name + " . Disabling Turret component");
            // Once disabled, the enabled check in OnTriggerEnter keeps the turret from ever
            // starting to fire.
            enabled = false;
        }
        projectiles = new List<Projectile>();
    }
    private void Start()
    {
        if(waitForLastProjectile)
        {
            // The gap starts when the last shot fires, so the next pass waits out that shot's
            // lifetime.
            shootPatternGapDelay = pattern.shootables[pattern.shootables.Length-1].lifeTime;
        }
        _baseForward = poleTransform.forward;
        // The limits sit at plus and minus half of maxAngle around the starting forward; with
        // maxAngle 90 they are at ±45 degrees. With the default 360 they lie at ±180 degrees, so
        // the clamp below never triggers.
        _limitRight = Quaternion.Euler(Vector3.up * maxAngle * 0.5f) * _baseForward;
        _limitLeft= Quaternion.Euler(Vector3.up * -maxAngle * 0.5f) * _baseForward;
        _HP = maxHP;

        List<Renderer> R_list = new List<Renderer>();
        R_list.AddRange(GetComponents<Renderer>());
        R_list.AddRange(GetComponentsInChildren<Renderer>());
        renders = R_list.ToArray();
    }

    void OnEnable()
    {
        GameEventManager.OnProjectileActivated += ProjectileBoolEvent;
    }
    void OnDisable()
    {
        GameEventManager.OnProjectileActivated -= ProjectileBoolEvent;
        StopAllCoroutines();
    }
    void ProjectileBoolEvent(Projectile p, bool boolValue)
    {
        // Drops a fired projectile from the list once it reports deactivation, that is, when
        // boolValue is false.
        if (!boolValue && projectiles.Contains(p))
        {
            projectiles.Remove(p);
        }
    }
    private void OnDrawGizmosSelected()
    {
        if(!Application.isPlaying && poleTransform != null)
        {
            // In the editor Start has not run, so the preview limits are rebuilt from the current
            // forward.
            _limitRight = Quaternion.Euler(Vector3.up * maxAngle * 0.5f) * poleTransform.forward;
            _limitLeft = Quaternion.Euler(Vector3.up * -maxAngle * 0.5f) * poleTransform.forward;
        }
        Gizmos.color = Color.red;
        Gizmos.DrawLine(poleTransform.position, poleTransform.position + _limitLeft * 5.0f);
        Gizmos.DrawLine(poleTransform.position, poleTransform.position + _limitRight * 5.0f);
    }

    private void OnDrawGizmos()
    {
        if(_MCTransform == null || !_canShootMC)
        {
            return;
        }
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(transform.position, transform.position + _toTarget.normalized * _toTarget.magnitude);
    }
    private void OnTriggerEnter(Collider other)
    {
        if(!enabled)
        {
            return;
        }
        if(other.tag.Equals(NORRELIAStrings.tagPlayer))
        {
            _canShootMC = true;
            // Each entry starts a new firing coroutine; one left running from an earlier entry
            // is stopped first so only one loop fires.
            if (_fireRoutine != null)
            {
                StopCoroutine(_fireRoutine);
            }
            _fireRoutine = StartCoroutine(WaitAndFire());
            // Set after the coroutine starts; this is fine because the coroutine's first step is
            // the detection wait.
            _MCTransform = other.transform;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals(NORRELIAStrings.tagPlayer))
        {
            // Only clears the flag; the firing loop ends at its next check.
            _canShootMC = false;
        }
    }
    private IEnumerator WaitAndFire()
    {
        yield return Yielders.WaitForSeconds(detectionDelay);
        // Reset after the delay, so each entry restarts the pattern from the first shootable.
        _currentIndex = 0;
        _timer = 0.0f;

        while(_canShootMC)
        {
            _toTarget = _MCTransform.position - transform.position;
            // Fires only when nothing on raycastLayer lies between pole and player. While blocked,
            // the timer does not advance, so the pattern pauses instead of skipping shots.
            if (!Physics.Raycast(transform.position, _toTarget.normalized, (_toTarget.magnitude), raycastLayer))
            {
                if (!dontRotate)
                {
                    _toTarget = _MCTransform.position - poleTransform.position;
                    // Flattened so the pole turns about the vertical axis only.
                    _toTarget.y = 0.0f;
                    // Turns at most speedAngle degrees per second, 50 by default.
                    poleTransform.rotation = Quaternion.RotateTowards(poleTransform.rotation, Quaternion.LookRotation(_toTarget), speedAngle * Time.deltaTime);
                    if (Vector3.Angle(_baseForward, poleTransform.forward) > maxAngle * 0.5f)
                    {
                        // A negative cross-product y means the pole has turned toward negative
                        // yaw, so it snaps to _limitLeft, which was built from -maxAngle/2.
                        if (Vector3.Cross(_baseForward, poleTransform.forward).y < 0.0f)
                        {
                            poleTransform.forward = _limitLeft;
                        }
                        else
                        {
                            poleTransform.forward = _limitRight;
                        }
                    }
                }
                _timer += Time.deltaTime;
                if (_currentIndex >= pattern.shootables.Length)
                {
                    if (_timer >= shootPatternGapDelay)
                    {
                        _timer = 0.0f;
                        _currentIndex = 0;
                    }
                }
                    
                else
                    {
                        // Fires every shootable whose time has passed this frame; for times 0, 0
                        // and 0.5, the first frame fires the first two.
                        while (_timer >= pattern.shootables[_currentIndex].time)
                        {
                        // Writes the emitter name into the shared pattern data itself.
                        pattern.shootables[_currentIndex].boneName = emitterTransform.name;
                        Fire(pattern.shootables[_currentIndex]);
                            _currentIndex++;
                            if (_currentIndex >= pattern.shootables.Length)
                            {
                                // The timer restarts at the last shot, so shootPatternGapDelay is
                                // measured from it.
                                _timer = 0.0f;
                                break;
                            }
                        }
                    }

            }
            yield return Yielders.EndOfFrame;
        }
    }

    private List<Projectile> projectiles;

    #region IDamageable interface
    public EDamage ApplyDamage(ref HitResolution hitResolution)
    {
        if(!destructible)
        {
            return EDamage.None;
        }
        // Helper.GetDamageFloat converts the EDamage hit value into a health amount.
        _HP -= Helper.GetDamageFloat(hitResolution.hitProperties.hitDamage, false);
        if (_HP <= 0.0f)
        {
            // Destroy takes effect at the end of the frame, so the feedback update and the return
            // below still run.
            Destroy(gameObject);
        }
        UpdateFeedBack();
        // Reports the incoming hit value, even when the hit is fatal.
        return hitResolution.hitProperties.hitDamage;
    }
    #endregion
    public void GiveHP(float amount)
    {
        _HP += amount;
        // Kept within 0 to maxHP; the tint is not refreshed here.
        _HP = Mathf.Clamp(_HP, 0.0f, maxHP);
    }
    void OnDestroy()
    {
        StopAllCoroutines();
    }

    #region Feedbacl
    private void UpdateFeedBack()
    {
        // Health fraction used as the green and blue channels: maxHP 10 and _HP 4 give (1, 0.4,
        // 0.4). Reading .material gives each renderer its own material instance.
        float color = _HP / maxHP;
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].material.color = new Color(1f, color, color);
        }
    }
    #endregion


    public void Fire(ShootableInfo data)
    {
        if (data is ProjectileInfo)
        {
            ProjectileInfo projData = data as ProjectileInfo;
            Projectile newProjectile = UnitySingleton<PoolManager>.Instance.GetNewGameObject<Projectile>(data.prefab);

            //Properties init
            newProjectile.properties.Clear();
            if (projData.properties != null)
            {
                for (int i = 0; i < projData.properties.Length; i++)
                {
                    var spi = projData.properties[i];
                    var property = UnitySingleton<PoolManager>.Instance.GetNewBehaviour(SPETypes.GetType(spi.type)) as ProjectileProperty;
                    property.Init(spi, newProjectile, spi.type);
                    newProjectile.properties.Add(property);
                }
            }

            _bone = emitterTransform;
            // Offset in the bone's local axes: x along right, y along up, z along forward.
            _projectilePosition = _bone.position + _bone.right * projData.boneOffset.x + _bone.up * projData.boneOffset.y + _bone.forward * projData.boneOffset.z;
            Pawn owner = null;
            if(targetMC)
            {
                // With targetMC set, projectiles are owned by the boss pawn; otherwise by the
                // player pawn.
                owner = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
            }
            else
            {
                owner = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
            }
            // Only yaw is used: the bone's yaw plus the shootable's own y rotation.
            newProjectile.Init(owner, _projectilePosition, new Vector3(0.0f, _bone.rotation.eulerAngles.y + data.eulerRotation.y, 0.0f), projData.speed, projData.lifeTime, true);
            newProjectile.Trigger();
            projectiles.Add(newProjectile);

        }
        else //data is laserinfo
        {
            LaserInfo laserData = data as LaserInfo;
            // Lasers are instantiated rather than pooled, and kept inactive until fully set up.
            Laser newLaser = GameObject.Instantiate(data.prefab).GetComponent<Laser>();
            newLaser.gameObject.SetActive(false);

            //Properties init
            newLaser.properties.Clear();
            if (data.properties != null)
            {
                for (int i = 0; i < data.properties.Length; i++)
                {
                    var spi = data.properties[i];
                    var property = UnitySingleton<PoolManager>.Instance.GetNewBehaviour(SPETypes.GetType(spi.type)) as LaserProperty;
                    property.Init(spi, newLaser, spi.type);
                    newLaser.properties.Add(property);
                }
            }
            _bone = emitterTransform;
            if (_bone != null)
            {
                // Parented to the emitter so the laser follows it, with boneOffset applied in the
                // emitter's local space.
                newLaser.transform.parent = _bone;
                newLaser.transform.localPosition = data.boneOffset;
                newLaser.transform.eulerAngles = new Vector3(0.0f, _bone.rotation.eulerAngles.y + data.eulerRotation.y, 0.0f);
            }
            else
            {
                newLaser.transform.position = transform.position;
                newLaser.transform.rotation = transform.rotation;
            }
            newLaser.width = laserData.width;
            newLaser.maxLength = laserData.length;
            newLaser.maxLifeTime = data.lifeTime;
            // Lasers are owned by the boss pawn whatever targetMC says.
            newLaser.SetOwner(UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena), false);
            newLaser.Trigger();
        }
    }

    public bool IsEnabled()
    {
        return enabled;
    }
}
