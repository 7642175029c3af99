/*
 * Each frame, reads the active device's direction through a thresholded filter. On the first frame
 * a D-pad direction is held, it sends a BindEventData carrying that D-pad control to the selected
 * UI object and deactivates the InControl input module. On other frames it restores a selection,
 * trying the last one held and then the event system's first selected object, and reactivates the
 * module. It keeps track of the previously selected object so that a selection can be recovered.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using InControl;

[RequireComponent( typeof( InControlInputModule ))]
public class DebugDPadMapInput : MonoBehaviour
{
    private InputControlType _lastDPadState = InputControlType.None;
    private TwoAxisInputControl _direction;
    private InControlInputModule _inControlInputModule;

    private EventSystem _eventSystem;

    private GameObject _lastSelected;
    private GameObject _currentSelected;
    private Vector2 _lastVectorState = Vector2.zero;

    private void Awake()
    {
        _eventSystem = GetComponent<EventSystem>();
        _inControlInputModule = GetComponent<InControlInputModule>();
    }
 
    private void OnEnable()
    {
        _direction = new TwoAxisInputControl();
        _direction.StateThreshold = _inControlInputModule.analogMoveThreshold;
    }

    private void Update()
    {
        // The prior selection is recorded only when it changed and was non-null, so _lastSelected
        // is never overwritten with null.
        if (EventSystem.current.currentSelectedGameObject != _currentSelected && _currentSelected != null)
        {
            _lastSelected = _currentSelected;
        }
        
        _currentSelected = EventSystem.current.currentSelectedGameObject;

        _direction.Filter(InputManager.ActiveDevice.Direction, Time.deltaTime);

        // Reset every frame. The Y check runs after the X check, so a diagonal press reports the
        // vertical D-pad control.
        _lastDPadState = InputControlType.Action1;
        Vector2 direction = Vector2.zero;

        // An axis counts only when the filtered value passes the threshold and the raw D-pad axis
        // is non-zero, so stick input alone triggers no bind.
        if (Mathf.Abs(_direction.X) > _direction.StateThreshold && InputManager.ActiveDevice.DPad.X != 0f)
        {
            direction.x = Mathf.Sign(_direction.X);
            _lastDPadState = InputManager.ActiveDevice.DPad.X > 0f ? InputControlType.DPadRight : InputControlType.DPadLeft;
        }

        if (Mathf.Abs(_direction.Y) > _direction.StateThreshold && InputManager.ActiveDevice.DPad.Y != 0f)
        {
            direction.y = Mathf.Sign(_direction.Y);
            _lastDPadState = InputManager.ActiveDevice.DPad.Y > 0f ? InputControlType.DPadUp : InputControlType.DPadDown;
        }

        // The bind fires only on the change from no direction to some direction. While the pad
        // stays held, the else branch runs and the module is reactivated.
        if ( direction != Vector2.zero && _lastVectorState == Vector2.zero)
        {
            ExecuteEvents.Execute(_eventSystem.currentSelectedGameObject, new BindEventData(_eventSystem, _lastDPadState, null), BindEvents.BindHandler);
            _inControlInputModule.DeactivateModule();
        }
        else
        {
            if (EventSystem.current.currentSelectedGameObject == null)
            {
                EventSystem.current.SetSelectedGameObject(_lastSelected);
            }

            if (EventSystem.current.currentSelectedGameObject == null)
            {
                EventSystem.current.SetSelectedGameObject(EventSystem.current.firstSelectedGameObject);
            }
        
            _inControlInputModule.ActivateModule();
        }

        _lastVectorState = direction;
    }
}
