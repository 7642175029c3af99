using UnityEngine;

public class ShakeInfo
{
    /// <summary>
    /// Seconds since TriggerShake; the shake ends on the first Update where this reaches duration.
    /// </summary>
    public float elapseTime;
    public float duration;
    public float amplitude;
    public float speed;
    public float offsetX;
    public float offsetY;
    public bool active;
    /// <summary>
    /// Fixed second coordinate for both Perlin samples; ResetVariables sets it to 0 and nothing
    /// here changes it.
    /// </summary>
    public float seed;
    /// <summary>
    /// Random start along the noise axis, so each shake reads a different stretch of noise.
    /// </summary>
    public float sampleStart;

    public ShakeInfo()
    {
    }

    public void ResetVariables()
    {
        elapseTime = 0.0f;
        duration = 0.0f;
        amplitude = 0.0f;
        active = false;
        seed = 0.0f;
    }

    /// <summary>
    /// Adds the offset to whatever position the camera already holds this frame, so it must run
    /// after the base position is written. Under ArenaCamera the position is rebuilt each frame
    /// from unshaken values, so offsets do not pile up.
    /// </summary>
    public void Update(GameObject cameraGo)
    {
        if (active)
        {
            // update duration
            elapseTime += Time.deltaTime;
            if (elapseTime < duration)
            {
                float s = speed;
                float t = sampleStart + elapseTime * s;
                // PerlinNoise gives roughly 0..1; times 2 minus 1 maps it to about -1..1. Swapping
                // the argument order gives X and Y different samples.
                offsetX = Mathf.PerlinNoise(t, seed) * 2.0f - 1.0f;
                offsetY = Mathf.PerlinNoise(seed, t) * 2.0f - 1.0f;

                float ratio = elapseTime / duration;
                // Full strength for the first three quarters, then a linear fade. At ratio 0.5,
                // 4*0.5-3 = -1 clamps to 0, giving attenuation 1. At 0.875 it gives 0.5, and at 1
                // it gives 0.
                float attenuation = 1.0f - Mathf.Clamp((4 * ratio) - 3, 0.0f, 1.0f); // only last quarter, linear

                offsetX *= amplitude * attenuation;
                offsetY *= amplitude * attenuation;

                Vector3 lv3 = new Vector3(offsetX, offsetY, 0);

                // Converting from camera-local to world space keeps the shake in the screen plane,
                // along the camera's right and up.
                Vector3 wv3 = cameraGo.transform.TransformDirection(lv3);

                Vector3 position = cameraGo.transform.position + wv3;

                cameraGo.transform.position = position;
            }
            else
            {
                active = false;
            }
        }
    }

    public void TriggerShake(float duration_, float amplitude_, float speed_ = 20.0f)
    {
        // Resetting first means a shake fired during another restarts from zero elapsed time
        // instead of extending it.
        ResetVariables();
        duration = duration_;
        amplitude = amplitude_;
        speed = speed_;
        offsetX = 0.0f;
        offsetY = 0.0f;
        active = true;
        sampleStart = UnityEngine.Random.Range(0.0f, 100.0f);
    }
}

/// <summary>
/// Pushes the camera toward a fixed offset, easing from zero, until it is nearly there.
/// </summary>
public class ImpulseInfo
{
    public float speed;
    public Vector3 offset;
    public Vector3 maxOffset;
    public bool active;

    public ImpulseInfo()
    {
    }

    public void ResetVariables()
    {
        active = false;
        speed = 0.0f;
        offset = Vector3.zero;
        maxOffset = Vector3.zero;
    }

    /// <summary>
    /// Each frame moves offset a fraction speed*deltaTime of the remaining gap. For example, speed
    /// 10 at 60 fps covers about a sixth per frame, and a fraction of 1 or more jumps straight to
    /// maxOffset. It stops once the squared gap is at most 0.05, a distance of about 0.22, and adds
    /// nothing after that.
    /// </summary>
    public void Update(GameObject cameraGo)
    {
        if (active)
        {
            // if offset == max offset then stop
            if ((maxOffset - offset).sqrMagnitude > 0.05f)
            {
                offset = Vector3.Lerp(offset, maxOffset, speed * Time.deltaTime);
                Vector3 wv3 = cameraGo.transform.TransformDirection(offset);
                cameraGo.transform.position = cameraGo.transform.position + wv3;
            }
            else
            {
                active = false;
            }
        }
    }

