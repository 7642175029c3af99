/*
 * Selects the voice language from an inspector list of IDs and writes the chosen ID straight to
 * the audio settings.
 */
using UnityEngine;

public class VoicesLanguageHandler : SelectionSettingsHandler
{
    public string[] _languagesID;

    #region Settings
    private void OnDisable()
    {
        if (!GlobalGameManager.IsClosing)
            SettingsManager.Instance.SaveIfChanged();
    }

    protected override void OnSettingsReady()
    {
        base.OnSettingsReady();

        //Get Index
        int index = 0;
        for(index = 0; index < _languagesID.Length; index++)
        {
            // Spaces are stripped from both strings before comparing, so "a b" matches "ab".
            if (_languagesID[index].Trim().Replace(" ", string.Empty)
                == SettingsManager.Instance.Data._audioSettings.VoiceLanguage.Trim().Replace(" ", string.Empty))
                break;
        }

        // When nothing matches, the loop ends with index equal to the length and the modulo wraps
        // it to 0; for example, 3 IDs with no match give 3 % 3 = 0.
        _selectionCounter.CurrentIndex = index % _languagesID.Length;
    }

    protected override void OnIndexChanged(int index)
    {
        base.OnIndexChanged(index);

        SettingsManager.Instance.Data._audioSettings.VoiceLanguage = _languagesID[index];
        SettingsManager.Instance.NotifyChange();
    }
    #endregion Settings
}
