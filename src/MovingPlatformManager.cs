/*
 * Chooses between plain navmesh sampling and MovingPlatform sampling for a pawn, tracking the
 * pawn's platform through pawn.currentPlatform. Init fills the static platforms array that
 * PlatformForPosition scans, so Init must run before any lookup; SnapPositionOnNavmesh builds its
 * own list for the length of the call. The nearest-point searches walk candidate points from 'end'
 * back toward 'start', along a line or along an arc around a pivot. They test each candidate with
 * SamplePosition, which can switch the pawn's current platform as a side effect.
 */
using UnityEngine;

/// <summary>
/// Attribute carrying a platform list and display strings; PathNavigationManager.PathMarker.owner
/// is tagged with it.
/// </summary>
public class MovingPlatformAttribute : PropertyAttribute {
    public string[] displayOptions;
    public System.Collections.Generic.List<MovingPlatform> platforms;
}

public static class MovingPlatformManager {
    const float BAKED_PLATFORM_Y_POS = -100f;
    const float MAX_BAKED_AREA_WIDTH = 100;

    public static int layer;
    public static MovingPlatform[] platforms;
    static Vector3 _nextBakedObjectPosition;
    static GameObject _bakedStartArea;
    static float _widthAreaCounter = 0f;
    static float _nextAreaLine = 0f;

    public static readonly string bakedPlatfStartAreaGOName = "BakedPlatformStartArea";

    public static void Init() {
        platforms = Helper.GetAllObjectsOfTypeInScene<MovingPlatform>().ToArray();
    }

    public static bool IsPositionOnNavMesh(Vector3 sourcePosition, float maxDistance, int layer = -1) {
        NavMeshHit hit;
        if (NavMesh.SamplePosition(sourcePosition, out hit, maxDistance, layer)) {
            // Exact x and z equality means the point already sits on the navmesh horizontally. Any
            // height difference is ignored, and a hit that moved sideways counts as off the
            // navmesh.
            return (hit.position.x == sourcePosition.x && hit.position.z == sourcePosition.z);
        }
        return false;
    }

    /// <summary>
    /// Returns the first platform in array order that reports the position as on it, skipping
    /// currentMP. It returns null when none matches or when only currentMP would.
    /// </summary>
    public static MovingPlatform PlatformForPosition(Vector3 sourcePosition, float maxDistance, MovingPlatform currentMP) {
        for (int i = 0; i < platforms.Length; i++) {
            if(currentMP == null || currentMP != platforms[i]) {
                if (platforms[i].IsPositionOnPlatform(sourcePosition, maxDistance)) {
                    return platforms[i];
                }
            }
        }
        return null;
    }

    public static MovingPlatform PlatformForPosition(Vector3 sourcePosition, float maxDistance, MovingPlatform currentMP, Vector3 secondPosition) {
        MovingPlatform firstResult = PlatformForPosition(sourcePosition, maxDistance, currentMP);
        if (firstResult != null) {
            return firstResult;
        }
        // Falls back to secondPosition only when sourcePosition matched no platform.
        return PlatformForPosition(secondPosition, maxDistance, currentMP);
    }

    #region nearestPointMethods

    public static readonly float nearestPointCheckRadius = 1.0f;
    public static readonly float nearestPointLastChanceCheckRadius = 15.0f;
    public static readonly float nearestCircularPointCheckRadius = 0.5f;
    public static readonly float snapPointCheckDistance = 10.0f;

