/*
 * Builds a scrolling debug menu with one row for each command DebugManager lists, lets the four
 * D-pad directions be bound to commands, and pauses game time while the menu is open. Start
 * creates the rows, restores the saved D-pad bindings from PlayerPrefs, then closes the menu. The
 * UIMenuGroup's open and close events switch this component's enabled flag. OnEnable and OnDisable
 * then show or hide the canvas, stop or restore time, and swap the event-system selection.
 * BindCommand, ActiveCommand and OnSelectionChanged are the public entry points that change
 * bindings, run a command and scroll the list, and OnDestroy writes the bindings back.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DebugMenuGUI : UnitySingleton<DebugMenuGUI> {
    public Vector2 size { get; private set; }

    public GameObject debugCommandPrefab;
    public RectTransform debugCommandParent;
    public EventSystem eventSystem;
    public Sprite DPadUpSprite;
    public Sprite DPadDownSprite;
    public Sprite DPadLeftSprite;
    public Sprite DPadRightSprite;
    public Color originalFocusColor;
    public Color activedFocusColor;
    public Color enabledCommandColor;
    /// <summary>
    /// Enabled only while the menu is enabled; OnEnable turns it on and OnDisable turns it off.
    /// </summary>
    public DebugDPadMapInput currentDPadModule;
    public Scrollbar scrollBar;

    private Vector2 _oldScreenSize;
    /// <summary>
    /// One row per command, in DebugManager's list order, so a row's position in this array equals
    /// the index it is given.
    /// </summary>
    private DebugCommandGUI[] entries;

    private int _currentIndex;
    /// <summary>
    /// _startIndex and _endIndex bound the window of rows currently shown; OnSelectionChanged
    /// slides both by one for each scroll step.
    /// </summary>
    private int _startIndex;
    private int _endIndex;
    /// <summary>
    /// Counts the rows that did not fit when the list was built. This is also the number of one-row
    /// steps from top to bottom, so it serves as the scrollbar's denominator.
    /// </summary>
    private int _inactiveCount;
    private bool _eventSystemEnableState;
    private GameObject _lastSelected;
    float _previousTimeScale = 1f;
    private Canvas _canvas;
    /// <summary>
    /// Set once a command has run, so that Update closes the menu on the following Submit release.
    /// </summary>
    private bool shouldDisable;
    private UIMenuGroup _menuGroup;
    
    private void Start() {
        _canvas = GetComponentInChildren<Canvas>();
        _menuGroup = GetComponent<UIMenuGroup>();
        _menuGroup.OpenStarted += OnOpened;
        _menuGroup.CloseStarted += OnClosed;

        CreateDebugCommandsGUI();
        
        LoadCommandFromPlayerPrefs("DPadUpDebugCommand", InputControlType.DPadUp, typeof(SkipBossPhaseCommand));
        LoadCommandFromPlayerPrefs("DPadDownDebugCommand", InputControlType.DPadDown, typeof(SlowMotionCommand));
        LoadCommandFromPlayerPrefs("DPadLeftDebugCommand", InputControlType.DPadLeft, typeof(GodModeCommand));
        LoadCommandFromPlayerPrefs("DPadRightDebugCommand", InputControlType.DPadRight, typeof(WeakenBossCommand));

        // Setting enabled to false runs OnDisable, which hides the canvas before the menu group is
        // force-closed.
        _currentIndex = 0;
        enabled = false;
        _menuGroup.ForceClose();

        // Zero steps makes the scrollbar continuous. For example, 25 rows with 6 hidden gives a
        // handle size of 6/25 = 0.24.
        scrollBar.numberOfSteps = 0;
        scrollBar.size = ((float) _inactiveCount)/((float) entries.Length);
    }

    /// <summary>
    /// Instantiates one row per command and stacks the rows top-down, each taking 5% of the
    /// parent's height. It then wires wrap-around navigation between the first and last rows.
    /// </summary>
    private void CreateDebugCommandsGUI() {
        ReadOnlyCollection<DebugCommand> _commands = UnitySingleton<DebugManager>.Instance.GetDebugCommandList();
        entries = new DebugCommandGUI[_commands.Count];
        if(_commands.Count > 0) {
            for(int i = 0; i < _commands.Count; i++) {
                DebugCommandGUI debugCommand = Instantiate(debugCommandPrefab).GetComponent<DebugCommandGUI>();
                debugCommand.Init(_commands[i]);
                debugCommand.rectTransform.SetParent(debugCommandParent);
                // Row i spans (0.9 - 0.05i) to (0.95 - 0.05i). Rounding to thousandths keeps float
                // error from nudging a row that should sit exactly at 0 below it. For example, row
                // 18 gets 0.0 and stays visible, while row 19 gets -0.05 and is hidden.
                float min = Mathf.Round((0.9f - (0.05f * i))*1000f)*0.001f;
                float max = Mathf.Round((0.95f - (0.05f * i))*1000f)*0.001f;
                debugCommand.rectTransform.anchorMin = new Vector2(0, min);
                debugCommand.rectTransform.anchorMax = new Vector2(1, max);
                debugCommand.rectTransform.localScale = Vector3.one;
                debugCommand.rectTransform.anchoredPosition = Vector2.zero;
                debugCommand.rectTransform.sizeDelta = Vector2.zero;
                // Rows whose bottom anchor falls below the parent start hidden. _endIndex ends up
                // as the last row that fit, 18 when there are more than 19 commands.
                if (debugCommand.rectTransform.anchorMin.y < 0) {
                    debugCommand.show = false;
                    _inactiveCount++;
                } else {
                    _endIndex = i;
                }
                debugCommand.index = i;
                entries[i] = debugCommand;
            }
            
            // Only the first and last rows get explicit navigation. Left or Up on the first row
            // jumps to the last, Right or Down on the last returns to the first, and the rows in
            // between keep their own navigation.
            Navigation navigation = entries[0].navigation;
            navigation.mode = Navigation.Mode.Explicit;
            Selectable toAssign = entries[entries.Length - 1];
            navigation.selectOnLeft = toAssign;
            navigation.selectOnUp = toAssign;
            toAssign= entries[1];
            navigation.selectOnRight = toAssign;
            navigation.selectOnDown = toAssign;
            entries[0].navigation = navigation;

            navigation = entries[entries.Length - 1].navigation;
            navigation.mode = Navigation.Mode.Explicit;
            toAssign = entries[0];
            navigation.selectOnRight = toAssign;
            navigation.selectOnDown = toAssign;
            toAssign = entries[entries.Length - 2];
            navigation.selectOnLeft = toAssign;
            navigation.selectOnUp = toAssign;
            entries[entries.Length - 1].navigation = navigation;

        }
    }

    private void OnEnable() {
        // The canvas is only known after Start, so enabling before then does nothing here.
        if (_canvas == null) return;
        _canvas.gameObject.SetActive(true);
        _canvas.enabled = true;
        // The current time scale is saved before time is frozen at 0, so OnDisable can put it
        // back.
        _previousTimeScale = TimeManager.timeScale;
        TimeManager.timeScale = 0;
        // The previous selection is remembered and focus moves to the row at _currentIndex, so
        // reopening lands on the last focused command.
        if (eventSystem != null) _lastSelected = eventSystem.currentSelectedGameObject;
        if (entries != null && entries.Length > 0) {
            eventSystem.gameObject.SetActive(true);
            eventSystem.SetSelectedGameObject(entries[_currentIndex].gameObject);    
        }
        _eventSystemEnableState = eventSystem.enabled;
        currentDPadModule.enabled = true;
        shouldDisable = false;
    }

    private void OnDisable() {
        // Time is restored only when there is no GameManager or its level is ready; otherwise the
        // time scale is left as it is.
        if(!UnitySingleton<GameManager>.IsAvailable() || UnitySingleton<GameManager>.Instance.IsLevelReady) TimeManager.timeScale = _previousTimeScale;
        if (eventSystem != null) {
            // The event-system state and selection captured in OnEnable are put back only if the
            // canvas is still enabled, meaning OnEnable got past its early return.
            if (_canvas.enabled) { 
                eventSystem.gameObject.SetActive(_eventSystemEnableState);
                eventSystem.SetSelectedGameObject(_lastSelected);
            }
        }
        _canvas.gameObject.SetActive(false);
        _canvas.enabled = false;
        if (currentDPadModule != null) {
            currentDPadModule.enabled = false;
        }
        shouldDisable = false;
    }

    private void OnOpened() {
        enabled = true;
    }

    private void OnClosed() {
        enabled = false;
    }

    /// <summary>
    /// Saves each D-pad binding as the bound command's display name, or an empty string when
    /// nothing is bound. LoadCommandFromPlayerPrefs reads these values back by display name.
    /// </summary>
    private void OnDestroy() {
        PlayerPrefs.SetString("DPadUpDebugCommand", _assignedCommands.ContainsKey(InputControlType.DPadUp) ? _assignedCommands[InputControlType.DPadUp].debugCommand.GetDisplayName() : string.Empty);
        PlayerPrefs.SetString("DPadDownDebugCommand", _assignedCommands.ContainsKey(InputControlType.DPadDown) ? _assignedCommands[InputControlType.DPadDown].debugCommand.GetDisplayName() : string.Empty);
        PlayerPrefs.SetString("DPadLeftDebugCommand", _assignedCommands.ContainsKey(InputControlType.DPadLeft) ? _assignedCommands[InputControlType.DPadLeft].debugCommand.GetDisplayName() : string.Empty);
        PlayerPrefs.SetString("DPadRightDebugCommand", _assignedCommands.ContainsKey(InputControlType.DPadRight) ? _assignedCommands[InputControlType.DPadRight].debugCommand.GetDisplayName() : string.Empty);
    }

    void Update() {
        // Closing waits for Submit to be released after a command has run, so the menu goes away
        // only once that button comes up.
        if (shouldDisable && Input.GetButtonUp("Submit")) {
            Close();
        }
    }

    private void OnApplicationQuit() {
        foreach(DebugCommandGUI entry in entries) {
            entry.debugCommand.OnApplicationQuit();
        }
    }

     /// <summary>
     /// When the key exists, the row is found by the stored display name and the default type is
     /// ignored even if no row matches. Without the key, the first row whose command has exactly
     /// defaultCommand's type is bound.
     /// </summary>
     private void LoadCommandFromPlayerPrefs(string key, InputControlType input, System.Type defaultCommand) {
        DebugCommandGUI toFind;

        if (PlayerPrefs.HasKey(key)) {
            string debugCommandType = PlayerPrefs.GetString(key);
            toFind = entries.Where(entry => entry.debugCommand.GetDisplayName().Equals(debugCommandType)).FirstOrDefault();
        } else {
            toFind = entries.Where(entry => entry.debugCommand.GetType().Equals(defaultCommand)).FirstOrDefault();
        }

        if (toFind != null) {
            toFind.OnBind(GetBindImage(input));
            // Start calls this once per direction, so each key is added only once and Add never
            // meets a duplicate.
            _assignedCommands.Add(input, toFind);
            UnitySingleton<DebugManager>.Instance.BindCommand(input, toFind.debugCommand);
        }
    }

    private Dictionary<InputControlType, DebugCommandGUI> _assignedCommands = new Dictionary<InputControlType, DebugCommandGUI>();

    private Sprite GetBindImage(InputControlType inputType) {
        switch (inputType) {
            case InputControlType.DPadUp:
                return DPadUpSprite;
            case InputControlType.DPadDown:
                return DPadDownSprite;
            case InputControlType.DPadLeft:
                return DPadLeftSprite;
            case InputControlType.DPadRight:
                return DPadRightSprite;
        }

        // Any input other than the four D-pad directions gets no icon.
        return null;
    }

    /// <summary>
    /// Works as a toggle. Binding a row to the input it already holds unbinds it, both here and in
    /// DebugManager.
    /// </summary>
    public void BindCommand(DebugCommandGUI toBind, InputControlType input) {
        if (_assignedCommands.ContainsKey(input) && _assignedCommands[input] == toBind) {
            _assignedCommands.Remove(input);
            toBind.OnUnBind();
            UnitySingleton<DebugManager>.Instance.BindCommand(input, null);
           return;
        }

        // If DebugManager rejects the binding, nothing here changes and the previous holder keeps
        // its icon.
        if (!UnitySingleton<DebugManager>.Instance.BindCommand(input, toBind.debugCommand)) return;

        toBind.OnBind(GetBindImage(input));

        // When another row held this input, its icon is removed and it is replaced in the map.
        if (!_assignedCommands.ContainsKey(input)) {
            _assignedCommands.Add(input, toBind);
        } else {
            _assignedCommands[input].OnUnBind();
            _assignedCommands[input] = toBind;
        }
        
    }

    /// <summary>
    /// Runs the command through DebugManager, updates the row, and arms the close that Update
    /// performs on Submit release.
    /// </summary>
    public void ActiveCommand(DebugCommandGUI toActive) {
        UnitySingleton<DebugManager>.Instance.ActiveDebugCommand(toActive.debugCommand);
        toActive.OnActive();
        shouldDisable = true;
    }

    /// <summary>
    /// Scrolls the window one row per loop pass until newIndex is inside it. moveUp is true when
    /// the index grows, and MoveEntries then shifts every row up. For example, with rows 0–18
    /// shown, selecting 19 shifts once, hides row 0 and shows row 19, giving start 1 and end 19.
    /// Wrapping from row 0 to row 24 in a 25-row list loops six times.
    /// </summary>
    public void OnSelectionChanged(int newIndex) {
        bool moveUp = newIndex > _currentIndex;
        _currentIndex = newIndex;
        while (_currentIndex > _endIndex) {
            MoveEntries(moveUp);
            entries[_startIndex++].show = false;
            entries[++_endIndex].show = true;
        }

        while (_currentIndex < _startIndex) {
            MoveEntries(moveUp);
            entries[--_startIndex].show = true;
            entries[_endIndex--].show = false;
        }

        // Maps the window's start onto 0..1. With 6 hidden rows, start 1 gives about 0.167 and
        // start 6 gives 1.
        scrollBar.value = (1f/((float)_inactiveCount))*(float)_startIndex;
    }

    /// <summary>
    /// Moves every row, shown or hidden, by one row height (0.05) of the parent, keeping the
    /// relative layout. Unlike the build step, no rounding is applied here.
    /// </summary>
    private void MoveEntries(bool moveUp) {
        float toAdd = moveUp ? 0.05f : -0.05f;
        foreach (DebugCommandGUI debugCommand in entries) {
            debugCommand.rectTransform.anchorMin = new Vector2(0, debugCommand.rectTransform.anchorMin.y + toAdd);
            debugCommand.rectTransform.anchorMax = new Vector2(1, debugCommand.rectTransform.anchorMax.y + toAdd);
        }
    }

    /// <summary>
    /// If another menu group is open, it hands over to this one through CloseAndOpen. Otherwise the
    /// previous-menu link is reset before opening.
    /// </summary>
    public void Open() {
        if (UIMenuGroup._currentGroup != null && UIMenuGroup._currentGroup.CurrentMenuState == UIMenuGroup.MenuState.Open) {
            UIMenuGroup._currentGroup.CloseAndOpen(_menuGroup);
            return;
        }
        _menuGroup.ResetPrevious();
        _menuGroup.Open(true);
    }

    /// <summary>
    /// Goes back only when this menu's group is the current one, so calling it while another menu
    /// is on top does nothing.
    /// </summary>
    public void Close() {
        if (UIMenuGroup._currentGroup != null && UIMenuGroup._currentGroup == _menuGroup) UIMenuGroup.Back();
    }
}
