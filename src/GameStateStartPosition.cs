/*
 * On a change to the chosen game state, moves either a scene object or the arena player or boss
 * onto this transform's position and rotation. It subscribes to the change event in Awake and
 * unsubscribes in OnDestroy.
 */
using UnityEngine;

public class GameStateStartPosition : MonoBehaviour
{
    /// <summary>
    /// Picks what gets moved: the target field, or the player or boss pawn that PawnManager
    /// returns.
    /// </summary>
    public enum ObjectType
    {
        Target,
        Player,
        Boss
    }

    //----------------------------------------------------------------------------------
    // Variables
    //----------------------------------------------------------------------------------
    public GameState    activeGameState;
    public ObjectType   objectType;
    public GameObject   target;

    //----------------------------------------------------------------------------------
    // Functions
    //----------------------------------------------------------------------------------
    void Awake()
    {
        GameEventManager.OnChangeGameState += OnChangeGameState;
    }

    void OnDestroy()
    {
        GameEventManager.OnChangeGameState -= OnChangeGameState;
    }

    void OnChangeGameState(GameState previousGameState, GameState nextGameState)
    {
        // Only the state being entered counts, so the object is placed once each time
        // activeGameState begins.
        if(nextGameState == activeGameState)
        {
            SetPosition();
        }
    }

    void SetPosition()
    {
        GameObject go = null;
        switch(objectType)
        {
        case ObjectType.Target:
            {
                go = target;
                break;
            }
        case ObjectType.Player:
            {
                // Both the player and the boss are always looked up for the Arena state, whatever
                // activeGameState is.
                go = UnitySingleton<PawnManager>.Instance.GetPlayerGameObject(GameState.Arena);
                break;
            }
        case ObjectType.Boss:
            {
                go = UnitySingleton<PawnManager>.Instance.GetBossGameObject(GameState.Arena);
                break;
            }
        }

        // A missing object, such as an unset target or no pawn, leaves the scene unchanged.
        if (go)
        {
            go.transform.position = transform.position;
            go.transform.rotation = transform.rotation;
        }
    }
}
