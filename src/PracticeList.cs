/*
 * Builds the practice list: one LevelView per unlocked level that has practice available, ordered
 * by level index, filtered by list mode and difficulty, with the first view selected. Enabling
 * builds the views, while Awake and disabling destroy them. While artworkOpened is true, Clear
 * keeps the views, and the next enable skips rebuilding, resets the flag and waits for the next
 * menu opening to reselect _artworkLevel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class PracticeList : MonoBehaviour
{
    public RectTransform _root;
    public LevelView _viewPrefab;
    [HideInInspector]
    public bool artworkOpened = false;
    [HideInInspector]
    public LevelView _artworkLevel;
    private GameDifficulty _currentDifficulty;
    private PracticeMenu.ListMode _currentMode;

    #region Properties
    public GameDifficulty CurrentDifficulty
    {
        get { return _currentDifficulty; }
        set { _currentDifficulty = value; }
    }
    public PracticeMenu.ListMode CurrentMode
    {
        get { return _currentMode; }
        set { _currentMode = value; }
    }
    #endregion

    private void Awake()
    {
        Clear();
    }

    private void OnEnable()
    {
        if (!artworkOpened)
        {
            bool first = true;
            LevelsData _levels = UnitySingleton<GlobalGameManager>.Instance._levels;
            // Unlocked levels come from a dictionary, so they are sorted by their index in the
            // level data to give a stable display order.
            var unlockedSortedLevels = UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._unlockedLevels.Values.OrderBy(p => { return _levels.GetIndex(p._levelID); });
            foreach (PracticeData practice in unlockedSortedLevels)
            {
                if (BossShouldBeDisplayed(practice._levelID, CurrentMode) == false)
                    continue;

                // A level missing from the level data, or one without practice, is skipped even
                // when it is unlocked.
                LevelDescription level = UnitySingleton<GlobalGameManager>.Instance._levels[practice._levelID];
                if (level != null && level._practiceAvailable)
                {
                    LevelView levelView = Instantiate<LevelView>(_viewPrefab);
                    // SetParent keeps world position by default, so local position and scale are
                    // reset afterwards to seat the view in the layout.
                    levelView.transform.SetParent(_root.transform);
                    levelView.transform.localPosition = Vector3.zero;
                    levelView.transform.localScale = Vector3.one;
                    levelView.Init(practice._levelID, _currentDifficulty, CurrentMode);

                    // Only the first view created gets selection. If every level is filtered out,
                    // nothing is selected.
                    if (first)
                    {
                        EventSystem.current.SetSelectedGameObject(levelView.gameObject);
                        first = false;
                    }
                }
            }
        }
        else
        {
            artworkOpened = false;
            UIMenuGroup.OnMenuOpen += OnMenuOpened;
        }
    }

    public void OnMenuOpened(UIMenuGroup menu)
    {
        // Unsubscribing first makes this a one-shot handler, so only the next menu opening
        // reselects the artwork level.
        UIMenuGroup.OnMenuOpen -= OnMenuOpened;
        _artworkLevel.ForceSelect();
    }

    private void Clear()
    {
        // This guard covers the whole loop, so while artworkOpened is true no child is destroyed.
        if(!artworkOpened)
        foreach (Transform child in _root)
            Destroy(child.gameObject);
    }

    private void OnDisable()
    {
        Clear();
    }

    /// <summary>
    /// Practice mode excludes AVENGER and BERNARD. Any other mode shows only those two, with BERNARD
    /// also hidden on Medium. An empty level ID always passes.
    /// </summary>
    private bool BossShouldBeDisplayed(string levelID, PracticeMenu.ListMode mode)
    {
        if (levelID != string.Empty)
        {
            if (mode == PracticeMenu.ListMode.Practice)
            {
                if (levelID == "AVENGER" || levelID == "BERNARD")
                    return false;
            }
            else
            {
                if (levelID != "AVENGER" && levelID != "BERNARD")
                    return false;

                // For example, outside Practice mode "AVENGER" passes on Medium, while "BERNARD"
                // is hidden on Medium and shown on other difficulties.
                if (levelID == "BERNARD" && CurrentDifficulty == GameDifficulty.Medium)
                    return false;
            }
        }
        return true;
    }
}
