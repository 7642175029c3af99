/*
 * Shows this object only when the game enters EndGameRanking by a route matching gameEnding.
 * Arriving from the invasion cutscene requires Invasion, arriving from the outro requires Rebel,
 * and any other previous state passes. All other transitions hide it.
 */
using UnityEngine;

public class RankingDioramaSelector : MonoBehaviour {
    public GameEnding gameEnding;

    private void Awake()
    {
        GameEventManager.OnChangeGameState += OnChangeGameState;
    }

    void OnDestroy()
    {
        GameEventManager.OnChangeGameState -= OnChangeGameState;
    }

    void OnChangeGameState(GameState previous, GameState next)
    {
        if (next != GameState.EndGameRanking || 
           (previous == GameState.MothershipCutsceneInvasion && gameEnding != GameEnding.Invasion) ||
            previous == GameState.Outro && gameEnding != GameEnding.Rebel
            )
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}
