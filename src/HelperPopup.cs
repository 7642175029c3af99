/*
 * Each time the menu group opens, walks the popup list a frame at a time and shows a localized
 * one-button popup for every entry still flagged as new feedback, or for all entries when
 * forcePopUps is set. The OK callback clears _lock and removes that feedback, and the game data is
 * saved once at the end if anything was shown.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UIMenuGroup))]
public class HelperPopup : MonoBehaviour {

  public bool forcePopUps;

  [System.Serializable]
  public class Popup
  {
    public string _id;
    public string _textID;
    public string _okID;
  }

  public Popup[] _popup;

  private bool _lock;
  private UIMenuGroup _rootMenu;

  void Awake()
  {
    _rootMenu = GetComponent<UIMenuGroup>();
    _rootMenu.Opened += OnOpen;
  }
  
  void OnDestroy()
  {
    _rootMenu.Opened -= OnOpen;
  }

  void OnOpen()
  {
    StartCoroutine(OpenPopup());
  }

  IEnumerator OpenPopup()
  {
    yield return new WaitForEndOfFrame();
    if (_popup != null)
    {
      bool toSave = false;
      int i = 0;
      while (i < _popup.Length)
      {
        yield return new WaitForEndOfFrame();
        var p = _popup[i];
        if (UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.uiFeedbacks.IsNewFeedback(p._id) || forcePopUps)
        {
          _lock = true;
          toSave = true;
          UnitySingleton<UIPopupManager>.Instance.OpenPopup(string.Empty, UnitySingleton<LocalizationManager>.Instance.GetText(p._textID), UnitySingleton<LocalizationManager>.Instance.GetText(p._okID), () =>
          {
            _lock = false;
            UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.uiFeedbacks.RemoveUIFeedback(p._id);
          }, string.Empty, null, UIPopupManager.PopUpType.Normal);
        }
        // Holds the loop on this entry until the popup's OK callback clears the lock, so popups
        // appear one after another.
        while (_lock)
        {
          yield return new WaitForEndOfFrame();
        }
        i += 1;
      }
      if (toSave)
      {
        UnitySingleton<GlobalGameManager>.Instance.Save();
      }
    }
  }
}
