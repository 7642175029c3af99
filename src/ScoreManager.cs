/*
 * Keeps one Statistics object recording game events while this singleton lives. Init picks the
 * object up or creates it, Update copies GameManager's time into it every frame, and OnDestroy
 * stops the recording.
 */
using UnityEngine;

public class ScoreManager : UnitySingleton<ScoreManager>
{
    public Statistics _currentStatistics = null;
    
	public override void Init()
    {
        base.Init();
        OnLevelLoad();
    }

	private void OnEnable()
	{
	}

    private void OnDestroy()
    {
        OnLevelFinish();
    }
    
    private void OnLevelLoad()
    {
        if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameData != null)
        {
            // The saved game's own object is reused, so counts keep adding onto it.
            _currentStatistics = UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentStatistics;
        }
        else
        {
            _currentStatistics = new Statistics();
        }

        _currentStatistics.Record();
    }

    private void OnLevelFinish()
    {
        _currentStatistics.StopRecord();
    }
    
    private void Update()
    {
        _currentStatistics._time = UnitySingleton<GameManager>.Instance.GameTime;
    }
}
