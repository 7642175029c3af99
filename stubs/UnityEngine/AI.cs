// Stand-in for UnityEngine's navigation (NavMesh, agents, paths). The nav mesh is the open plane: every point is on it,
// a path is the straight line, and an agent walks it at its speed.
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
    // The game names these types in namespace UnityEngine (its Unity version kept them there); this namespace is only imported.
    internal static class NamespaceMarker { }
}

namespace UnityEngine
{
    public enum NavMeshPathStatus { PathComplete = 0, PathInvalid = 2 }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        static readonly List<string> areas = new List<string> { "Walkable", "Not Walkable", "Jump" };

        /// <summary>The index of a named area; a name not met before gets the next free index, as the project's areas had it.</summary>
        public static int GetAreaFromName(string areaName)
        {
            lock (areas)
            {
                int i = areas.IndexOf(areaName);
                if (i >= 0) return i;
                // Unity returns -1 for any name the project does not define, whereas this stub
                // adds the unknown name until 32 areas exist.
                if (areas.Count >= 32) return -1;
                areas.Add(areaName);
                return areas.Count - 1;
            }
        }

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // This stub always succeeds at the source point, whereas Unity returns false when no
            // nav mesh lies within maxDistance.
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, hit = true, mask = areaMask };
            return true;
        }

        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = targetPosition, distance = Vector3.Distance(sourcePosition, targetPosition), mask = areaMask };
            return false;
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }

    public sealed class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
    }

    public struct OffMeshLinkData
    {
        public Vector3 endPos { get; set; }
    }

    public class NavMeshAgent : Behaviour
    {
        NavMeshPath current = new NavMeshPath();
        [NonSerialized] int corner;
        [NonSerialized] bool stopped;
        [NonSerialized] Vector3 dest;

        public float speed { get; set; } = 3.5f;
        public int areaMask { get; set; } = NavMesh.AllAreas;
        public bool updateRotation { get; set; } = true;
        public Vector3 velocity { get; set; }
        public bool pathPending => false;
        public bool isOnNavMesh => isActiveAndEnabled;
        public bool isOnOffMeshLink => false;
        public OffMeshLinkData currentOffMeshLinkData => default(OffMeshLinkData);
        public bool hasPath => current.status != NavMeshPathStatus.PathInvalid && corner < current.corners.Length;
        public Vector3 steeringTarget => hasPath ? current.corners[corner] : transform.position;
        public Vector3 destination { get { return hasPath ? dest : transform.position; } set { SetDestination(value); } }
        public float remainingDistance
        {
            get
            {
                if (!hasPath) return 0f;
                float d = Vector3.Distance(transform.position, current.corners[corner]);
                for (int i = corner + 1; i < current.corners.Length; i++) d += Vector3.Distance(current.corners[i - 1], current.corners[i]);
                return d;
            }
        }

        static readonly List<NavMeshAgent> live = new List<NavMeshAgent>();

        static NavMeshAgent()
        {
            Engine.FrameHooks += () =>
            {
                live.RemoveAll(a => a.destroyed);
                foreach (var a in live.ToArray()) if (a.isActiveAndEnabled) a.Walk();
            };
            Engine.ResetHooks += () => live.Clear();
        }

        public NavMeshAgent() { live.Add(this); }

        readonly Dictionary<int, float> areaCosts = new Dictionary<int, float>();
        /// <summary>
        /// The costs are stored, but no path in this stub reads them, whereas Unity's pathfinding
        /// weighs each area by its cost.
        /// </summary>
        public void SetAreaCost(int areaIndex, float areaCost) => areaCosts[areaIndex] = areaCost;

        public NavMeshPath path
        {
            get { var p = new NavMeshPath { corners = hasPath ? Rest() : new Vector3[0], status = current.status }; return p; }
            set { SetPath(value); }
        }

        Vector3[] Rest()
        {
            var l = new List<Vector3> { transform.position };
            for (int i = corner; i < current.corners.Length; i++) l.Add(current.corners[i]);
            return l.ToArray();
        }

        public bool SetDestination(Vector3 target)
        {
            dest = target;
            var p = new NavMeshPath();
            NavMesh.CalculatePath(transform.position, target, areaMask, p);
            return SetPath(p);
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath p) => NavMesh.CalculatePath(transform.position, targetPosition, areaMask, p);

        public bool SetPath(NavMeshPath p)
        {
            if (p == null || p.corners.Length == 0) { ResetPath(); return false; }
            // A new path sets a stopped agent walking again.
            stopped = false;
            current = new NavMeshPath { corners = (Vector3[])p.corners.Clone(), status = p.status };
            corner = current.corners.Length > 1 ? 1 : 0;
            dest = current.corners[current.corners.Length - 1];
            return true;
        }

        public void ResetPath() { current = new NavMeshPath(); corner = 0; velocity = Vector3.zero; }
        public void Stop() { stopped = true; velocity = Vector3.zero; }
        public void Resume() => stopped = false;
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; ResetPath(); return true; }
        public void Move(Vector3 offset) => transform.position += offset;
        public void CompleteOffMeshLink() { }

        public bool SamplePathPosition(int areaMask, float maxDistance, out NavMeshHit hit)
        {
            Vector3 p = transform.position;
            float left = maxDistance;
            for (int i = corner; hasPath && i < current.corners.Length; i++)
            {
                float d = Vector3.Distance(p, current.corners[i]);
                if (d >= left) { p = Vector3.MoveTowards(p, current.corners[i], left); left = 0f; break; }
                left -= d; p = current.corners[i];
            }
            hit = new NavMeshHit { position = p, normal = Vector3.up, distance = maxDistance - left, mask = areaMask };
            return false;
        }

        // Walks the path at its speed, each frame after the scripts' Update, as the animators play.
        void Walk()
        {
            if (!hasPath) { velocity = Vector3.zero; return; }
            if (stopped) return;
            Vector3 from = transform.position, target = current.corners[corner];
            // The agent moves at full speed from the first frame and turns at once to face its
            // step, whereas Unity's agent speeds up and turns at its acceleration and
            // angularSpeed.
            Vector3 to = Vector3.MoveTowards(from, target, speed * Time.deltaTime);
            transform.position = to;
            velocity = Time.deltaTime > 0f ? (to - from) / Time.deltaTime : Vector3.zero;
            Vector3 flat = new Vector3(to.x - from.x, 0f, to.z - from.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(flat);
            if ((to - target).sqrMagnitude < 1e-6f) corner++;
        }
    }

    public class NavMeshObstacle : Behaviour { }

    public class OffMeshLink : Behaviour
    {
        public bool activated { get; set; } = true;
        public int area { get; set; }
    }
}
