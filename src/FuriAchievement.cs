/*
 * Base for achievements that listen to game events until they complete, then report full progress
 * to the social platform. A subclass reads its parameters in its constructor and implements
 * RegisterToEvents. Activate subscribes only if the saved state is not completed. A subclass then
 * calls Complete, which checks difficulty, marks completion, reports 100 percent and unsubscribes
 * through Deactivate.
 */
using System.Collections.Generic;
using System;

using UnityEngine;
using UnityEngine.SocialPlatforms;

public abstract class FuriAchievement : IAchievement
{
    protected const string STRING_PARAM_KEY = "string_param";
    protected const string INT_PARAM_KEY = "int_param";
	protected const string AVENGER_STORY_INT_PARAM_KEY = "avenger_story_int_param";

    public static string ACHIEVEMENT_ID_KEY = "steam_id";
	
    private string _id;
	public string displayKey;
	public bool isActivated = false;
    private bool _completed;
    private bool _hidden;
    private DateTime _lastReportedData;
    private double _percentCompleted;

	public static string GetIdKey()
	{
		return ACHIEVEMENT_ID_KEY;
	}

    public FuriAchievement(Dictionary<string, object> achievementParams)
    {
        _id = (string)achievementParams[ACHIEVEMENT_ID_KEY];
    }

	/// <summary>
	/// When the build includes the avenger in story mode, a non-negative value under the avenger
	/// key wins; otherwise int_param is used. Example: an avenger value of -1 and an int_param of 5
	/// give 5.
	/// </summary>
	protected static int GetIntParam(Dictionary<string, object> achievementParams)
	{
		if (Tweakables.instance.buildParameters.includeAvengerInStory)
		{
			int avengerStoryIntParam = Helper.GetInt(achievementParams[AVENGER_STORY_INT_PARAM_KEY]);
			if (avengerStoryIntParam >=0)
			{
				return avengerStoryIntParam;
			}
		}
		int intParam = Helper.GetInt(achievementParams[INT_PARAM_KEY]);
		return intParam;
	}

	protected abstract void RegisterToEvents(bool register);

    #region IAchievement
    public string id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }

    public bool completed
    {
        get { return _completed; }
        set { _completed = value; }
    }

    public bool hidden
    {
        get { return _hidden; }
        set { _hidden = value; }
    }

    public DateTime lastReportedDate
    {
        get { return _lastReportedData; }
        set { _lastReportedData = value; }
    }

    public double percentCompleted
    {
        get { return _percentCompleted; }
        set { _percentCompleted = value; }
    }

    /// <summary>
    /// Calling it again on an active achievement first unsubscribes, so handlers are never
    /// registered twice.
    /// </summary>
    public void Activate(bool isCompleted)
    {
		if (isActivated)
			Deactivate();
		
		_completed = isCompleted;
		if (!_completed)
		{
			RegisterToEvents(true);
		}
		isActivated = true;
    }

	public virtual void Deactivate()
    {
		// The flag makes repeated calls do nothing.
		if (isActivated)
		{
        	RegisterToEvents(false);
			isActivated = false;
		}
    }
    #endregion

	protected virtual bool UnlockInGame()
	{
		return true;
	}

	/// <summary>
	/// When an achievement unlocks in game, it can't complete on Easy difficulty or when there is
	/// no current game data. Achievements that don't unlock in game skip this check.
	/// </summary>
	protected virtual bool CheckForDifficulty()
	{
		if (UnlockInGame())
		{
			if (GlobalGameManager.Instance.CurrentGameData == null || GlobalGameManager.Instance.CurrentGameData._gameDifficulty == GameDifficulty.Easy)
			{
				return false;
			}
		}
		return true;
	}
	protected void Complete()
    {
		if (!CheckForDifficulty())
		{
			return;
		}

        // Completion is recorded locally before reporting; the callback's result does not undo it,
        // and a failure only logs an error.
        completed = true;

        percentCompleted = 1;
        ReportProgress((bool b) =>
        {
            if (!b)
                Debug.LogError("Error: couldn't report complete progress for achievement " + displayKey);
        });
        // Unsubscribing afterwards stops further events from completing or reporting again.
        Deactivate();
    }


    public void ReportProgress(Action<bool> callback)
    {
        SocialManager.Instance.ReportAchievement(id, percentCompleted, callback);
    }
}
