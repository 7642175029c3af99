/*
 * Shows the current difficulty in a Text, following the GameManager's change event, and hides it
 * at Medium.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDDifficulty : MonoBehaviour
{
    Text _text;

    // Use this for initialization
    void Start()
    {
        _text = GetComponent<Text>();

        UnitySingleton<GameManager>.Instance.OnDifficultyChanged += SelectDifficulty;
        SelectDifficulty(UnitySingleton<GameManager>.Instance.CurrentDifficulty);
    }

    void OnDestroy()
    {
        // Unsubscribes only while the GameManager singleton is still available, since it may
        // already be gone at teardown.
        if (UnitySingleton<GameManager>.IsAvailable())
        {
            UnitySingleton<GameManager>.Instance.OnDifficultyChanged -= SelectDifficulty;
        }
    }

    void SelectDifficulty(GameDifficulty difficulty)
    {
        // Any difficulty other than Medium is shown by its enum name, for example
        // "Difficulty:Hard".
        if (difficulty == GameDifficulty.Medium)
            _text.enabled = false;
        else
        {
            _text.enabled = true;
            _text.text = "Difficulty:" + difficulty.ToString();
        }
    }
}
