/*
 * Defines a box region that, while a position lies inside it, supplies a fixed spline time
 * (pathDestination) to PathNavigationManager. Each instance registers with that manager through
 * SubscribeAlternativePath in Start, and the manager calls Contains on the registered paths in
 * order. With UseTriggerArea set, a position first enters through a separate trigger box sized by
 * triggerSize; after that the Triggered flag switches the test to the inherited box until the
 * position leaves it. PathNavigationManager.ResetAlternativePath clears the flag. OnDrawGizmos
 * adds the trigger box outline to the inherited drawing.
 */
using UnityEngine;

public class AlternativePath : TransformBoxCollider {

    [SerializeField]
    protected Vector3 _triggerSize;
    [SerializeField]
    protected Vector3 _halfTriggerSize;

    //trigger size is useful when path are not baked all over (i.e. platform area are not navmesh surface)
    public Vector3 triggerSize {
        get { return _triggerSize; }
        set {
            _triggerSize = value;
            // Example: triggerSize (4, 2, 6) gives half extents (2, 1, 3), so a local point (1.5,
            // 0, -2.9) lies inside the trigger box.
            _halfTriggerSize = new Vector3(_triggerSize.x * 0.5f, _triggerSize.y * 0.5f, _triggerSize.z * 0.5f);
        }
    }
    public Vector3 halfTriggerSize {
        get { return _halfTriggerSize; }
    }
    //force the sampling position to be the pathDestination below
    public bool UseTriggerArea;
    public float pathDestination;

    public bool Triggered = false;

    protected override void Start() {
        UnitySingleton<PathNavigationManager>.Instance.SubscribeAlternativePath(this);
    }

    // Check if a point is contained by this trigger box transform
    public override bool Contains(Vector3 position) {
        // get the point on the local coord.
        if (UseTriggerArea) {
            Vector3 localPos = transform.InverseTransformPoint(position);
            // Once triggered, the inherited box decides membership instead. The trigger box only
            // starts the region, and the position stays inside until it leaves the inherited box.
            if (Triggered)
            {
                Triggered = base.Contains(position);
                return Triggered;
            }
            // Axis-aligned test in this transform's local space; points exactly on a face count as
            // inside.
            Triggered = (-_halfTriggerSize.x <= localPos.x && localPos.x <= _halfTriggerSize.x) &&
              (-_halfTriggerSize.y <= localPos.y && localPos.y <= _halfTriggerSize.y) &&
              (-_halfTriggerSize.z <= localPos.z && localPos.z <= +_halfTriggerSize.z);
            return Triggered;
        }
        return base.Contains(position);
    }

    protected override void OnDrawGizmos() {
        base.OnDrawGizmos();
        if (UseTriggerArea) {
            if (!gameObject.activeInHierarchy)
                return;

            // Define corners
            Vector3 p1 = transform.position + transform.right * _halfTriggerSize.x + transform.up * _halfTriggerSize.y + transform.forward * _halfTriggerSize.z;
            // Each corner is the position offset by plus or minus each half extent along the
            // transform's right, up and forward axes.
            Vector3 p2 = transform.position + transform.right * _halfTriggerSize.x + transform.up * _halfTriggerSize.y - transform.forward * _halfTriggerSize.z;
            Vector3 p3 = transform.position + transform.right * _halfTriggerSize.x - transform.up * _halfTriggerSize.y + transform.forward * _halfTriggerSize.z;
            Vector3 p4 = transform.position + transform.right * _halfTriggerSize.x - transform.up * _halfTriggerSize.y - transform.forward * _halfTriggerSize.z;
            Vector3 p5 = transform.position - transform.right * _halfTriggerSize.x + transform.up * _halfTriggerSize.y + transform.forward * _halfTriggerSize.z;
            Vector3 p6 = transform.position - transform.right * _halfTriggerSize.x + transform.up * _halfTriggerSize.y - transform.forward * _halfTriggerSize.z;
            Vector3 p7 = transform.position - transform.right * _halfTriggerSize.x - transform.up * _halfTriggerSize.y + transform.forward * _halfTriggerSize.z;
            Vector3 p8 = transform.position - transform.right * _halfTriggerSize.x - transform.up * _halfTriggerSize.y - transform.forward * _halfTriggerSize.z;

            //Draw box
            Gizmos.color = (enabled ? Color.green : Color.gray) * new Color(1f, 1f, 1f, 0.5f);
            // The twelve lines join every pair of corners that differ along one axis only,
            // outlining the box.
            Gizmos.DrawLine(p1, p2);
            Gizmos.DrawLine(p1, p5);
            Gizmos.DrawLine(p1, p3);
            Gizmos.DrawLine(p5, p6);
            Gizmos.DrawLine(p5, p7);
            Gizmos.DrawLine(p7, p8);
            Gizmos.DrawLine(p7, p3);
            Gizmos.DrawLine(p8, p6);
            Gizmos.DrawLine(p8, p4);
            Gizmos.DrawLine(p4, p2);
            Gizmos.DrawLine(p6, p2);
            Gizmos.DrawLine(p4, p3);
        }
    }
}
