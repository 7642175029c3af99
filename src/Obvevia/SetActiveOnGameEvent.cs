/*
 * Two components that toggle a list of GameObjects in response to GameEventManager events.
 * SetActiveOnGameReset applies one fixed active state on every game reset. SetActiveOnGameState
 * activates on one state and deactivates on another.
 */
using UnityEngine;

namespace Obvevia
{
    public class SetActiveOnGameReset : MonoBehaviour
    {
        public bool activeState;
        public GameObject[] gameObjects;

        /// <summary>
        /// The subscription lasts from Awake to OnDestroy, so resets are still handled while this
        /// component is disabled or its object is inactive.
        /// </summary>
        void Awake()
        {
            // Removing the handler before adding it keeps it from being registered twice.
            GameEventManager.OnGameReset -= OnGameReset;
            GameEventManager.OnGameReset += OnGameReset;
        }
        void OnDestroy()
        {
            GameEventManager.OnGameReset -= OnGameReset;
        }

        void OnGameReset()
        {
            for (int i = 0; i < gameObjects.Length; i++)
            {
                gameObjects[i].SetActive(activeState);
            }
        }
    }


    /// <summary>
    /// Shows or hides the listed objects when the game enters the chosen states; None disables
    /// either trigger.
    /// </summary>
    public class SetActiveOnGameState : MonoBehaviour
    {
        public GameState activeOnGameState;
        public GameState deactiveOnGameState;
        public GameObject[] gameObjects;

        void OnEnable()
        {
            // It listens only while enabled; if this object is in its own list and gets
            // deactivated, it no longer hears state changes and cannot reactivate itself.
            GameEventManager.OnChangeGameState += OnChangeGameState;
        }
        void OnDisable()
        {
            GameEventManager.OnChangeGameState -= OnChangeGameState;
        }

        void OnChangeGameState(GameState previousGameState, GameState nextGameState)
        {
            // dont activate if game state GameState.None
            if (nextGameState == activeOnGameState && activeOnGameState != GameState.None)
                Activate(true);
            
            // The two checks are independent: if both fields name the same state, activation runs
            // first and then deactivation, so the objects end up inactive.
            if (nextGameState == deactiveOnGameState && deactiveOnGameState != GameState.None)
                Activate(false);
        }

        void Activate(bool value)
        {
            for (int i = 0; i < gameObjects.Length; i++)
            {
                gameObjects[i].SetActive(value);
            }
        }
    }
}
