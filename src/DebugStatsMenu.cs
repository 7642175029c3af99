/*
 * Shows a debug panel of per-move hit statistics and per-phase KO counts taken from the
 * ScoreManager's current statistics. Enabling the component through Open freezes time, shows the
 * canvas, selects the first element, rebuilds both panels and listens to the show-all toggle.
 * Disabling it through Close hides the canvas, restores the time scale only when the level is
 * ready, and drops the listener. Each sort button sets currentSort and calls Refresh, which copies
 * the move stats, optionally drops unused moves, reorders them and rebuilds one row per move.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

public class DebugStatsMenu : UnitySingleton<DebugStatsMenu>
{
    private enum SortMode
    {
        None,
        Damage,
        RealHit,
        Parry,
        TotalHit,
        HitUsedRatio
    }

    private SortMode currentSort;

    [SerializeField]
    private Canvas _canvas;

    [SerializeField]
    private Transform _patternPanel;

    [SerializeField]
    private Transform _koPanel;

    [SerializeField]
    private MoveStatView _moveStatPrefab;

    [SerializeField]
    private KOStatView _koStatPrefab;

    [SerializeField]
    private EventSystem _eventSystem;

    [SerializeField]
    private GameObject _firstSelection;

    [SerializeField]
    private Toggle _showAllMoves;

    private Dictionary<string, MPStatistics> statistics;
    private Dictionary<int, KOStatistics> koStatistics;

    public void Open()
    {
        enabled = true;
    }

    public void Close()
    {
        enabled = false;
    }

    void Start()
    {
        // If the component was enabled in the scene, OnEnable has already run before Start, so
        // this also runs OnDisable, which hides the canvas and resets the time scale when the
        // level is ready.
        enabled = false;
    }

    void OnEnable()
    {
        // Time stays frozen while the panel is open; OnDisable sets it back to 1 only if the level
        // is ready by then.
        TimeManager.timeScale = 0f;

        _canvas.enabled = true;
        _canvas.gameObject.SetActive(true);

        _eventSystem.enabled = true;
        _eventSystem.SetSelectedGameObject(_firstSelection);

        currentSort = SortMode.None;
        // Refresh reads the move statistics on its own, so it does not need koStatistics, which is
        // assigned just below.
        Refresh();

        koStatistics = UnitySingleton<ScoreManager>.Instance._currentStatistics._koStats;

        // Adding here and removing in OnDisable keeps a single subscription to the toggle for each
        // time the panel is open.
        _showAllMoves.onValueChanged.AddListener(OnShowAllMovesChanged);
        RefreKoPanel();
    }

    void OnDisable()
    {
        _canvas.enabled = false;
        _canvas.gameObject.SetActive(false);

        if (UnitySingleton<GameManager>.Instance.IsLevelReady)
        {
            TimeManager.timeScale = 1f;
        }

        _showAllMoves.onValueChanged.RemoveListener(OnShowAllMovesChanged);
    }

    void RefreshPanel(Dictionary<string, MPStatistics> statistics)
    {
        ClearPanel();

        // Rows alternate their Even flag starting with true, so three moves get true, false, true;
        // the flag flips on every entry, whether or not that row was placed.
        bool even = true;
        foreach (var kvp in statistics)
        {
            var moveStats = Instantiate(_moveStatPrefab);
            RectTransform rectTransform;
            if ((rectTransform = moveStats.transform as RectTransform))
            {
                // Reparenting keeps the world scale by adjusting the local scale, so the local
                // scale is reset to one right after.
                rectTransform.SetParent(_patternPanel);
                rectTransform.localScale = Vector3.one;

                moveStats.Move = kvp.Key;
                moveStats.Statistics = kvp.Value;
                moveStats.Even = even;
            }
            else
            {
                Destroy(moveStats);
            }
            even = !even;
        }
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so destroying children while iterating them
    /// does not skip any.
    /// </summary>
    void ClearPanel()
    {
        foreach (Transform moveStats in _patternPanel)
        {
            Destroy(moveStats.gameObject);
        }
    }

    void RefreKoPanel()
    {
        ClearKoPanel();

        // Each KO entry gives two rows, first the arenaKO row with IsCCM false and then the ccmKO
        // row with IsCCM true; the flag flips twice per entry, so every arena row gets Even true
        // and every ccm row gets Even false.
        bool even = true;
        foreach (var kvp in koStatistics)
        {
            var koStats = Instantiate(_koStatPrefab);
            var koCCMStats = Instantiate(_koStatPrefab);
            RectTransform rectTransform;
            if ((rectTransform = koCCMStats.transform as RectTransform))
            {
                rectTransform.SetParent(_koPanel);
                rectTransform.localScale = Vector3.one;

                koCCMStats.Phase = kvp.Key;
                koCCMStats.IsCCM = false;
                koCCMStats.Ko = kvp.Value.arenaKO;
                koCCMStats.Even = even;
            }
            else
            {
                Destroy(koStats);
            }
            even = !even;

            RectTransform rectTransform2;
            if ((rectTransform2 = koStats.transform as RectTransform))
            {
                rectTransform2.SetParent(_koPanel);
                rectTransform2.localScale = Vector3.one;

                koStats.Phase = kvp.Key;
                koStats.IsCCM = true;
                koStats.Ko = kvp.Value.ccmKO;
                koStats.Even = even;
            }
            else
            {
                Destroy(koStats);
            }
            even = !even;
        }
    }

    void ClearKoPanel()
    {
        foreach (Transform koStats in _koPanel)
        {
            Destroy(koStats.gameObject);
        }
    }

    public void SortByDamage()
    {
        currentSort = SortMode.Damage;
        Refresh();
    }

    public void SortByRealHit()
    {
        currentSort = SortMode.RealHit;
        Refresh();
    }

    public void SortByParry()
    {
        currentSort = SortMode.Parry;
        Refresh();
    }

    public void SortByTotalHit()
    {
        currentSort = SortMode.TotalHit;
        Refresh();
    }

    public void SortByHitUsedRatio()
    {
        currentSort = SortMode.HitUsedRatio;
        Refresh();
    }

    public void OnShowAllMovesChanged(bool value)
    {
        Refresh();
    }

    public void Refresh()
    {
        // Works on a copy, so filtering and sorting never change the ScoreManager's own
        // dictionary.
        statistics = new Dictionary<string, MPStatistics>(UnitySingleton<ScoreManager>.Instance._currentStatistics._hitStats);
        if (!_showAllMoves.isOn)
        {
            // With the toggle off, moves whose TotalHit is zero or less are left out of the panel.
            statistics = statistics.Where(kvp => kvp.Value.TotalHit > 0)
                                   .ToDictionary(x => x.Key, x => x.Value);
        }

        switch (currentSort)
        {
            case SortMode.None:
                // No sorting keeps the copy's enumeration order.
                break;
            case SortMode.Damage:
                statistics = OrderByDescending(statistics, kvp => kvp.Value.damages);
                break;
            case SortMode.HitUsedRatio:
                statistics = OrderByDescending(statistics, kvp => (kvp.Value.realHit / kvp.Value.used));
                break;
            case SortMode.Parry:
                statistics = OrderByDescending(statistics, kvp => kvp.Value.parry);
                break;
            case SortMode.RealHit:
                statistics = OrderByDescending(statistics, kvp => kvp.Value.realHit);
                break;
            case SortMode.TotalHit:
                // The total here is computed as parry plus realHit rather than read from TotalHit.
                statistics = OrderByDescending(statistics, kvp => kvp.Value.parry + kvp.Value.realHit);
                break;
            default:
                break;
        }

        RefreshPanel(statistics);
    }

    delegate System.IComparable Comparable(KeyValuePair<string, MPStatistics> a);

    /// <summary>
    /// Sorts an array copy and refills a new dictionary in that order; the panel order comes from
    /// enumerating that dictionary, which follows insertion order when entries are only added.
    /// </summary>
    private Dictionary<string, MPStatistics> OrderByDescending(Dictionary<string, MPStatistics> dictionary, Comparable comparable)
    {
        KeyValuePair<string, MPStatistics>[] kvps = dictionary.ToArray();

        // Array.Sort is not stable, so moves with equal keys may come out in any order.
        System.Array.Sort(kvps, new KVPComparer() { comparable = comparable});

        Dictionary<string, MPStatistics> orderedDictionary = new Dictionary<string, MPStatistics>();
        foreach (var kvp in kvps)
        {
            orderedDictionary.Add(kvp.Key, kvp.Value);
        }

        return orderedDictionary;
    }

    private class KVPComparer : IComparer<KeyValuePair<string, MPStatistics>>
    {
        public Comparable comparable;

        public int Compare(KeyValuePair<string, MPStatistics> x, KeyValuePair<string, MPStatistics> y)
        {
            // Comparing y to x reverses the usual order: for damages 5 and 9, Compare(5, 9)
            // returns 9.CompareTo(5), which is positive, so 9 sorts first.
            return comparable(y).CompareTo(comparable(x));
        }
    }
}
