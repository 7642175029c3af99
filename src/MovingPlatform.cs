/*
 * Answers navigation queries for a platform whose navmesh lives on a separate baked copy. A world
 * position is expressed in this transform's local space, re-expressed in bakedPlatform's space,
 * sampled or path-found there with Unity's NavMesh, then mapped back the same way.
 * IsPositionOnPlatform builds on SamplePosition, and MovingPlatformManager uses both. GetPath
 * returns corners already in this platform's world space. The last SamplePosition call stores its
 * intermediate points for OnDrawGizmos.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
[System.Serializable]
public class MovingPlatform : MonoBehaviour {
    public BakedPlatform bakedPlatform;
    public Vector3 defaultEulerAngles;

    public MovingPlatform[] linkedPlatforms;

    Vector3 MPLocalPosition;
    Vector3 BPLocalPosition;
    Vector3 BPWorldPosition;
    Vector3 MPResultPosition;

    Vector3 _gizmosSourcePosition;
    Vector3 _gizmosWorldBakedPosition;
    Vector3 _gizmoshitPosition;
    Vector3 _gizmosResultPosition;

    /// <summary>
    /// True only when sampling succeeds and the hit lies within 0.05 of the source, measured with
    /// Helper.GetFlatVectorBetweenPoints. A position that only snaps onto the platform from farther
    /// away counts as off it.
    /// </summary>
    public bool IsPositionOnPlatform(Vector3 sourcePosition, float maxDistance, int layer = -1) {
        NavMeshHit hit;
        if (SamplePosition(sourcePosition, out hit, maxDistance, layer)) {
            float dist = Helper.GetFlatVectorBetweenPoints(sourcePosition, hit.position).magnitude;
            if (dist <= 0.05f)
                return true;
            return false;
        }
        return false;
    }

    /// <summary>
    /// Returns false without sampling when the mapped point is outside bakedPlatform.bounds. It
    /// returns false again when the adjusted hit falls outside them, so no hit comes from navmesh
    /// beyond the baked copy's bounds.
    /// </summary>
    public bool SamplePosition (Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int layer = -1, bool keepOriginalHeight = true) {
        Vector3 localPosition = transform.InverseTransformPoint(sourcePosition);
        Vector3 worldPositionOnBakedPlatform = bakedPlatform.transform.TransformPoint(localPosition);

        _gizmosSourcePosition = sourcePosition;
        _gizmosWorldBakedPosition = worldPositionOnBakedPlatform;

        if (!bakedPlatform.bounds.Contains(worldPositionOnBakedPlatform)) {
            hit = new NavMeshHit();
            return false;
        }

        if (NavMesh.SamplePosition(worldPositionOnBakedPlatform, out hit, maxDistance, layer)) {
            // Keeps the mapped query height instead of the navmesh height; SnapPositionOnNavmesh
            // passes false to take the navmesh height.
            if (keepOriginalHeight) {
                hit.position = new Vector3(hit.position.x, worldPositionOnBakedPlatform.y, hit.position.z);
            }

            _gizmoshitPosition = hit.position;

            if (!bakedPlatform.bounds.Contains(hit.position)) {
                hit = new NavMeshHit();
                return false;
            }

            // Reverses the mapping above, from the baked copy's local space back to this
            // platform's world space.
            localPosition = bakedPlatform.transform.InverseTransformPoint(hit.position);
            hit.position = this.transform.TransformPoint(localPosition);
            _gizmosResultPosition = hit.position;
            return true;
        }
        return false;
    }



    public Vector3[] GetPath(Vector3 start, Vector3 end, Pawn pawn) {
        NavMeshPath path = new NavMeshPath();
        Vector3[] returnVector = null;
        Vector3 localStart = transform.InverseTransformPoint(start);
        Vector3 localEnd = transform.InverseTransformPoint(end);
        Vector3 startBakedPosition = bakedPlatform.transform.TransformPoint(localStart);
        Vector3 endBakedPosition = bakedPlatform.transform.TransformPoint(localEnd);

        // Uses the pawn's agent area mask. When no path is found the method returns null, which
        // PathNavigationManager.OnAutoMoveStart treats as a failed attempt.
        if (NavMesh.CalculatePath(startBakedPosition, endBakedPosition, pawn.navMeshAgent.areaMask, path)) {

            returnVector = new Vector3[path.corners.Length];
            for (int i = 0; i < returnVector.Length; i++) {
                returnVector[i] = bakedPlatform.transform.InverseTransformPoint(path.corners[i]);
                returnVector[i] = this.transform.TransformPoint(returnVector[i]);
            }
        }
        return returnVector;
    }

    void OnDrawGizmos() {
        // Debug spheres are drawn only when the logger filter includes the MovingPlatformManager
        // flag and a sample has run. Red marks the query, green its baked-copy point, blue the
        // sampled hit and cyan the mapped result.
        if ((Tweakables.instance.loggerSettings.logFilter & ELogType.MovingPlatformManager) == (ELogType)0)
            return;
        if (_gizmosWorldBakedPosition != Vector3.zero) {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(_gizmosSourcePosition, 0.1f);

            Gizmos.color = Color.green;
            Gizmos.DrawSphere(_gizmosWorldBakedPosition, 0.1f);

            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(_gizmoshitPosition, 0.1f);

            Gizmos.color = Color.cyan;
            Gizmos.DrawSphere(_gizmosResultPosition, 0.1f);
        }
    }


    void OnDrawGizmosSelected() {
        var r = GetComponent<Renderer>();
        if (r != null) {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(transform.position, 0.1f);
            // Outlines the renderer's bounds size centred on the transform position.
            Gizmos.DrawWireCube(transform.position, r.bounds.size);
        }
    }
}
