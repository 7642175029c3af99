/*
 * Shows a run's clear time, KO count and hits, each with its rank, plus a global rank and an
 * ending caption. Statistics come from the current game slot on enable when _useCurrentScoring is
 * set, or through InitView and GameStatistics, both of which refresh the view.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingView : MonoBehaviour
{
    public bool _useCurrentScoring;

    private Statistics _statistics;
    public GameEnding gameEnding;
    private GameRanking _gameRanking;

    #region statistics
    public Text _clearTime;
    public RankIconManager _clearTimeRank;
    public Text _ko;
    public RankIconManager _koRank;
    public Text _hits;
    public RankIconManager _hitsRank;
    public RankIconManager _globalRank;
    public Text _endingText;

    public GameDifficulty gameDifficulty = GameDifficulty.Medium;
    #endregion statistics

    #region Properties
    public Statistics GameStatistics
    {
        get { return _statistics; }
        set
        {
            _statistics = value;
            UpdateView();
        }
    }
    #endregion

    #region MonoBehaviour

    private void OnEnable()
    {
        if(_useCurrentScoring)
            _statistics = UnitySingleton<GlobalGameManager>.Instance.CurrentGameSlot._gameData._currentStatistics;

        UpdateView();
    }

    private void UpdateView()
    {
        if (_statistics != null)
        {
            // A new ranking is computed on every refresh. With null statistics the texts are left
            // unchanged, and the last ranking, if any, is shown again.
            _gameRanking = new GameRanking(_statistics, gameEnding, gameDifficulty);

            _clearTime.text = Helper.TimeToString(_statistics._time, false, false);
            _ko.text = _statistics._KO.ToString();
            _hits.text = _statistics._hits.ToString();
        }

        if (_gameRanking != null)
        {
            _clearTimeRank.DisplayRank(_gameRanking.clearTimeRank);
            _koRank.DisplayRank(_gameRanking.koRank);
            _hitsRank.DisplayRank(_gameRanking.hitsRank);
            _globalRank.DisplayRank(_gameRanking.globalRank);
        }

        if (_endingText != null)
        {
            // Any ending other than Invasion shows the rebel caption.
            if(gameEnding == GameEnding.Invasion)
                _endingText.text = UnitySingleton<LocalizationManager>.Instance.GetText("UI_ENDING_INVASION");
            else
                _endingText.text = UnitySingleton<LocalizationManager>.Instance.GetText("UI_ENDING_REBEL");

        }
    }

    public void InitView(Statistics statistics, GameEnding ending, GameDifficulty difficulty)
    {
        // Ending and difficulty are set before GameStatistics because its setter calls UpdateView
        // at once, which reads both.
        gameEnding = ending;
        gameDifficulty = difficulty;
        GameStatistics = statistics;
    }

    private void OnDisable()
    { }
    
    #endregion
}
