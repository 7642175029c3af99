/*
 * Pushes the player out of a horizontal circle around a repulsion point, placing the player on its
 * edge when inside, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Boss")]
    public class PMMoveMCAway : FsmStateAction
    {
        public bool useGameObjectRepulsionPoint;
        public Vector3 vectorRepulsionPoint;
        public GameObject gameObjectModel;
        public float repulsionRadius = 2f;

        public override void OnEnter()
        {
            Vector3 repPos = useGameObjectRepulsionPoint ? gameObjectModel.transform.position : vectorRepulsionPoint;
            PlayerPawn pawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(UnitySingleton<GameManager>.Instance.gameState);
            Vector3 toPawn = pawn.transform.position - repPos;
            toPawn.y = 0f;
            float sqrDist = toPawn.sqrMagnitude;
            // Squared distances avoid a square root. For example, with point (0,0,0), player
            // (1,0,0) and radius 2, 1 < 4, so the player moves to (2,0,0).
            if (sqrDist < Helper.Square(repulsionRadius))
            {
                Vector3 dir = Vector3.forward;
                // A player exactly on the point has no direction, so world forward is used.
                if (sqrDist > 0f)
                {
                    dir = toPawn.normalized;
                }
                pawn.transform.position = repPos + (dir * repulsionRadius);
            }
            this.Finish();
        }
    }
}