    //always used when standing on a NavMesh, returns the nearest point to 'end' starting towards 'start' 
    public static Vector3 FindNearestPointFromEnd(Vector3 start, Vector3 end, Pawn pawn, bool environmentCollideTest, bool npcCollideTest, bool raycastTest, bool showDebug = false) {
        // Walks from end toward start in one-unit steps: normalizedDir has length 1, and the
        // counter grows by nearestPointCheckRadius, which is also 1. Example: start (0,0,0) and
        // end (0,0,3.5) give entireDistance 3.5, so the loop samples at z 3.5, 2.5, 1.5 and 0.5
        // before it ends.
        Vector3 direction = (start - end);
        Vector3 normalizedDir = direction.normalized;
        Vector3 sourcePosition = end;
        float traveledDistance = 0f;
        float entireDistance = direction.magnitude;
        NavMeshHit hit;
        Vector3 point0Capsule = Vector3.zero;
        Vector3 point1Capsule = Vector3.zero;
        float capsuleRadius = 0f;
        LayerMask collideLayerMask = 0;
        LayerMask raycastLayerMask = 0;
        if (environmentCollideTest) {
            // Masking with 31 keeps each shift in range, so an unknown layer name (-1) becomes bit
            // 31. OR-ing 1 adds layer 0.
            collideLayerMask |= 1 << (LayerMask.NameToLayer(NORRELIAStrings.layerFloor) & 31);
            collideLayerMask |= 1 << (LayerMask.NameToLayer(NORRELIAStrings.layerDodgeable) & 31);
            collideLayerMask |= 1 << (LayerMask.NameToLayer(NORRELIAStrings.layerBreakableGPE) & 31);
            collideLayerMask |= 1;
        }
        if (npcCollideTest) {
            collideLayerMask |= 1 << (LayerMask.NameToLayer(NORRELIAStrings.layerNPC) & 31);
        }
        if (raycastTest) {
            raycastLayerMask |= 1 << (LayerMask.NameToLayer(NORRELIAStrings.layerBreakableGPE) & 31);
            raycastLayerMask |= 1;
        }

        while (traveledDistance < entireDistance) {
            if (showDebug) {
                UnitySingleton<GizmosHelper>.Instance.DrawPersistentSphere(sourcePosition, nearestPointCheckRadius, Color.cyan);
            }
            if (SamplePosition(sourcePosition, out hit, pawn, nearestPointCheckRadius)) {
                bool isValid = true;
                if (environmentCollideTest || npcCollideTest) {
                    // Rejects a hit when the pawn capsule, placed there, overlaps the chosen
                    // layers.
                    pawn.pawnController.GetPawnCapsule(hit.position, out point0Capsule, out point1Capsule, out capsuleRadius);
                    if (Physics.CheckCapsule(point0Capsule, point1Capsule, capsuleRadius, collideLayerMask)) {
                        isValid = false;
                        if (showDebug) {
                            UnitySingleton<GizmosHelper>.Instance.DrawPersistantCapsule(point0Capsule, point1Capsule, capsuleRadius, Color.red);
                        }
                    }
                }
                if (isValid && raycastTest) {
                    // Line of sight is checked at half the controller height above start and above
                    // the hit, so low ground doesn't block the line.
                    Vector3 start_wc = start + pawn.transform.up * pawn.characterController.height * 0.5f;
                    Vector3 end_wc = hit.position + pawn.transform.up * pawn.characterController.height * 0.5f;
                    RaycastHit _hitInfo;
                    isValid = !Physics.Linecast(start_wc, end_wc, out _hitInfo, raycastLayerMask);

                    if (!isValid && showDebug) {
                        UnitySingleton<GizmosHelper>.Instance.DrawPersistentLine(start_wc, end_wc, Color.red);
                    }
                }
                if (isValid) {
                    if (showDebug) {
                        UnitySingleton<GizmosHelper>.Instance.DrawPersistantCapsule(point0Capsule, point1Capsule, capsuleRadius, Color.green);
                        UnitySingleton<GizmosHelper>.Instance.DrawPersistentSphere(hit.position, 0.15f, Color.magenta);
                    }
                    return hit.position;
                }
            }
            sourcePosition += normalizedDir;
            traveledDistance += nearestPointCheckRadius;
        }
        //case not found nearest navmesh hit position, try with 'start' position and greater sampling area.
        if (SamplePosition(start, out hit, pawn, nearestPointLastChanceCheckRadius)) {
            // This is the fallback when no step passed: a sample around start with the larger
            // 15-unit radius. If that also fails, start itself is returned below.
            return hit.position;
        }
        return start;
    }

