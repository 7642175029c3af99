/*
 * Connects the InControl input module on the same object to a set of UI actions, and keeps one
 * remembered UI selection steady across input device changes. Awake builds the actions, hands
 * Submit, Cancel and Move to the module, registers with InputControlManager and listens for device
 * changes. Each frame, Update compares the EventSystem's selection with the remembered one: valid
 * new choices are adopted, invalid ones are undone. When the device moves away from mouse, the
 * remembered selection is put back at once if a move is pressed, or else on the next move input.
 */
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(InControlInputModule))]
public class GUIInputModuleActionAdapter : MonoBehaviour
{
    /// <summary>
    /// Built anew in Awake by CreateActions and torn down in OnDestroy, so any value set in the
    /// inspector is replaced.
    /// </summary>
    public InputModuleActions actions;

    private InControlInputModule inputModule;
	
    /// <summary>
    /// Device type last seen; read from InputControlManager in Awake and updated by
    /// OnControlDeviceTypeChanged.
    /// </summary>
    private InputControlManager.EControlInputDeviceType currentInputDeviceType;

    /// <summary>
    /// Set when the device leaves mouse while something is still selected; Update then restores the
    /// remembered selection on the next move input and clears the flag.
    /// </summary>
    private bool checkLastMouseSelectedItemUnselection;

    private void Awake()
    {
        // Must run before the module is wired, because the module takes its actions from this set.
        CreateActions();

        currentInputDeviceType = UnitySingleton<InputControlManager>.Instance.currentInputDeviceType;
        inputModule = GetComponent<InControlInputModule>();
        if (inputModule != null)
        {
            inputModule.SubmitAction = actions.Submit;
            inputModule.CancelAction = actions.Cancel;
            inputModule.MoveAction = actions.Move;
            inputModule.allowMouseInput = currentInputDeviceType == InputControlManager.EControlInputDeviceType.Mouse;
        }
        UnitySingleton<InputControlManager>.Instance.UpdateGUIInputModule(this);

        GameEventManager.OnControlDeviceTypeChanged += OnControlDeviceTypeChanged;
    }

    private void OnDestroy()
    {
        GameEventManager.OnControlDeviceTypeChanged -= OnControlDeviceTypeChanged;
        // The manager may already be gone during teardown, so it is checked before this adapter is
        // unregistered.
        if(UnitySingleton<InputControlManager>.IsAvailable())
            UnitySingleton<InputControlManager>.Instance.UpdateGUIInputModule(null);

        DestroyActions();
    }

    private void CreateActions()
    {
        actions = new InputModuleActions();

        // Submit and Cancel always get opposite face buttons: enterButtonIsCross true gives Submit
        // Action1 and Cancel Action2, false swaps them, and without a GlobalGameManager Submit is
        // Action1.
        actions.Submit.AddDefaultBinding(UnitySingleton<GlobalGameManager>.IsAvailable() ? UnitySingleton<GlobalGameManager>.Instance.enterButtonIsCross ? InputControlType.Action1 : InputControlType.Action2 : InputControlType.Action1);
        actions.Submit.AddDefaultBinding(Key.Return);
        actions.Cancel.AddDefaultBinding(UnitySingleton<GlobalGameManager>.IsAvailable() ? UnitySingleton<GlobalGameManager>.Instance.enterButtonIsCross ? InputControlType.Action2 : InputControlType.Action1 : InputControlType.Action2);
        actions.Cancel.AddDefaultBinding(Key.Backspace);

        // Each action has a pad binding and a keyboard binding; the four directions below also get
        // a D-pad binding, and together they drive Move.
        actions.Delete.AddDefaultBinding(InputControlType.Action3);
        actions.Delete.AddDefaultBinding(Key.E);
        actions.Option.AddDefaultBinding(InputControlType.Action4);
        actions.Option.AddDefaultBinding(Key.O);
        actions.Details.AddDefaultBinding(InputControlType.RightTrigger);
        actions.Details.AddDefaultBinding(Key.P);
		
        actions.Up.AddDefaultBinding(InputControlType.LeftStickUp);
        actions.Up.AddDefaultBinding(Key.UpArrow);
        actions.Up.AddDefaultBinding(InputControlType.DPadUp);
        actions.Down.AddDefaultBinding(InputControlType.LeftStickDown);
        actions.Down.AddDefaultBinding(Key.DownArrow);
        actions.Down.AddDefaultBinding(InputControlType.DPadDown);
        actions.Left.AddDefaultBinding(InputControlType.LeftStickLeft);
        actions.Left.AddDefaultBinding(Key.LeftArrow);
        actions.Left.AddDefaultBinding(InputControlType.DPadLeft);
        actions.Right.AddDefaultBinding(InputControlType.LeftStickRight);
        actions.Right.AddDefaultBinding(Key.RightArrow);
        actions.Right.AddDefaultBinding(InputControlType.DPadRight);
    }

