/*
 * On each game state change, shows the listed GameObjects when the new state is in
 * activeOnGameStates and hides them when it is in deactiveOnGameStates.
 */
using UnityEngine;

namespace Obvevia {
    public class SetActiveOnMultipleGameState : MonoBehaviour {
        public GameState[] activeOnGameStates;
        public GameState[] deactiveOnGameStates;
        public GameObject[] gameObjects;

        void OnEnable()
        {
            GameEventManager.OnChangeGameState += OnChangeGameState;
        }

        void OnDisable()
        {
            GameEventManager.OnChangeGameState -= OnChangeGameState;
        }

        void OnChangeGameState(GameState previousGameState, GameState nextGameState)
        {
            // Either list may be null and is then skipped. A state that appears in neither list
            // leaves the objects as they are.
            if(activeOnGameStates != null)
            {
                foreach(var g in activeOnGameStates)
                {
                    // None entries are ignored in both lists. The deactivate check runs
                    // second, so a state present in both lists ends with the objects hidden.
                    if (nextGameState == g && g != GameState.None)
                    {
                        Activate(true);
                        break;
                    }
                }
            }

            if(deactiveOnGameStates != null)
            {
                foreach(var g in deactiveOnGameStates)
                {
                    if(nextGameState == g && g != GameState.None)
                    {
                        Activate(false);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Every entry in gameObjects is expected to be assigned, because each one is dereferenced
        /// directly.
        /// </summary>
        void Activate(bool value)
        {
            for(int i=0; i < gameObjects.Length; i++)
            gameObjects[i].SetActive(value);
        }
    } 
}
