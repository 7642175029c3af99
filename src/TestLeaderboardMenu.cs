/*
 * Provides a test screen for a leaderboard service. When the social manager has an active backend,
 * it shows the leaderboard ID and the local user name and binds a slider to the score to post.
 * LoadScores and LoadScoresFriends both empty the board and request entries for the same
 * leaderboard ID. OnScoresLoaded then instantiates one LeaderboardLine under the board per result,
 * and PostScore sends the current score asynchronously.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;

public class TestLeaderboardMenu : MonoBehaviour
{
    [SerializeField]
    private Text _leaderboardName;

    [SerializeField]
    private Text _userName;
    
    [SerializeField]
    private Text _scoreLabel;

    [SerializeField]
    private int _currentScore;
    [SerializeField]
    private Slider _scoreSlider;

    [SerializeField]
    private LeaderboardLine _leaderboardLine;

    [SerializeField]
    private GameObject _board;

    [SerializeField]
    private String _leaderboardID;


    public int CurrentScore
    {
        get
        {
            return _currentScore;
        }
        set
        {
            _currentScore = value;
            // The setter keeps the label in step with the value; assigning the field directly
            // would leave the text unchanged.
            _scoreLabel.text = _currentScore.ToString();
        }
    }

    void Start()
    {
        if (SocialManager.Instance.Active != null)
        {
            _leaderboardName.text = _leaderboardID;

            if (Social.localUser != null)
                _userName.text = Social.localUser.userName;

            CurrentScore = 0;
            // Slider values are floats, and SetScore truncates them; for example 12.9 becomes 12.
            _scoreSlider.onValueChanged.AddListener(SetScore);

            LoadScores();
        }
    }

    void OnDestroy()
    {
        _scoreSlider.onValueChanged.RemoveListener(SetScore);
    }

    #region Post and Recieve Scores
    public void LoadScores()
    {
        // Clearing first keeps rows from earlier loads from piling up when loads are repeated.
        ClearBoard();

        SocialManager.Instance.LoadScores(_leaderboardID, OnScoresLoaded);
    }

    void OnScoresLoaded(IScore[] scores)
    {
        // A null result adds nothing, leaving the board empty after the clear.
        if (scores != null)
        {
            foreach (var score in scores)
            {
                LeaderboardLine lbl = Instantiate(_leaderboardLine);
                lbl.Init(score);

                lbl.transform.SetParent(_board.transform);
            }
        }
    }

    public void LoadScoresFriends()
    {
        ClearBoard();

        SocialManager.Instance.LoadScoresFriends(_leaderboardID, OnScoresLoaded);
    }

    void ClearBoard()
    {
        foreach (Transform child in _board.transform)
        {
            Destroy(child.gameObject);
        }
    }
	#endregion 

	public void SetScore(float score)
    {
        CurrentScore = (int)score;
    }

    public void PostScore()
    {
        SocialManager.Instance.AsyncReportScore(_currentScore, _leaderboardID);
    }

    public void ResetScore()
    {

    }
}