    /// <summary>
    /// Only acts on the selection while this component is active and enabled; the stored device
    /// type and the module's mouse flag are updated in every case.
    /// </summary>
    private void OnControlDeviceTypeChanged(InputControlManager.EControlInputDeviceType newDeviceType)
    {
        if (isActiveAndEnabled)
        {
            // Runs only when leaving mouse: a move pressed now restores the selection at once,
            // otherwise the restore waits in Update.
            if (currentInputDeviceType == InputControlManager.EControlInputDeviceType.Mouse)
            {
                if (IsMoveAction())
                {
                    if(inputModule is TGBInputModule)
                        ((TGBInputModule)inputModule).ClearAll();
                    if(EventSystem.current.currentSelectedGameObject == null)
                    {
                        // The EventSystem selection may have been cleared while the mouse was in
                        // use, so the remembered object is selected again.
                        if(currentSelectedGameObject != null)
                            EventSystem.current.SetSelectedGameObject(currentSelectedGameObject);
                    }
                }
                else if (EventSystem.current.currentSelectedGameObject != null)
                    checkLastMouseSelectedItemUnselection = true;
            }

            // Going back to mouse drops any restore still waiting.
            if (newDeviceType == InputControlManager.EControlInputDeviceType.Mouse)
                checkLastMouseSelectedItemUnselection = false;
        }
		
        currentInputDeviceType = newDeviceType;
        inputModule.allowMouseInput = currentInputDeviceType == InputControlManager.EControlInputDeviceType.Mouse;
    }

    /// <summary>
    /// True while the Move axes are pressed, or on the frame an arrow key goes down.
    /// </summary>
    private bool IsMoveAction()
    {
        return actions.Move.IsPressed || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow);
    }

    private void DestroyActions()
    {
        actions.Destroy();
    }

    /// <summary>
    /// Changed only by SetCurrentSelectedObject or by Update, and each time only to an object that
    /// passes IsValidMenuElement.
    /// </summary>
    public GameObject currentSelectedGameObject { get; private set; }

    public class InputModuleActions : PlayerActionSet
    {
        public PlayerAction Submit;
        public PlayerAction Cancel;
        public PlayerAction Delete;
        public PlayerAction Option;
        public PlayerAction Details;
        public PlayerAction Left;
        public PlayerAction Right;
        public PlayerAction Up;
        public PlayerAction Down;
        public PlayerTwoAxisAction Move;

        public InputModuleActions()
        {
            Submit = CreatePlayerAction("Submit");
            Cancel = CreatePlayerAction("Cancel");
            Delete = CreatePlayerAction("Delete");
            Option = CreatePlayerAction("Cheat");
            Details = CreatePlayerAction("Details");
            Left = CreatePlayerAction("Move Left");
            Right = CreatePlayerAction("Move Right");
            Up = CreatePlayerAction("Move Up");
            Down = CreatePlayerAction("Move Down");
            // The argument order gives Left and Right as the X axis and Down and Up as the Y axis.
            Move = CreateTwoAxisPlayerAction(Left, Right, Down, Up);           
        }
    }

    /// <summary>
    /// An object counts only if it is active and has an interactable Selectable, its own or the one
    /// its UIRectRaycastTarget points to; while a popup is open, the Selectable's object must also
    /// carry a UIPopup.
    /// </summary>
    private bool IsValidMenuElement(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
            return false;

        Selectable selectable = go.GetComponent<Selectable>();
        if (selectable == null)
        {
            UIRectRaycastTarget tg = go.GetComponent<UIRectRaycastTarget>();
            if(tg != null)
                selectable = tg._mySelectable.GetComponent<Selectable>();
        }
        
        if (selectable != null)
        {
            return selectable.IsInteractable() && (!UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen() || selectable.GetComponent<UIPopup>() != null);
        }
        return false;
    }

    /// <summary>
    /// Maps a selected object to the object that should be remembered: itself if interactable, or
    /// the target's _mySelectable for a raycast target, else null.
    /// </summary>
    private GameObject ValidateMenuElement(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
            return null;

        Selectable selectable = go.GetComponent<Selectable>();
        if(selectable == null)
        {
            UIRectRaycastTarget tg = go.GetComponent<UIRectRaycastTarget>();
            if(tg != null)
                return tg._mySelectable;
        }
        else if (selectable.IsInteractable())
        {
            return go;
        }
        return null;
    }

    public bool IsCurrentSelectedValid()
    {
        return IsValidMenuElement(currentSelectedGameObject);
    }

    /// <summary>
    /// Returns false and changes nothing when the object is not valid.
    /// </summary>
    public bool SetCurrentSelectedObject(GameObject go)
    {
        if (IsValidMenuElement(go))
        {
            currentSelectedGameObject = go;
            EventSystem.current.SetSelectedGameObject(currentSelectedGameObject);
            return true;
        }
        return false;
    }

    private void Update()
    {
        if (EventSystem.current != null)
        {
            // Carries out the restore left waiting by OnControlDeviceTypeChanged once a move input
            // arrives.
            if(this.checkLastMouseSelectedItemUnselection && IsMoveAction())
            {
                if(inputModule is TGBInputModule)
                    ((TGBInputModule)inputModule).ClearAll();
                if(EventSystem.current.currentSelectedGameObject == null)
                {
                    if(currentSelectedGameObject != null)
                        EventSystem.current.SetSelectedGameObject(currentSelectedGameObject);
                }
                checkLastMouseSelectedItemUnselection = false;
            }
            // A raycast target is swapped for the object it points to before the comparison.
            GameObject newSelectedGO = ValidateMenuElement(EventSystem.current.currentSelectedGameObject);
            if (newSelectedGO != currentSelectedGameObject)
            {
                // Passing ValidateMenuElement is not enough; popup rules and the interactable
                // check of a raycast target's object are applied here.
                if (IsValidMenuElement(newSelectedGO))
                {
                    currentSelectedGameObject = newSelectedGO;
                }
                else
                {
                    // Undoes the EventSystem's change, for example a click outside the open popup;
                    // if nothing was remembered yet this sets the selection to null.
                    EventSystem.current.SetSelectedGameObject(currentSelectedGameObject);
                }
            }
        }
    }
}