    public void TriggerImpulse(float amplitude_, Vector3 direction_, float speed_)
    {
        ResetVariables();
        speed = speed_;
        // Normalizing means only amplitude_ sets the length. A zero direction gives a zero
        // maxOffset, which ends the impulse on its first Update.
        maxOffset = amplitude_ * direction_.normalized;
        active = true;
    }
}

public class ArenaCamera : BaseCamera
{
    /// <summary>
    /// The Z curves are sampled with a signed depth and the X curves with a non-negative lateral
    /// distance. Their outputs are then mixed by how much each axis contributes.
    /// </summary>
    public AnimationCurve cameraAngleRelativeToDistanceZ;   //liens entre la distance en z et l'angle de rotation de la boss cam
    public AnimationCurve cameraDistanceRelativeToDistanceZ;   //liens entre la distance en z et the distance de la boss cam
    public AnimationCurve cameraFocusRatioRelativeToDistanceZ;   //liens entre la distance en z et entre point focus player-boss et la distance 
    public AnimationCurve cameraAngleRelativeToDistanceX;   //liens entre la distance en x et l'angle de rotation de la boss cam
    public AnimationCurve cameraDistanceRelativeToDistanceX;   //liens entre la distance en x et the distance de la boss cam
    public AnimationCurve cameraFocusRatioRelativeToDistanceX;   //liens entre la distance en x et entre point focus player-boss et la distance 
    /// <summary>
    /// The fraction of the remaining gap covered per second. At 10 and 60 fps that is about 0.17
    /// per frame; once the product reaches 1, Lerp clamps and the camera snaps.
    /// </summary>
    public float lerpSpeed = 10.0f;
    public float focusPointOffsetY = 1.0f;

    private ShakeInfo shakeInfo;
    private ImpulseInfo impulseInfo;
    /// <summary>
    /// Hidden object whose rotation holds only the camera's yaw, used to express world vectors
    /// along the camera's horizontal heading.
    /// </summary>
    private GameObject floorReference { get; set; }
    private Transform cameraArenaBossFakePosition { get; set; }
    public bool followRotation;
    public float followRotationOffset;

    private void Awake()
    {
        shakeInfo = new ShakeInfo();
        impulseInfo = new ImpulseInfo();

        floorReference = new GameObject(gameObject.name+"_floorRef");
        floorReference.hideFlags = HideFlags.HideInHierarchy;
    }

    private float yBossSpecificAdditionalOffset;
    private AIPawn bossAIPawn;
    /// <summary>
    /// Copies the boss controller's extra camera height; without an AIPawn boss, the previous value
    /// is kept.
    /// </summary>
    void UpdateBossAdditionalOffset()
    {
        if (bossAIPawn)
        {
            yBossSpecificAdditionalOffset = bossAIPawn.aiPawnController.ccmAdditionalCameraHeightOffset;
        }
    }
    public override void Init()
    {
        base.Init();
        // Null when the boss is not an AIPawn, which turns UpdateBossAdditionalOffset into a
        // no-op.
        bossAIPawn = bossPawn as AIPawn;
    }
    public override void Start()
    {
        base.Start();

        yBossSpecificAdditionalOffset = 0.0f;

        // When a tagged object exists, it overrides the boss and enemies as the framing target.
        GameObject go = GameObject.FindGameObjectWithTag(GetTagForBossFakePosition());
        if (go)
        {
            cameraArenaBossFakePosition = go.transform;
        }
    }
    protected virtual string GetTagForBossFakePosition()
    {
        return NORRELIAStrings.tagCameraArenaBossFakePosition;
    }
    void OnDestroy()
    {
    }

    public override void Activate(Vector3 lastFocusPoint_, Quaternion lastRotation_, float lastDistance_, CameraSettings parameters)
    {
        base.Activate(lastFocusPoint_, lastRotation_, lastDistance_, parameters);

        // reset floor reference
        floorReference.transform.rotation = Quaternion.Euler(0.0f, lastRotation.eulerAngles.y, 0.0f);

        yBossSpecificAdditionalOffset = 0.0f;
        // Update refreshes the boss height offset only while this timer is positive, that is,
        // during the first second after activation.
        updateBossAdditionalOffsetTimer = 1.0f;
        UpdateBossAdditionalOffset();
    }

    public override void Desactivate()
    {
        base.Desactivate();
    }

    public override void ProcessCullingMask(bool onActivate)
    {
        if (onActivate)
        {
            // Clears the layer's bit on activation and sets it back on deactivation.
            cam.cullingMask &= ~(1 << LayerMask.NameToLayer(NORRELIAStrings.layerRender_ExcludeFromTopView));
        }
        else
        {
            cam.cullingMask |= 1 << LayerMask.NameToLayer(NORRELIAStrings.layerRender_ExcludeFromTopView);
        }
    }

