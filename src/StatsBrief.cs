/*
 * Once the global game manager is ready, reveals the first child panel if display is forced or the
 * story or speedrun has been finished. It then fills in the story rank and the best speedrun time
 * and hits.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsBrief : MonoBehaviour
{
    public bool _forceDisplay;

    Transform _child;
    public Text _storyRank;
    public Text _bestSpeedRunTime;
    public Text _bestSpeedRunHits;

    GameDataInfo _gameDataInfo;

    // Use this for initialization
    void Start()
    {
        _child = transform.GetChild(0);
        UnitySingleton<GlobalGameManager>.Instance.GlobalGameManagerReady(OnGlobalGameManagerReady);
    }

    void OnGlobalGameManagerReady()
    {
        GameRanking.Rank storyRank = GameRanking.Rank.NONE;
        float speedRunTime = -1;
        int speedRunHits = -1;

        // Have the player finished the story
        bool finishedStory = UnitySingleton<GlobalGameManager>.Instance.HasFinishedStory(out storyRank, true);

        // Get speedrun info
        bool finishedSpeedRun = UnitySingleton<GlobalGameManager>.Instance.HasFinishedSpeedrun(out speedRunTime, out speedRunHits);

        if (_forceDisplay || finishedStory || finishedSpeedRun)
        {
            _child.gameObject.SetActive(true);

            // Each field is written only when it has a value: a rank other than NONE, or a time of
            // zero or more. Otherwise the label keeps its existing text.
            if (storyRank != GameRanking.Rank.NONE)
            {
                _storyRank.text = storyRank.ToString();
            }

            if (speedRunTime >= 0f)
            {
                _bestSpeedRunTime.text = Helper.TimeToString(speedRunTime, false, false);
                _bestSpeedRunHits.text = speedRunHits.ToString();
            }
        }
    }
}
