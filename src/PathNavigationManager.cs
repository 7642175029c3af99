/*
 * Produces an auto-move direction for a pawn along a BezierSpline on the same object. Each
 * GetPathDirection call that isn't suspended first runs OnAutoMoveStart. That method picks a
 * target time on the spline: from the first registered AlternativePath containing the pawn, or
 * else the closest time. When the pawn is farther than 0.4 from that target, it tries to compute a
 * navmesh path toward a point ahead on the spline and stores the corners in _pathToSpline.
 * GetPathDirection then steers along those corners or straight toward the spline.
 * PMSetPlayerPathGuideState sets the static pending flag, which suspends guidance; game reset and
 * game state changes clear it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(BezierSpline))]
public class PathNavigationManager : UnitySingleton<PathNavigationManager> {
    public PathMarker[] pathMarkers;

    BezierSpline _spline;
    public float rotationSpeed = 180.0f;
    public float uTurnHalfAngle = 90f; //pawn turn backwards when spline direcion differ more than uTurnHalfAngle respect of the pawn forward

    public static bool pending = false;

    private Vector3[] _pathToSpline;
    private bool _followCalculatedPath;
    private int _cornerIndex = 0;

    //////////////////////////////////////////////////////////
    ///ALTERNATIVE PATH
    private List<AlternativePath> alternativePaths;

    [Serializable]
    public class PathMarker {
        [Range(0.0f, 1.0f)]
        public float time;
        [MovingPlatform]
        public MovingPlatform owner;
    }

    public override void Init() {
        base.Init();
        _spline = GetComponent<BezierSpline>();
        if (pathMarkers != null && pathMarkers.Length > 0) {
            // Sorts markers by ascending time.
            Array.Sort(pathMarkers, (x, y) => {
                return Comparer<float>.Default.Compare(x.time, y.time);
            });
        }
        // Alternative paths register through SubscribeAlternativePath, which needs this list to
        // exist; Init replaces it, dropping any earlier registrations.
        alternativePaths = new List<AlternativePath>();
        pending = false;
        GameEventManager.OnGameReset += OnGameReset;
        GameEventManager.OnChangeGameState += OnChangeGameState;

    }

    void OnDestroy() {
        GameEventManager.OnGameReset -= OnGameReset;
        GameEventManager.OnChangeGameState -= OnChangeGameState;
    }

    private void OnGameReset() {
        pending = false;
    }
    private void OnChangeGameState(GameState previous, GameState current) {
        pending = false;
    }

    #region getPathDirection
    public Vector3 GetPathDirection(Pawn pawn, float speed) {
        // A zero vector means no guidance: pending is set or the spline is invalid.
        if (pending || !_spline.isValid) {
            return Vector3.zero;
        }

        OnAutoMoveStart(pawn);

        if (_followCalculatedPath) {           
            // Steers toward corner 1, the first corner after the path's start point.
            _cornerIndex = 1;
            Vector3 seekPoint = _pathToSpline[_cornerIndex];

            Vector3 toCornerVector = seekPoint - pawn.transform.position;
            Vector3 flatToCornerVector = toCornerVector;
            float d = flatToCornerVector.magnitude;
            // Within 0.4 of the corner the index advances, and following stops once the index
            // passes the last corner.
            if (d <= 0.4f) {
                _cornerIndex++;
                if (_cornerIndex >= _pathToSpline.Length)
                    _followCalculatedPath = false;
            }
            // At uTurnHalfAngle or more off the pawn's forward, the raw direction is returned so
            // the pawn can turn sharply. Smaller angles go through Helper.GetAimDirection with
            // rotationSpeed.
            if (Vector3.Angle(flatToCornerVector, pawn.transform.forward) >= uTurnHalfAngle)
                return flatToCornerVector.normalized;

            return Helper.GetAimDirection(pawn.transform.position, seekPoint, pawn.transform.forward * speed, speed, rotationSpeed);
        }

        float nextPointTime = _spline.ClosestTimeOnBezier(pawn.transform.position);
        // Aims at the closest spline point pushed along the spline direction, so the pawn moves
        // along the curve instead of only toward it.
        Vector3 nextSplinePoint = _spline.GetPoint(nextPointTime) + _spline.GetDirection(nextPointTime);

        return (nextSplinePoint - pawn.transform.position).normalized;
    }
    #endregion

    #region autoMoveMethods
    public void OnAutoMoveStart(Pawn pawn) {
        if (!_spline.isValid)
            return;

        float pathDestinationT = GetAlternativePathDestination(pawn.transform.position);
        // -1 is the sentinel meaning no alternative path contains the pawn.
        if (pathDestinationT == -1f) {
            pathDestinationT = _spline.ClosestTimeOnBezier(pawn.transform.position);
        }

        Vector3 pathDestination = _spline.GetPoint(pathDestinationT);
        Vector3 toDestinationVector = pawn.transform.InverseTransformPoint(pathDestination);
        toDestinationVector.y = 0f; //to remove any y difference introduced by player pace jump and such things.

        //if not 'near' to destination goal.
        //plus checking by any chance stupid input are being passed, by checking epsilon instead of 0
        if (toDestinationVector.magnitude > 0.4f) {
            // Look-ahead marker: the spline time nearest a point 3 units beyond the destination
            // along the spline direction. The gap to the destination time is cut into five steps,
            // and each failed attempt moves the marker one step back toward the destination.
            // Example: destination 0.40 and marker 0.50 give steps of 0.02, so targets 0.50, 0.48,
            // 0.46, 0.44 and 0.42 are tried.
            float samplingSplitMarkerT = _spline.ClosestTimeOnBezier(pathDestination + _spline.GetDirection(pathDestinationT) * 3.0f);
            //divide spline to sampled
            int samplingSplitCount = 5;
            int currentSplitIndex = 0;
            float samplingSplitStepT = Mathf.Abs(samplingSplitMarkerT - pathDestinationT) / samplingSplitCount;
            //use pathDestination position if the baked area is the same for all the spline path
            if (pawn.currentPlatform != null) {
                _followCalculatedPath = true;
                _cornerIndex = 0;

                // Paths on a platform are attempted only when the destination itself is on that
                // platform within 1 unit.
                if (!pawn.currentPlatform.IsPositionOnPlatform(pathDestination, 1f, (int)pawn.navMeshAgent.areaMask)) {
                    _followCalculatedPath = false;
                    return;
                }

                //attempt to retrieve a valid path:
                do {
                    _pathToSpline = pawn.currentPlatform.GetPath(pawn.transform.position, _spline.GetPoint(samplingSplitMarkerT), pawn);
                    samplingSplitMarkerT = Mathf.MoveTowards(samplingSplitMarkerT, pathDestinationT, samplingSplitStepT);
                    currentSplitIndex++;
                } while (_pathToSpline == null && currentSplitIndex < samplingSplitCount); //try if path is found from d, or from a mid step across the entire path

                if (_pathToSpline != null && _pathToSpline.Length > 0) {
                    // A single-corner path gives nothing to steer toward, so following is turned
                    // off.
                    if (_pathToSpline.Length == 1) {
                        _followCalculatedPath = false;
                    }
                }
                else {
                    _followCalculatedPath = false;
                }
            }
            //if pathDestination is on different platforms, then a normal calculation path suffice
            else {
                NavMeshPath path = new NavMeshPath();
                bool found = false;
                do {
                    found = NavMesh.CalculatePath(pawn.transform.position, _spline.GetPoint(samplingSplitMarkerT), pawn.navMeshAgent.areaMask, path);
                    samplingSplitMarkerT = Mathf.MoveTowards(samplingSplitMarkerT, pathDestinationT, samplingSplitStepT);
                    currentSplitIndex++;
                }
                while (!found && currentSplitIndex < samplingSplitCount);
                if (!found) {
                    _followCalculatedPath = false;
                }
                else {
                    _followCalculatedPath = true;
                    _cornerIndex = 0;
                    // Off a platform the navmesh corners are already in world space and are copied
                    // as they are.
                    _pathToSpline = new Vector3[path.corners.Length];
                    for (int i = 0; i < path.corners.Length; i++) {
                        _pathToSpline[i] = path.corners[i];
                    }
                }
            }
        } else {
            _followCalculatedPath = false;
        }
    }
    #endregion

    #region alternativePath
    public void SubscribeAlternativePath(AlternativePath altPath) {
        this.alternativePaths.Add(altPath);
    }

    public void ResetAlternativePath() {
        foreach (AlternativePath altPath in alternativePaths) {
            // Clearing Triggered means each path with UseTriggerArea must be entered through its
            // trigger box again before it matches.
            altPath.Triggered = false;
        }
    }

    private float GetAlternativePathDestination(Vector3 position) {
        // The first path in registration order whose Contains is true wins. Contains also updates
        // that path's Triggered flag, and paths after the first match aren't queried on that call.
        for (int i = 0; i < alternativePaths.Count; i++) {
            if (alternativePaths[i].Contains(position)) {
                return alternativePaths[i].pathDestination;
            }
        }
        return -1f;
    }
    #endregion
}
