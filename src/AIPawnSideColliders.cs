/*
 * Each frame, lengthens two side box colliders as the player pawn gets farther away and places
 * them mirrored left and right of this object. It then turns the object to face the player. Start
 * must run first, because it caches the player transform and the colliders that Update uses.
 */
using UnityEngine;

public class AIPawnSideColliders : MonoBehaviour
{
    public Transform leftColliderTransform;
    public Transform rightColliderTransform;
    public Transform bossColliderTransform;
    private BoxCollider leftBoxCollider;
    private BoxCollider rightBoxCollider;
    private Transform playerTransform;

    private void Start()
    {
        playerTransform = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(Helper.GetGameState(gameObject)).transform;
        bossBoxCollider = bossColliderTransform.GetComponent<BoxCollider>();
        leftBoxCollider = leftColliderTransform.GetComponent<BoxCollider>();
        rightBoxCollider = rightColliderTransform.GetComponent<BoxCollider>();
    }

    private void Update()
    {
        var distance = (playerTransform.position - transform.position).magnitude;
        // The box length grows by one unit for every five units of distance. For example, a player
        // 10 units away gives 3 + 10/5 = 5.
        var boxLength = 3.0f + (distance / 5.0f);
        var newSize = leftBoxCollider.size;
        newSize.x = boxLength;
        leftBoxCollider.size = newSize;
        rightBoxCollider.size = newSize;
        // Half the length plus 0.5 keeps each box's inner edge 0.5 units from the local origin.
        // With length 5, the centers sit at x = 3 and x = -3.
        var posZ = 0.5f + (boxLength / 2.0f);
        var newPos = new Vector3(posZ, 1, 0);
        rightBoxCollider.center = newPos;
        newPos.x *= -1;
        leftBoxCollider.center = newPos;
        transform.LookAt(playerTransform.position);
    }

    public BoxCollider bossBoxCollider { get; set; }
}
