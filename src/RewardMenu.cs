/*
 * Chooses the rank and difficulty for a boss reward and passes them to RewardArtworkSimple, which
 * loads the matching artwork; disabling the menu unloads that sprite. The three SetReward
 * overloads take a rank directly, a finished ranking, or raw statistics that are first ranked for
 * that boss ID.
 */
using UnityEngine;

public class RewardMenu : MonoBehaviour {
    public GameObject _artworkArea;
    public RewardArtworkSimple _artwork;

    #region private membres
    private string _currentBossID;
    private GameRanking.Rank _currentRank;
    private GameDifficulty _currentDifficulty;
    #endregion

    #region properties
    public GameDifficulty CurrentDifficulty
    {
        get { return _currentDifficulty; }
        set { _currentDifficulty = value; }
    }
    #endregion

    #region MonoBehaviour
    private void Awake()
    {

    }

    private void OnDisable()
    {
        _artwork.UnloadSprite();
    }
    #endregion

    private void ClearArtwork()
    {
        foreach (Transform child in _artworkArea.transform)
            Destroy(child.gameObject);
    }

    public void SetReward(string id, GameRanking.Rank rank)
    {
        // This overload keeps whatever difficulty was set before, through CurrentDifficulty or an
        // earlier call.
        _currentBossID = id;
        _currentRank = rank;

        FetchReward();
    }

    public void SetReward(string id, GameRanking ranking, GameDifficulty difficulty)
    {
        _currentBossID = id;
        _currentRank = GetBestRank(ranking);
        CurrentDifficulty = difficulty;

        FetchReward();
    }

    public void SetReward(string id, Statistics statistics, GameDifficulty difficulty)
    {
        _currentBossID = id;
        _currentRank = GetBestRank(new GameRanking(statistics, id, difficulty));
        CurrentDifficulty = difficulty;

        FetchReward();
    }

    private GameRanking.Rank GetBestRank(GameRanking ranking)
    {
        // The result equals ranking.globalRank in every case, since a NONE global rank leaves the
        // NONE default in place.
        GameRanking.Rank rank = GameRanking.Rank.NONE;

        if (ranking.globalRank != GameRanking.Rank.NONE)
            rank = ranking.globalRank;

        return rank;
    }

    private void FetchReward()
    {
        ArtworkInfos infos = new ArtworkInfos();
        infos._bossId = _currentBossID;
        infos._difficulty = _currentDifficulty;
        infos._rank = _currentRank;

        _artwork.LoadArtwork(infos);
    }
}
