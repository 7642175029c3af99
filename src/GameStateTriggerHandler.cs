/*
 * Changes the game state when a player-tagged collider enters this trigger, optionally only while
 * the game is in one given state. Entry only sets a flag, and the change runs in the next Update.
 */
using UnityEngine;

public class GameStateTriggerHandler : MonoBehaviour
{
    public GameState specificFromGameState;
	public GameState gameStateToTrigger = GameState.Arena;
    bool triggered;
    
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag(NORRELIAStrings.tagPlayer)
            && (specificFromGameState == GameState.None || specificFromGameState == UnitySingleton<GameManager>.Instance.gameState))
            {
                triggered =  true;
            }
    }

    void Update()
    {
        if (triggered)
        {
            triggered = false;
        	Execute();
        }
    }

    void Execute()
    {
        // In this case the level ends and the object stays active. Otherwise the state change is
        // requested and the object deactivates, so it fires once.
        if (Tweakables.instance.buildParameters.includeAvengerInStory && gameStateToTrigger == GameState.FreeWorldCutsceneTakeOff)
        {
            UnitySingleton<GameManager>.Instance.LevelEnd();
        }
        else
        {
		    GameEventManager.RequestChangeGameState(gameStateToTrigger);
		    gameObject.SetActive (false);
        }
	}
}
