/*
 * Starts a new speedrun through the main menu, either from a UI call to StartSpeedrun or when
 * submit is pressed. A submit press only counts while this menu group is open, the InControl input
 * module is active and no popup is shown. The start button's label is reset each time the
 * component is enabled.
 */
using UnityEngine;
using InControl;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class SpeedrunMenu : MonoBehaviour
{
    UIMenuGroup _menu;

    public MainMenu _mainMenu;

    public UIMenuInputElement _startButton;

    void Awake()
    {
        _menu = GetComponent<UIMenuGroup>();   
    }

    void OnEnable()
    {
        _startButton.SetLabel("PU_SPEEDRUN_INTRO");
    }

    void Update()
    {
        if (EventSystem.current.currentInputModule as InControlInputModule != null &&
            _menu.CurrentMenuState == UIMenuGroup.MenuState.Open && !UIPopupManager.Instance.IsPopUpOpen())
        {
            if (InputControlManager.Instance.GUISubmitWasPressed(false))
            {
                StartSpeedrun();
            }
        }
    }

    public void StartSpeedrun()
    {
        _mainMenu.NewSpeedrun();
    }
}
