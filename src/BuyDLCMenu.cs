using UnityEngine;

#if UNITY_STANDALONE
using Steamworks;
#endif

public class BuyDLCMenu : MonoBehaviour
{
    private UIMenuGroup _menu;
    public FirstMenu _firstMenu;
    public MainMenu _mainMenu;
    public GameObject _noOverlayText;
    public GameObject _noOverlaySpace;
    public UIMenuInputElement _startButton;
    bool storeAvailable;

    private void Awake()
    {
        _menu = GetComponent<UIMenuGroup>();
    }

    private void OnEnable()
    {
        storeAvailable = UnitySingleton<SocialManager>.Instance.IsStoreAvailable();
        _startButton.SetLabel(storeAvailable ? "UI_EXTRA_BUYDLC_BUTTON" : "UI_EXTRA_BUYDLC_BUTTON_NOOVERLAY");
        _noOverlayText.SetActive(!storeAvailable);
        _noOverlaySpace.SetActive(!storeAvailable);
    }

    private void Update()
    {
        if (UnityEngine.EventSystems.EventSystem.current.currentInputModule as InControl.InControlInputModule != null &&
            _menu.CurrentMenuState == UIMenuGroup.MenuState.Open &&
            !UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen() &&
            UnitySingleton<InputControlManager>.Instance.GUISubmitWasPressed(false))
        {
            UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Submit);
            if(storeAvailable)
                ShowStore();
            else
                GoBackToMainMenu();
        }
    }

    public void ShowStore()
    {
        DLCState state = UnitySingleton<SocialManager>.Instance.GetBernardDLCState();
        SteamSocial social = (SteamSocial)UnitySingleton<SocialManager>.Instance.Active;
        if (social != null)
        {
            if (state == DLCState.AVAILABLE)
            {
                social.ShowOneMoreFightInStoreOverlay(EOverlayToStoreFlag.k_EOverlayToStoreFlag_AddToCartAndShow);
            }
            else
            {
                social.ShowSoundtrackDlcInStoreOverlay(EOverlayToStoreFlag.k_EOverlayToStoreFlag_None);
            }
        }
    }
    public void GoBackToMainMenu()
    {
        _menu.Cancel();
    }
}