    /// <summary>
    /// Jumps straight to the target and records it as the last values, so the next Update eases
    /// from there.
    /// </summary>
    public override void SetCameraDirectly()
    {
        Vector3 focusPoint;
        Quaternion rotation;
        float distance;

        CalculateCurrentCamInfo(out focusPoint, out rotation, out distance);

        lastFocusPoint = focusPoint;
        lastRotation = rotation;
        lastDistance = distance;

        // The camera sits distance units behind the focus point along the rotation's backward
        // axis, so it faces the focus point.
        cam.transform.position = lastFocusPoint + lastRotation * -Vector3.forward * lastDistance;
        cam.transform.rotation = lastRotation;
    }

    float updateBossAdditionalOffsetTimer; // during animation or witch the camera doesn't work as planned anyway no need to update too much

    protected override void Update()
    {
        base.Update();

        updateBossAdditionalOffsetTimer -= Time.deltaTime;
        if (updateBossAdditionalOffsetTimer > 0.0f)
        {
            UpdateBossAdditionalOffset();
        }

        Vector3 focusPoint;
        Quaternion rotation;
        float distance;

        CalculateCurrentCamInfo(out focusPoint, out rotation, out distance);

        float speed = lerpSpeed;

        float ratio = speed * Time.deltaTime;
        
        // All three values approach their targets by the same fraction each frame.
        float currDistance = Mathf.Lerp(lastDistance, distance, ratio);
        Vector3 currFocusPoint = Vector3.Lerp(lastFocusPoint, focusPoint, ratio);
        Quaternion currRotation = Quaternion.Slerp(lastRotation, rotation, ratio);        

        Vector3 newPos = currFocusPoint + currRotation * -Vector3.forward * currDistance;
        cam.transform.position = newPos;
        cam.transform.rotation = currRotation;

        // Offsets go on after the eased pose is written. The values stored below are the unshaken
        // ones, so shake never feeds back into the easing.
        shakeInfo.Update(cam.gameObject);
        impulseInfo.Update(cam.gameObject);

        lastFocusPoint = currFocusPoint;
        lastRotation = currRotation;
        lastDistance = currDistance;

        // Re-aligning the floor yaw last means the next frame measures offsets along this frame's
        // heading.
        floorReference.transform.rotation = Quaternion.Euler(0.0f, lastRotation.eulerAngles.y, 0.0f);
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(lastFocusPoint, 1.0f);
    }

