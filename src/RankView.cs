/*
 * Shows one leaderboard row. Init either fills rank, user ID and formatted value from a score, or
 * puts a single text into the name and value fields. Selecting the row switches all three texts to
 * _SelectedFont, and deselecting restores the fonts captured in Awake while tracking isSelected.
 * Submitting invokes _onClick unless a popup is open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class RankView : UISelectable, ISubmitHandler
{
    public Text _rankText;
    public Text _playerNameText;
    public Text _valueText;
    public Image _flagImage;
    public Font _SelectedFont;

    private Font _rankFont;
    private Font _playerNameFont;
    private Font _valueFont;

    public UnityEvent _onClick;

    public bool isSelected { get; private set; }

    public TGBScore score { get; private set; }

    #region MonoBehaviour
    protected override void Awake()
    {
        base.Awake();

        // The fonts are captured before any selection, so RestoreFont returns each text to its own
        // original font.
        _rankFont = _rankText.font;
        _playerNameFont = _playerNameText.font;
        _valueFont = _valueText.font;

        isSelected = false;
    }
    #endregion

    public void Init(TGBScore score, string formattedValue)
    {
        this.score = score;
        _rankText.text = score.rank.ToString();
        _playerNameText.text = score.userID;
        _valueText.text = formattedValue;

        isSelected = false;
    }

    /// <summary>
    /// This overload leaves score, the rank text and isSelected unchanged.
    /// </summary>
    public void Init(string text)
    {
        _valueText.text = text;
        _playerNameText.text = text;
    }

    private void ChangeFont(Font font)
    {
        _rankText.font = font;
        _playerNameText.font = font;
        _valueText.font = font;
    }

    private void RestoreFont()
    {
        _rankText.font = _rankFont;
        _playerNameText.font = _playerNameFont;
        _valueText.font = _valueFont;
    }

    public void SetCountryFlag(Sprite sprite)
    {
        _flagImage.sprite = sprite;
    }

    public void OnSubmit(BaseEventData data)
    {
        // A missing popup manager counts as no popup, so submit still fires in that case.
        if (UnitySingleton<UIPopupManager>.Instance == null || !UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen())
            _onClick.Invoke();
    }

    protected override void OnSelected()
    {
        base.OnSelected();
        ChangeFont(_SelectedFont);
        isSelected = true;
    }

    protected override void OnDeselected()
    {
        base.OnDeselected();
        RestoreFont();
        isSelected = false;
    }

    public string GetPlayerName()
    {
        return score.userID;
    }
}
