/*
 * Asks for a change to the chosen game state each time this object is enabled, unless that state
 * is None.
 */
using UnityEngine;

public class GameStateEnabler : MonoBehaviour
{
    public GameState gameStateToTrigger;

	void OnEnable()
    {
        if(gameStateToTrigger != GameState.None)
        {
            GameEventManager.RequestChangeGameState(gameStateToTrigger);
        }
    }
}
