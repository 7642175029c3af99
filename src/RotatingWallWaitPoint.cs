/*
 * Trigger volume that, when the player enters, becomes the wait point shared by all RotatingWall
 * instances and switches its collider off so it fires once. Game reset turns the collider back on
 * so the point can fire again.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class RotatingWallWaitPoint : MonoBehaviour
{
    //----------------------------------------------------------------------------------
    // Variables
    //----------------------------------------------------------------------------------
    public RotatingWall assignedWall;

    //Components
    Collider triggerCollider;

    void Awake()
    {
        triggerCollider = this.GetComponent<Collider>();
        // The collider is forced to be a trigger whatever the inspector says, so OnTriggerEnter is
        // called.
        triggerCollider.isTrigger = true;
        GameEventManager.OnGameReset += OnGameReset;
    }

    void OnDestroy()
    {
        GameEventManager.OnGameReset -= OnGameReset;
    }

    void OnTriggerEnter(Collider other)
    {
        // Only objects tagged as the player set the wait point.
        if (other.CompareTag(NORRELIAStrings.tagPlayer))
        {
            RotatingWall.currentWaitPoint = this;
            // Disabling the collider makes this a single-shot trigger until the next game reset.
            triggerCollider.enabled = false;
        }
    }

    void OnGameReset()
    {
        triggerCollider.enabled = true;
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = (RotatingWall.currentWaitPoint == this) ? Color.red : Color.green;
        Gizmos.DrawSphere(transform.position, 1f);
    }
}
