/*
 * Shows a KO count and a hit count as three-digit text. If _useCurrentScore is set, Start takes
 * the score manager's current statistics, and the DisplayHits setting toggles the object in story
 * mode. Each frame, Update picks values by game mode and display-time setting and rewrites a label
 * only when its value changes. A negative value blanks the label.
 */
using UnityEngine;
using UnityEngine.UI;
public class StatisticsView : MonoBehaviour 
{
    public Text _koText;
    public Text _hitsText;
    public bool _useCurrentScore;
    private Statistics _currentStatistics;
    /// <summary>
    /// Both start at -1, so a first value of 0 or more is always written.
    /// </summary>
    private int currentKo = -1;
    private int currentHit = -1;

    void Start()
    {
        // Settings may finish loading after this starts, so the hookup waits for OnSettingsReady
        // when needed.
        if (SettingsManager.Instance.IsReady)
            OnSettingsReady();
        else
            SettingsManager.Instance.OnSettingsReady += OnSettingsReady;

        // Without _useCurrentScore, or with no current statistics, _currentStatistics stays null
        // and Update does nothing.
        if (_useCurrentScore)
        {
            if (UnitySingleton<ScoreManager>.Instance._currentStatistics != null)
            {
                _currentStatistics = UnitySingleton<ScoreManager>.Instance._currentStatistics;
            }
        }
    }

    void OnDestroy()
    {
        SettingsManager.Instance.Data._graphicsSettings.DisplayHitsChanged -= OnDisplayHitChanged;
    }

    void OnSettingsReady()
    {
        SettingsManager.Instance.Data._graphicsSettings.DisplayHitsChanged += OnDisplayHitChanged;
        OnDisplayHitChanged(SettingsManager.Instance.Data._graphicsSettings.DisplayHits);
    }

    void OnDisplayHitChanged(bool value)
    {
        // Outside story mode the view is always active. In story mode it follows DisplayHits.
        gameObject.SetActive(UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode != GameMode.Story || value);
    }

	void Update () 
    {
        if (_currentStatistics != null)
        {
            // These default to the values already shown, so game modes not listed below leave the
            // labels unchanged.
            int ko = currentKo;
            int hit = currentHit;

            switch (UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode)
            {
                case GameMode.Story:
                    if (_koText != null)
                    {
                        // Walkthrough shows the statistics totals and Session the GameManager
                        // combat counters. Any other mode gives -1, which blanks the label.
                        switch (SettingsManager.Instance.Data._graphicsSettings.DisplayTime)
                        {
                            case SettingsManager.GraphicDuelsSettings.TimeMode.Walkthrough:
                                ko = _currentStatistics._KO;
                                break;
                            case SettingsManager.GraphicDuelsSettings.TimeMode.Session:
                                ko = UnitySingleton<GameManager>.Instance.CombatKO;
                                break;
                            default:
                                ko = -1;
                                break;
                        }
                    }
                    if (_hitsText != null)
                    {
                        switch (SettingsManager.Instance.Data._graphicsSettings.DisplayTime)
                        {
                            case SettingsManager.GraphicDuelsSettings.TimeMode.Walkthrough:
                                hit = _currentStatistics._hits;
                                break;
                            case SettingsManager.GraphicDuelsSettings.TimeMode.Session:
                                hit = UnitySingleton<GameManager>.Instance.CombatHits;
                                break;
                            default:
                                hit = -1;
                                break;
                        }
                    }
                    break;
                // Speedrun always uses the statistics totals and Practice the boss counters,
                // whatever the display-time setting.
                case GameMode.Speedrun:
                    ko = _currentStatistics._KO;
                    hit = _currentStatistics._hits;
                    break;
                case GameMode.Practice:
                    ko = UnitySingleton<GameManager>.Instance.BossKO;
                    hit = UnitySingleton<GameManager>.Instance.BossHits;
                    break;
            }

            if (currentKo != ko && _koText != null)
            {
                currentKo = ko;
                if (currentKo >= 0)
                {
                    // D3 pads to three digits: 7 shows as "007", while 1234 stays "1234".
                    _koText.text = currentKo.ToString("D3");
                }
                else
                {
                    _koText.text = string.Empty;
                }
            }

            if (currentHit != hit && _hitsText != null)
            {
                currentHit = hit;
                if (currentHit >= 0)
                {
                    _hitsText.text = currentHit.ToString("D3");
                }
                else
                {
                    _hitsText.text = string.Empty;
                }
            }
        }
	}
}
