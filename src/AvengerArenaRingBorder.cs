/*
 * Shows or hides the border of one ring and hides single pieces of it that block the camera's view
 * of the player or the boss. Activate enables the colliders and sets every animator's state, and
 * it allocates currentlyVisible, so it must run before Update reads that array. Each frame Update
 * tests one piece, the one at currentlyTestedPart, casting rays from the player and the boss
 * toward the camera. ringColliders and animators are matched by index, so piece i uses both
 * ringColliders[i] and animators[i].
 */
using UnityEngine;

public class AvengerArenaRingBorder : MonoBehaviour
{
    public AvengerArenaTile.EAvengerTileRing ring;

    public Collider[] ringColliders;
    public Animator[] animators;

    private bool[] currentlyVisible;
    private int currentlyTestedPart = 0;

    /// <summary>
    /// Layer mask: the raycasts only hit colliders on this layer.
    /// </summary>
    private int raycastTestLayer;

    private void Awake()
    {
        raycastTestLayer = LayerMask.GetMask(NORRELIAStrings.layerPawnOnly);
    }

    public void Activate(bool activate, bool immediately = false)
    {
        for(int i = 0; i < ringColliders.Length; i++)
        {
            ringColliders[i].enabled = activate;
        }

        // Reallocated on every call, which discards the hide state that Update set for single
        // pieces.
        currentlyVisible = new bool[animators.Length];
        for(int i = 0; i < animators.Length; i++)
        {
            // Normal speed for ring changes; Update uses speed 5 for faster hiding and showing of
            // single pieces.
            animators[i].speed = 1f;
            animators[i].SetBool(UnitySingleton<HashManager>.Instance.PAvengerArenaBorderActive, activate);
            currentlyVisible[i] = activate;
            if(immediately)
            {
                animators[i].SetTrigger(UnitySingleton<HashManager>.Instance.TAvengerArenaBorderReset);
            }
        }
    }

    void Update()
    {
        // The index advances only while the current piece's collider is enabled, so a disabled
        // border stays on the same piece.
        if(ringColliders[currentlyTestedPart].enabled && Camera.main != null && UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena) != null && UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena) != null)
        {
            Vector3 cameraPosition = Camera.main.transform.position;
            if(!currentlyVisible[currentlyTestedPart])
            {
                // A hidden piece is tested against a point one unit below the camera, so the rays
                // aim slightly lower while it is hidden.
                cameraPosition -= Vector3.up;
            }
            Vector3 playerPosition = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position + Vector3.forward * .5f;
            Vector3 bossPosition = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).transform.position + Vector3.forward * .5f;

            
            bool worldVisible = true;

            RaycastHit hit;
            if(Physics.Raycast(playerPosition, cameraPosition - playerPosition, out hit, 50f, raycastTestLayer) && hit.collider.gameObject == ringColliders[currentlyTestedPart].gameObject)
            {
                // The extra 1 in squared distance lets a hit just beyond the camera still count as
                // blocking.
                if((hit.point - playerPosition).sqrMagnitude <= (cameraPosition - playerPosition).sqrMagnitude + 1f)
                {
                    // this is the piece of ring that the raycast hit, and it's between the player and the camera
                    // thus, it is hidden so that it doesn't block line of sight
                    worldVisible = false;
                }
            }
            if(worldVisible && Physics.Raycast(bossPosition, cameraPosition - bossPosition, out hit, 50f, raycastTestLayer) && hit.collider.gameObject == ringColliders[currentlyTestedPart].gameObject)
            {
                if((hit.point - bossPosition).sqrMagnitude <= (cameraPosition - bossPosition).sqrMagnitude + 1f)
                {
                    // this is the piece of ring that the raycast hit, and it's between the boss and the camera
                    // thus, it is hidden so that it doesn't block line of sight
                    worldVisible = false;
                }
            }

            if(worldVisible != currentlyVisible[currentlyTestedPart])
            {
                currentlyVisible[currentlyTestedPart] = worldVisible;
                animators[currentlyTestedPart].speed = 5f;
                animators[currentlyTestedPart].SetBool(UnitySingleton<HashManager>.Instance.PAvengerArenaBorderActive, currentlyVisible[currentlyTestedPart]);
            }

            currentlyTestedPart++;
            // Wraps the round-robin index: with 4 pieces it goes 0, 1, 2, 3, 0.
            currentlyTestedPart = currentlyTestedPart % ringColliders.Length;
        }
    }
}
