/*
 * Replaces the CreditsHandler's localization key with an alternate key when the current game data
 * is on Hard difficulty, once the global game manager reports ready; the change matters only if it
 * comes before the text is built.
 */
#pragma warning disable 0114
using UnityEngine;

public class FurierCreditsSwitcher : MonoBehaviour
{
    CreditsHandler _creditsHandler = null;
    public string _furierLocalizationKey;

    void Awake()
    {
        _creditsHandler = GetComponent<CreditsHandler>();
        UnitySingleton<GlobalGameManager>.Instance.GlobalGameManagerReady(OnGlobalGameManagerReady);
    }

    void OnGlobalGameManagerReady()
    {
        if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameData != null
          && UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._gameDifficulty == GameDifficulty.Hard)
        {
            _creditsHandler.localizationKey = _furierLocalizationKey;
        }
    }
}
