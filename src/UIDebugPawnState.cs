/*
 * Prints the current state of the player and boss pawns in the arena every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDebugPawnState : MonoBehaviour {

    private Text text;

    private PlayerPawn playerPawn;
    private AIPawn aiPawn;

	private void Awake () {
        text = GetComponent<Text>();
    }

    private void Start()
    {
        // The pawns are looked up once here; pawns spawned later are not picked up.
        playerPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
        aiPawn = UnitySingleton<PawnManager>.Instance.GetBossPawn( GameState.Arena );
    }
	
	private void Update ()
    {
        // Unity's bool test also treats a destroyed pawn as missing, which prints an empty string.
        string playerAction = playerPawn ? playerPawn.pawnStateController.currentState.ToString() : string.Empty;
        string aiAction = aiPawn ? aiPawn.pawnStateController.currentState.ToString() : string.Empty;

        text.text = string.Format("mc pawn state: {0}\nnpc pawn state: {1}", playerAction, aiAction);
    }
}