    void CalculateCurrentCamInfo(out Vector3 focusPoint, out Quaternion rotation, out float distance)
    {
        Vector3 additionalHeightFocusOffsetVector = Vector3.up * (focusPointOffsetY + yBossSpecificAdditionalOffset);

        Vector3 playerPos = playerGameObject.transform.position;
        Vector3 enemyPos;

        float zmax = 0.0f;
        float xmax = 0.0f;

        if (cameraArenaBossFakePosition)
        {
            enemyPos = cameraArenaBossFakePosition.position;
        }
        else if (bossGameObject)
        {
            // The boss and every active enemy are summed and divided by count+1. For example, boss
            // (0,0,10) and one enemy (4,0,0) give (2,0,5). zmax keeps the signed depth of the
            // deepest enemy, and xmax keeps the largest absolute lateral distance.
            enemyPos = bossGameObject.transform.position;

            // Process if we have others enemies
            if (UnitySingleton<PawnManager>.Instance.activeEnemies.Count > 0)
            {
                // Process closest others enemies position
                for (int i = 0; i < PawnManager.Instance.activeEnemies.Count; i++)
                {
                    Vector3 currEnemy = (PawnManager.Instance.activeEnemies)[i].transform.position;
                    enemyPos += currEnemy;

                    // Process current enemy diff
                    Vector3 currEnemyDiff = currEnemy - playerPos;

                    currEnemyDiff = GetLocalFloorCameraVector(currEnemyDiff);

                    // Override zmax if needed
                    if (Mathf.Abs(currEnemyDiff.z) > Mathf.Abs(zmax))
                    {
                        zmax = currEnemyDiff.z;
                    }

                    // Override xmax if needed
                    xmax = Mathf.Max(xmax, Mathf.Abs(currEnemyDiff.x));
                }

                // Process average enemy position
                enemyPos /= (PawnManager.Instance.activeEnemies.Count + 1);
            }
        }
        else
        {
            enemyPos = playerPos + Vector3.forward * 10;
        }

        Vector3 playerToEnemy = enemyPos - playerPos;

        Vector3 playerToEnemyL = GetLocalFloorCameraVector(playerToEnemy);

        // Takes whichever depth is larger in magnitude, the deepest single enemy or the averaged
        // target, keeping its sign.
        float distanceZL = Mathf.Abs(zmax) > Mathf.Abs(playerToEnemyL.z) ? zmax : playerToEnemyL.z;
        float distanceXL = Mathf.Max(xmax, Mathf.Abs(playerToEnemyL.x));

        // Force behavior if followRotation
        if (followRotation)
        {
            // Full 3D distance with zero lateral distance, so only the Z curves contribute (coefz
            // becomes 1).
            distanceZL = playerToEnemy.magnitude; // Force z coordonate
            distanceXL = 0.0f; // Remove lateral angle
        }

        float angleZ = cameraAngleRelativeToDistanceZ.Evaluate(distanceZL);
        float distanceZ = cameraDistanceRelativeToDistanceZ.Evaluate(distanceZL);
        float ratioZ = cameraFocusRatioRelativeToDistanceZ.Evaluate(distanceZL);

        float angleX = cameraAngleRelativeToDistanceX.Evaluate(distanceXL);
        float distanceX = cameraDistanceRelativeToDistanceX.Evaluate(distanceXL);
        float ratioX = cameraFocusRatioRelativeToDistanceX.Evaluate(distanceXL);

        // Each weight is that axis's share of the summed distances. Lateral 3 and depth 9 give
        // coefx 0.25 and coefz 0.75. When both are zero, equal halves avoid dividing by zero.
        float currDistanceForFactors = Mathf.Abs(distanceXL) + Mathf.Abs(distanceZL);

        float coefx, coefz;

        if(currDistanceForFactors == 0.0f)
        {
            coefx = 0.5f;
            coefz = 0.5f;
        }
        else
        {
            coefx = Mathf.Abs(distanceXL / currDistanceForFactors);
            coefz = Mathf.Abs(distanceZL / currDistanceForFactors);
        }           

        float angle = angleZ * coefz + angleX * coefx;
        float distanceCamera = distanceZ * coefz + distanceX * coefx;
        float ratio = ratioZ * coefz + ratioX * coefx;

        // A global multiplier from CameraManager scales the distance after blending.
        distanceCamera *= UnitySingleton<CameraManager>.Instance.cameraDistanceModifier;

        // This is the vector from focus to camera: -distance on z, tilted about x. Angle 30 and
        // distance 10 give (0, 5, -8.66), which is above and behind.
        Vector3 localTransfo = Quaternion.AngleAxis(angle, Vector3.right) * new Vector3(0, 0, -distanceCamera);
        // A ratio of 0 focuses on the player and 1 on the enemy target. The focus is then raised
        // by focusPointOffsetY plus the boss offset.
        Vector3 translatedToPlayerPlanOffset = playerToEnemy * ratio;

        focusPoint = playerPos + translatedToPlayerPlanOffset;
        focusPoint += additionalHeightFocusOffsetVector;

        distance = distanceCamera;

        if (followRotation)
        {
            rotation = Helper.GetQuaternionRelativeToDirection(playerToEnemy, angle, followRotationOffset, false);
        }
        else
        {
            // The tilt vector is expressed in the 2D-combat reference when that mode is on,
            // otherwise in cameraArenaReference if present, otherwise in world axes. The heading
            // therefore comes from that reference, not from the player-enemy direction.
            if (UnitySingleton<GameManager>.Instance.combat2DOn)
            {
                localTransfo = UnitySingleton<GameManager>.Instance.combat2dReference.TransformDirection(localTransfo);
            }
            else if (UnitySingleton<GameManager>.Instance.cameraArenaReference)
            {
                localTransfo = UnitySingleton<GameManager>.Instance.cameraArenaReference.TransformDirection(localTransfo);
            }
            rotation = Quaternion.identity;
            rotation.SetLookRotation(-localTransfo);
        }
    }

    /// <summary>
    /// With a yaw-only rotation, z is distance along the camera's horizontal forward and x is
    /// distance to its right. Vertical components are unaffected by camera pitch.
    /// </summary>
    Vector3 GetLocalFloorCameraVector(Vector3 worldDir)
    {
        return floorReference.transform.InverseTransformDirection(worldDir);
    }

    public override void CameraShake(CameraShakeSettings settings)
    {
        // A new shake replaces any shake already running.
        if (shakeInfo != null)
        {
            shakeInfo.TriggerShake(settings.duration, settings.amplitude, settings.speed);
        }
    }
}
