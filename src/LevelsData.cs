/*
 * Asset that lists every level in order and answers lookups on it. Levels are found by a linear ID
 * match. Numbering and display names come from a level's position, with one special case.
 * Next-level and existence checks also require the level's scene name to appear in the
 * BuildVersion scene list. The counts scan the whole array.
 */
using UnityEngine;


public class LevelsData : ScriptableObject
{  
    //----------------------------------------------------------------------------------
    // VARIABLES
    //----------------------------------------------------------------------------------

    public LevelDescription[] _levels;
    
    //----------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------
    // GET SET
    //----------------------------------------------------------------------------------
    public LevelDescription this[string ID]
    {
        // Returns the first level whose ID equals the key. An unknown ID gives null, and with
        // duplicate IDs only the first is reachable.
        get
        {
            for (int i = 0; i < _levels.Length; i++)
            {
                if (_levels[i].ID == ID)
                {
                    return _levels[i];
                }
            }

            return null;

        }
    }
    //----------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------
    // ACCESS
    //----------------------------------------------------------------------------------
    public LevelDescription GetNext( string ID)
    {

        // The loop stops before the last entry, so the last level, or an unknown ID, yields null.
        // A match hands off to GetNext(int), which skips levels whose scene is missing from the
        // build.
        for (int i = 0; i < _levels.Length - 1; i++)
        {

            if (_levels[i].ID == ID)
            {
                return GetNext(i);
            }
        }
        return null;
    }

    public int GetIndex(string id)
    {
        for (int i = 0; i < _levels.Length; ++i)
        {
            LevelDescription level = _levels[i];
            if (level.ID == id)
            {
                // Numbering is 1-based by position. A MOTHERSHIP level at index 2 shows as 3, or
                // as 2 when includeAvengerInStory is off.
                int index = i + 1; // index startat 1
                if (level.ID == "MOTHERSHIP")
                {
                    if(! Tweakables.instance.buildParameters.includeAvengerInStory)
                    {
                        --index;
                    }
                }

                return index;
            }
        }
        // -1 marks an ID that is not in _levels.
        return -1;
    }

    public string GetName(string id)
    {
        for (int i = 0; i < _levels.Length; ++i)
        {
            LevelDescription level = _levels[i];
            if (level.ID == id)
            {
                // Uses the same numbering as GetIndex, so the displayed name and the index agree.
                int index = i + 1; // index startat 1
                if (level.ID == "MOTHERSHIP")
                {
                    if (!Tweakables.instance.buildParameters.includeAvengerInStory)
                    {
                        --index;
                    }
                }
                return FormatName(level, index);
            }
        }
        // Empty string marks an unknown ID.
        return string.Empty;
    }

    public string GetExtraName(string id)
    {
        for (int i = 0; i < _levels.Length; ++i)
        {
            LevelDescription level = _levels[i];
            if (level.ID == id)
            {
                // Extra levels are numbered by ID, not by position: AVENGER is 1 and BERNARD is 2.
                // Any other ID logs an error and is formatted with 0.
                int index = 0;
                if (level.ID == "AVENGER")
                {
                    index = 1;
                }
                else if (level.ID == "BERNARD")
                {
                    index = 2;
                }
                else
                {
                    Debug.LogError("Invalid extra boss: " + level.ID);
                }
                return FormatName(level, index);
            }
        }
        return string.Empty;
    }

    private string FormatName(LevelDescription level, int index)
    {
        // The localized UI_LEVEL_NAME text is a format string that receives the number as {0} and
        // the localized level name as {1}.
        return string.Format(UnitySingleton<LocalizationManager>.Instance.GetText("UI_LEVEL_NAME"), index, UnitySingleton<LocalizationManager>.Instance.GetText(level.NAME_ID));
    }

    LevelDescription GetNext( int index)
    {
        // Scans forward from the entry after index and returns the first level whose scene name is
        // a substring of some entry in the build scene list. It returns null when none remains.
        int newInd 						= index + 1;
        
        while(newInd < _levels.Length)
        {
            // This is a substring test, so a scene name contained in a longer build entry also
            // counts as present.
            if(BuildVersion.GetInstance().scenesList.FindIndex(x => x.Contains(_levels[newInd]._sceneName)) >= 0 )
            {
                return _levels[newInd]; 
            }
            ++newInd;
        }

        return null;
    }

    public bool Exist(string name)
    {
        // Expects an ID that exists in _levels, because the indexer's result is read at once. It
        // returns true when any build scene entry contains that level's scene name.
        return BuildVersion.GetInstance().scenesList.FindIndex(x => x.Contains(this[name]._sceneName)) >= 0;
    }

	public LevelDescription GetFirst()
	{
		// Starting from -1 makes the scan begin at index 0, which gives the first level that is in
		// the build.
		return GetNext(-1);
	}

    //----------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------
    // GET SET
    //----------------------------------------------------------------------------------
    public int LevelCount
    {
        get { return _levels.Length; }
    }

    public int PracticeLevelCount
    {
        get
        {
            // Counts the flagged levels whether or not their scene is in the build.
            int count = 0;
            for (int i = 0; i < _levels.Length; i++)
            {
                if (_levels[i]._practiceAvailable)
                    count++;
            }
            return count;
        }
    }

    public int SpeedrunLevelCount
    {
        get
        {
            int count = 0;
            for (int i = 0; i < _levels.Length; i++)
            {
                if (_levels[i]._speedrunAvailable)
                    count++;
            }
            return count;
        }
    }

    //----------------------------------------------------------------------------------
}
