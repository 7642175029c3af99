/*
 * Places a projectile at a random spot taken from a list of boxes and flat discs, defined in the
 * owner's local space. It then optionally turns the projectile toward the player, and for
 * magnetTime seconds carries it along with the moving anchor. The anchor is either the player pawn
 * or the owner, chosen by boundsOnMC. The spot keeps the owner's rotation but is translated to sit
 * around the anchor.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TelekinesisProjectileProperty : ProjectileProperty
{
    public bool boundsOnMC;

    public float magnetTime;
    public float minDistanceToMC;

    public List<Bounds> bounds = new List<Bounds>();
    public List<TelekinesisPropertyInfo.SphereInfo> spheres = new List<TelekinesisPropertyInfo.SphereInfo>();

    private IEnumerator magnetCoroutine;
    private Vector3 lastPosition;
    private float rtMagnetTime;
    private Transform target;

    public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
    {
        base.Init(info, shootable, speType);

        bounds = (info as TelekinesisPropertyInfo).bounds;
        spheres = (info as TelekinesisPropertyInfo).spheres;
        boundsOnMC = (info as TelekinesisPropertyInfo).boundsOnMC;
        magnetTime = (info as TelekinesisPropertyInfo).magnetTime;
        minDistanceToMC = (info as TelekinesisPropertyInfo).minDistanceToMC;

        // One index is drawn across both lists: values below bounds.Count pick a box, and the rest
        // pick a disc. With 2 boxes and 3 discs, index 3 selects disc 1. Retries below stay in
        // this same region.
        int randomBounds = Random.Range(0, bounds.Count + spheres.Count);
        Vector3 pos = Vector3.zero;
        bool correctPos = false;
        int loop = 0;
        do
        {
            if (randomBounds < bounds.Count)
            {
                Bounds b = bounds[randomBounds];
                pos = new Vector3((Random.value - .5f) * b.size.x,
                    (Random.value - .5f) * b.size.y,
                    (Random.value - .5f) * b.size.z) + b.center;
            }
            else
            {
                int sphereIndex = randomBounds - bounds.Count;
                TelekinesisPropertyInfo.SphereInfo sphereInfo = spheres[sphereIndex];
                // A disc entry samples within a circle on the local XZ plane at y 0, not within a
                // sphere.
                Vector2 randomOnCircle = Random.insideUnitCircle * sphereInfo.radius;
                pos = new Vector3(randomOnCircle.x, 0, randomOnCircle.y) + sphereInfo.position;
            }

            correctPos = true;
            if (minDistanceToMC > 0)
            {
                Vector3 pawnPos = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position;
                Vector3 refPos = boundsOnMC ? pawnPos : projectileOwner.owner.transform.position;
                // Applies the owner's rotation and scale to the local spot, then moves it from the
                // owner's position to the anchor's position.
                Vector3 worldPos = projectileOwner.owner.transform.TransformPoint(pos) - projectileOwner.owner.transform.position + refPos;
                if (Vector3.SqrMagnitude(pawnPos - worldPos) < minDistanceToMC * minDistanceToMC)
                {
                    // Points that land too close to the player are redrawn up to five times. On
                    // the sixth attempt the point is pushed out along the same direction to
                    // exactly minDistanceToMC, then converted back to local space.
                    if (loop == 5) // No more try
                    {
                        worldPos = pawnPos + (worldPos - pawnPos).normalized * minDistanceToMC;
                        pos = projectileOwner.owner.transform.InverseTransformPoint(worldPos - refPos + projectileOwner.owner.transform.position);
                    }
                    else
                    {
                        correctPos = false;
                    }
                }
            }
            ++loop;
        } while (correctPos == false);

        Transform reference = (boundsOnMC ? UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform : projectileOwner.owner.transform);
        if (projectileOwner.emitterFaceMCAtStart)
        {
            Vector3 forward = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - projectileOwner.transform.position;
            // Stores the angular offset between the current facing and facing the player. After
            // the move, the projectile is re-aimed at the player with that same offset kept.
            Vector3 deltaAngle = Quaternion.LookRotation(forward).eulerAngles - projectileOwner.transform.eulerAngles;

            projectileOwner.transform.position = projectileOwner.owner.transform.TransformPoint(pos) - projectileOwner.owner.transform.position + reference.position;
            forward = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - projectileOwner.transform.position;
            // Orientation should be MC
            projectileOwner.transform.eulerAngles = Quaternion.LookRotation(forward).eulerAngles + deltaAngle;
        }
        else
        {
            projectileOwner.transform.position = projectileOwner.owner.transform.TransformPoint(pos) - projectileOwner.owner.transform.position + reference.position;
        }

        if (magnetTime > 0)
        {
            target = reference;
            lastPosition = target.position;
            rtMagnetTime = magnetTime;
        }
        else
        {
            rtMagnetTime = 0;
        }
    }

    void FixedUpdate()
    {
        if (rtMagnetTime > 0)
        {
            // Adds the anchor's movement since the last step to the rigidbody, so the projectile
            // travels with the player or owner until rtMagnetTime runs out.
            projectileOwner.mRigidbody.position += (target.position - lastPosition);
            lastPosition = target.position;
            rtMagnetTime -= Time.fixedDeltaTime;
        }
    }
}