    public static Vector3 FindNearestCircularPointFromEnd(Vector3 start, Vector3 end, Vector3 pivot, float radius, float sign, Pawn pawn, bool environmentCollideTest, bool showDebug) {
        // Converts the 0.5 step of arc length into an angle: for radius 2 this is 0.25 radians,
        // about 14.3 degrees. sign picks the direction of rotation.
        float traveledDistanceBeforeCheck = nearestCircularPointCheckRadius / radius; //in radians
        float deltaAngle = Mathf.Rad2Deg * traveledDistanceBeforeCheck;
        float angle = deltaAngle * -sign;

        float angleToBeTravelled = Helper.GetOrientedAngleDegrees(
            Helper.GetFlatVectorBetweenPoints(start, pivot),
            Helper.GetFlatVectorBetweenPoints(end, pivot));

        Vector3 sourcePosition = end;
        float traveledDistance = 0f;
        // Total arc length between start and end around pivot; each loop stops once it has stepped
        // this many units of arc.
        float entireDistance = Mathf.Abs(angleToBeTravelled * Mathf.Deg2Rad * radius);
        Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.up);
        NavMeshHit hit;
        if (environmentCollideTest) {
            Vector3 point0 = Vector3.zero;
            Vector3 point1 = Vector3.zero;
            Vector3 lastSafePosition;
            float capsuleRadius = 0f;
            LayerMask collideLayerMask = 0;
            Quaternion rotationInverted = Quaternion.AngleAxis(-angle, Vector3.up);
            collideLayerMask |= 1 << (LayerMask.NameToLayer(NORRELIAStrings.layerDodgeable) & 31);
            collideLayerMask |= 1 << (LayerMask.NameToLayer(NORRELIAStrings.layerBreakableGPE) & 31);
            collideLayerMask |= 1;

            // With the environment test the search starts at start, not end. It rotates away step
            // by step with the inverted rotation while the pawn capsule at the next candidate is
            // free. sourcePosition ends at the last free candidate, and lastSafePosition holds the
            // next, tested one. If the first step already collides, sourcePosition stays at start.
            sourcePosition = start;
            lastSafePosition = pivot + rotationInverted * Helper.GetFlatVectorBetweenPoints(pivot, sourcePosition);
            pawn.pawnController.GetPawnCapsule(lastSafePosition, out point0, out point1, out capsuleRadius);
            if (showDebug) {
                UnitySingleton<GizmosHelper>.Instance.DrawPersistentSphere(sourcePosition, capsuleRadius, Color.yellow);
            }
            while (!Physics.CheckCapsule(point0, point1, capsuleRadius, collideLayerMask) && traveledDistance < entireDistance) {
                sourcePosition = lastSafePosition;
                lastSafePosition = pivot + rotationInverted * Helper.GetFlatVectorBetweenPoints(pivot, sourcePosition);
                pawn.pawnController.GetPawnCapsule(lastSafePosition, out point0, out point1, out capsuleRadius);
                traveledDistance += nearestCircularPointCheckRadius;
                if (showDebug) {
                    UnitySingleton<GizmosHelper>.Instance.DrawPersistentSphere(sourcePosition, capsuleRadius, Color.yellow);
                }
            }
        }

        traveledDistance = 0f;
        // Second walk from sourcePosition in the opposite rotation; it returns the first candidate
        // that samples within 0.5 units.
        while (traveledDistance < entireDistance) {
            if (showDebug)
                UnitySingleton<GizmosHelper>.Instance.DrawPersistentSphere(sourcePosition, nearestCircularPointCheckRadius, Color.blue);

            if (SamplePosition(sourcePosition, out hit, pawn, nearestCircularPointCheckRadius)) {
                return hit.position;
            }
            sourcePosition = pivot + rotation * Helper.GetFlatVectorBetweenPoints(pivot, sourcePosition);
            traveledDistance += nearestCircularPointCheckRadius;
        }

