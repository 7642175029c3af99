/*
 * Text label that shows the signed-in user's display name, or _dummyGamertag otherwise, and is
 * shown only while the opened menu passes FirstMenu's check against _menuMask.
 */
using UnityEngine;
using UnityEngine.UI;

public class XboxShowGamertag : MonoBehaviour
{
    public FirstMenu _firstMenu;
    [BitMask(typeof(FirstMenusMask), true)]
    public FirstMenusMask _menuMask;
    public string _dummyGamertag;

    private Text _text;
    private Users.User _user;

    private void Awake()
    {
        _text = GetComponent<Text>();
        // Subscribed in Awake and removed only in OnDestroy, so the label keeps listening while
        // inactive and can turn itself back on.
        UIMenuGroup.OnMenuOpen += OnMenuOpen;
    }

    void OnMenuOpen(UIMenuGroup _menu)
    {
        if (!gameObject.activeInHierarchy)
        {
            if (_firstMenu.IsMenuAllowed(_menu, _menuMask))
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
            if (!_firstMenu.IsMenuAllowed(_menu, _menuMask))
            {
                gameObject.SetActive(false);
            }
        }
    }

    void OnEnable()
    {
        // Re-enabling redraws the text from the user last given to SetGamertag.
        SetGamertag(_user);
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
        UIMenuGroup.OnMenuOpen -= OnMenuOpen;
    }

    public void SetGamertag(Users.User user)
    {
        _user = user;
        // _text is fetched again if SetGamertag runs before Awake.
        if (_text == null)
        {
            _text = GetComponent<Text>();
        }
        if (_text != null)
        {
            if (user != null && user.IsSignedIn)
            {
                _text.text = user.GameDisplayName;
            }
            else
            {
                _text.text = _dummyGamertag;
            }
        }
    }
}
