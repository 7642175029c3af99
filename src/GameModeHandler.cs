/*
 * At Awake during a level, destroys this object unless its game mode fits: it is kept only in the
 * matching mode, or, with _exclude set, only outside it.
 */
using UnityEngine;

public class GameModeHandler : MonoBehaviour {
    public GameMode _gameMode;
    public bool _exclude;

    private void Awake() {
        if (UnitySingleton<GlobalGameManager>.Instance.GlobalGameState == GlobalGameState.Level && IsGameMode() == _exclude) {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Compares _gameMode with GlobalGameManager's current mode and returns true when they are
    /// equal.
    /// </summary>
    public bool IsGameMode() {
        // NewGamePlus and Story count as the same mode for each other.
        if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.NewGamePlus && _gameMode == GameMode.Story || UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Story && _gameMode == GameMode.NewGamePlus) {
            return true;
        }
        return _gameMode == UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode;
    }
}