        // This fallback samples start with the small 0.5 radius, unlike the 15-unit fallback of
        // the straight-line search, and returns start unchanged when that fails.
        if (SamplePosition(start, out hit, pawn, nearestCircularPointCheckRadius)) {
            return hit.position;
        }
        return start;
    }

    /// <summary>
    /// Resolves a sample for a pawn in this order: current platform, plain navmesh, another
    /// platform, then the current platform again. It writes pawn.currentPlatform when the pawn
    /// leaves for plain navmesh or moves onto another platform, so repeated calls during one search
    /// can change which platform later calls use.
    /// </summary>
    public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hitInfo, Pawn pawn, float maxDistance) {

        if (pawn.currentPlatform) {
            if (pawn.currentPlatform.IsPositionOnPlatform(sourcePosition, maxDistance, pawn.navMeshAgent.areaMask)) {
                // A hit on the current platform returns the source position itself with distance
                // 0, not the sampled point.
                hitInfo = new NavMeshHit();
                hitInfo.distance = 0f;
                hitInfo.hit = false;
                hitInfo.mask = pawn.navMeshAgent.areaMask;
                hitInfo.position = sourcePosition;
                return true;
            }
            else {
                if (IsPositionOnNavMesh(sourcePosition, maxDistance, pawn.navMeshAgent.areaMask)) {
                    pawn.currentPlatform = null;
                    return NavMesh.SamplePosition(sourcePosition, out hitInfo, maxDistance, pawn.navMeshAgent.areaMask);
                }

                // The platform lookup is raised by the controller's stepOffset and also tries the
                // pawn's own position. A platform slightly above the query, or under the pawn, is
                // still found.
                Vector3 samplePosition = sourcePosition + pawn.transform.up * pawn.characterController.stepOffset;
                var nextPlatform = PlatformForPosition(samplePosition, maxDistance, pawn.currentPlatform, pawn.transform.position);
                if (nextPlatform) {
                    pawn.currentPlatform = nextPlatform;
                    return nextPlatform.SamplePosition(sourcePosition, out hitInfo, maxDistance, pawn.navMeshAgent.areaMask);
                }
                // With no better candidate, the current platform is sampled anyway, which still
                // fails when the point maps outside its baked bounds.
                return pawn.currentPlatform.SamplePosition(sourcePosition, out hitInfo, maxDistance, pawn.navMeshAgent.areaMask);
            }
        }

        // Without a current platform, a platform found here becomes the pawn's platform; otherwise
        // the plain navmesh is sampled.
        Vector3 newSamplePosition = sourcePosition + pawn.transform.up * pawn.characterController.stepOffset;
        var newNextPlatform = PlatformForPosition(newSamplePosition, maxDistance, pawn.currentPlatform, pawn.transform.position);
        if (newNextPlatform) {
            pawn.currentPlatform = newNextPlatform;
            return newNextPlatform.SamplePosition(sourcePosition, out hitInfo, maxDistance, pawn.navMeshAgent.areaMask);
        }

        return NavMesh.SamplePosition(sourcePosition, out hitInfo, maxDistance, pawn.navMeshAgent.areaMask);
    }

    public static Vector3 SnapPositionOnNavmesh(Vector3 position) {
        NavMeshHit hitInfo;
        // Rebuilds the platform list for this call and restores the previous list on every exit.
        MovingPlatform[] previousPlatforms = platforms;
        platforms = Helper.GetAllObjectsOfTypeInScene<MovingPlatform>().ToArray();
        // Platforms are tried first, with all areas (-1) and the navmesh height instead of the
        // query height. The plain navmesh is the fallback, and the input position comes back
        // unchanged when neither finds a point within snapPointCheckDistance.
        MovingPlatform nextPlatform = PlatformForPosition(position, snapPointCheckDistance, null);
        if (nextPlatform != null) {
            if (nextPlatform.SamplePosition(position, out hitInfo, snapPointCheckDistance, -1, false)) {
                platforms = previousPlatforms;
                return hitInfo.position;
            }
            else if (NavMesh.SamplePosition(position, out hitInfo, snapPointCheckDistance, -1)) {
                platforms = previousPlatforms;
                return hitInfo.position;
            }
        }
        else if (NavMesh.SamplePosition(position, out hitInfo, snapPointCheckDistance, -1)) {
            platforms = previousPlatforms;
            return hitInfo.position;
        }
        platforms = previousPlatforms;
        return position;
    }

    #endregion

}
