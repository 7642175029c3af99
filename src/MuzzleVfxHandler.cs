/*
 * Replays the child effect objects of a muzzle when its owning Pawn fires, listening to the global
 * OnShootProjectile event only while enabled. An instance with forCharge set reacts only to
 * charged shots and others only to uncharged ones; the charge variant also pins itself each frame
 * to a stored world pose that is re-captured at its local origin on every charged shot.
 */
using UnityEngine;

public class MuzzleVfxHandler : MonoBehaviour
{
    public bool forCharge;
    private Vector3 worldPosition { get; set; }
    private Quaternion worldRotation { get; set; }
    private Pawn pawnOwner { get; set; }

    void Start()
    {
        GetTransform();
        // OnShootProjectile dereferences this, so a Pawn must exist among the parents.
        pawnOwner = GetComponentInParent<Pawn>();
    }

    void OnEnable()
    {
        GameEventManager.OnShootProjectile += OnShootProjectile;
    }

    void OnDisable()
    {
        GameEventManager.OnShootProjectile -= OnShootProjectile;
    }

    void OnDestroy()
    {

    }

    void Update()
    {
        // Restoring the stored world pose every frame keeps a charge effect where it was captured
        // instead of letting it follow its moving parent.
        if (forCharge)
        {
            SetTransform();
        }
    }

    private void OnShootProjectile(GameObject owner, bool isCharged)
    {
        if (owner == pawnOwner.gameObject && isCharged == forCharge)
        {
            if (forCharge)
            {
                // Snaps back to the parent's origin first, so the new captured pose is the
                // muzzle's current one.
                ResetLocalPosition();
                GetTransform();
            }
            TriggerEffect();
        }
    }

    private void TriggerEffect()
    {
        // Turning each child off and on again restarts its effects from the beginning.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
            child.gameObject.SetActive(true);
        }
    }

    private void ResetLocalPosition()
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    private void GetTransform()
    {
        worldPosition = transform.position;
        worldRotation = transform.rotation;
    }

    private void SetTransform()
    {
        transform.position = worldPosition;
        transform.rotation = worldRotation;
    }
}
