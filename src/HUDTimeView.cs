/*
 * Drives a timer label from the game mode and the display-time setting, rewriting the text only
 * when the whole-second value changes. Practice shows the boss time, Speedrun shows the game time
 * once current statistics exist, and other modes follow the DisplayTime setting. Settings may not
 * be loaded at Start, so subscribing to DisplayTimeChanged waits for OnSettingsReady, and that
 * handler also decides whether the whole object stays active.
 */
using UnityEngine;
using UnityEngine.UI;

// Update the Game Time in the HUD
public class HUDTimeView : MonoBehaviour
{
    public Text _timerLabel;

    /// <summary>
    /// -1 means a blank label, so the first non-negative time always gets written, while a No
    /// setting on the first frame leaves the label untouched.
    /// </summary>
    private int currentlyDisplayedTime = -1;
    Statistics _currentStatistics;

    // Use this for initialization
    void Start()
    {
        if (SettingsManager.Instance.IsReady)
        {
            OnSettingsReady();
        }
        else
        {
            SettingsManager.Instance.OnSettingsReady += OnSettingsReady;
        }

        if (UnitySingleton<ScoreManager>.Instance._currentStatistics != null)
        {
            _currentStatistics = UnitySingleton<ScoreManager>.Instance._currentStatistics;
        }
    }

    void OnDestroy()
    {
        SettingsManager.Instance.Data._graphicsSettings.DisplayTimeChanged -= OnDisplayTimeChanged;
    }

    void Update()
    {
        int newTime = currentlyDisplayedTime;

        if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Practice)
        {
            newTime = (int)UnitySingleton<GameManager>.Instance.BossTime;
        }
        else if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Speedrun)
        {
            // If statistics were missing at Start, Speedrun keeps showing the last value.
            if (_currentStatistics != null)
                newTime = (int)UnitySingleton<GameManager>.Instance.GameTime;
        }
        else
        {
            switch (SettingsManager.Instance.Data._graphicsSettings.DisplayTime)
            {
                case SettingsManager.GraphicDuelsSettings.TimeMode.No:
                    // -1 blanks the label in the update below.
                    newTime = -1;
                    break;
                case SettingsManager.GraphicDuelsSettings.TimeMode.Bossfight:
                    newTime = (int)UnitySingleton<GameManager>.Instance.BossTime;
                    break;
                case SettingsManager.GraphicDuelsSettings.TimeMode.Session:
                    newTime = (int)UnitySingleton<GameManager>.Instance.BossTime;
                    break;
                default:
                    newTime = (int)UnitySingleton<GameManager>.Instance.GameTime;
                    break;
            }
        }

        // The cast above truncates, so 59.9 seconds shows as 59 and the text changes about once
        // per second.
        if (newTime != currentlyDisplayedTime)
        {
            currentlyDisplayedTime = newTime;

            if (currentlyDisplayedTime >= 0)
            {
                _timerLabel.text = Helper.TimeToString(currentlyDisplayedTime, showMilliseconds: false);  //seconds => hh:mm:ss
            }
            else
            {
                _timerLabel.text = string.Empty;
            }
        }
    }

    void OnSettingsReady()
    {
        SettingsManager.Instance.Data._graphicsSettings.DisplayTimeChanged += OnDisplayTimeChanged;
        OnDisplayTimeChanged(SettingsManager.Instance.Data._graphicsSettings.DisplayTime);

        // Unsubscribes itself so a later ready event does not add a second DisplayTimeChanged
        // handler.
        SettingsManager.Instance.OnSettingsReady -= OnSettingsReady;
    }

    void OnDisplayTimeChanged(SettingsManager.GraphicDuelsSettings.TimeMode value)
    {
        // Only Story mode with the No setting deactivates the object; the subscription stays, so
        // changing the setting again can reactivate it.
        gameObject.SetActive(UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode != GameMode.Story || value != SettingsManager.GraphicDuelsSettings.TimeMode.No);
    }
}
