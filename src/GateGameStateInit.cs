/*
 * Snaps the GateController on the same object open or closed, according to activate, whenever the
 * game switches to the one configured state. A None setting or a missing controller disables this.
 */
using UnityEngine;

public class GateGameStateInit : MonoBehaviour
{
    private GateController gateController;
    
    public bool activate = false;
    public GameState gameState;

    private void Awake()
    {
        gateController = gameObject.GetComponent<GateController>();
    }

    private void OnEnable()
    {
        // The subscription lasts only while the component is enabled, so a disabled object ignores
        // state changes.
        GameEventManager.OnChangeGameState += OnChangeGameState;
    }

    private void OnDisable()
    {
        GameEventManager.OnChangeGameState -= OnChangeGameState;
    }

    private void OnChangeGameState(GameState previousGameState, GameState nextGameState)
    {
        if (gateController == null)
            return;
        
        if (gameState == GameState.None)
            return;

        if (nextGameState == gameState)
        {
            gateController.TriggerInit(activate);
        }
    }
}
