/*
 * Runs the mothership choice screen. Enabling opens the dialog menu; once it reports Opened, the
 * planet appears and the intro messages are typed in one at a time, each advanced by an outside
 * call to OnMessageEnded. After the last message and a delay, the player holds cancel or submit,
 * or the rebel or invade click, until that side's fill bar is full. Then RebelSelected or
 * InvasionSelected is raised, the menu closes and the planet disappears.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using InControl;
using UnityEngine.EventSystems;

public class UIMothershipChoice : MonoBehaviour
{
    [Serializable]
    public class Message
    {
        public string _id;

        public float _writeIn;

        public float _timeOnScreen;

        public float _writeOff;

        public float _delayBefore;
    }

    public Message[] _firstMessages;

    public float _delayBeforeChoice;

    public UIMenuGroup _dialogMenu;

    public Text _firstLabel;

    public GameObject _confirmPanel;
    public UIMenuInputElement _confirmInput;
    public Image _confirmFeedback;

    public UIMenuInputElement _cancelInput;
    public Image _cancelFeedback;

    public float _timeToConfirmChoice;

    public event Action StartChoice;
    public event Action RebelSelected;
    public event Action InvasionSelected;

    /// <summary>
    /// Click edge tracking: the setter records only changes, moving the old value into
    /// _clickInvadeLast.
    /// </summary>
    private bool _clickInvadeLast;
    private bool _clickInvadeNow;
   
    public bool ClickInvade
    {
        set
        {
            if ( value != _clickInvadeNow )
            {
                _clickInvadeLast = _clickInvadeNow;
                _clickInvadeNow = value;
            }
        }
    }
    private bool IsRebelClicked
    {
        get {
            return _clickRebelNow;
        }
    }

    /// <summary>
    /// True right after a true-to-false change; setting true and then false leaves last true and
    /// now false.
    /// </summary>
    private bool WasRebelClicked
    {
        get
        {
            return _clickRebelLast && !_clickRebelNow;
        }
    }
    
    private bool _clickRebelLast;
    private bool _clickRebelNow;
   
    public bool ClickRebel
    {
        set
        {
            if ( value != _clickRebelNow )
            {
                _clickRebelLast = _clickRebelNow;
                _clickRebelNow = value;
            }
        }
    }

    private bool IsInvadeClicked
    {
        get
        {
            return _clickInvadeNow;
        }
    }

    private bool WasInvadeClicked
    {
        get
        {
            return _clickInvadeLast && !_clickInvadeNow;
        }
    }
    
    /// <summary>
    /// Clears both click states so the next hold starts fresh.
    /// </summary>
    private void ResetClicks()
    {
        _clickInvadeLast = false;
        _clickRebelLast = false;
        ClickRebel = false;
        ClickInvade = false;
    }

    public PlanetChoiceVFX planet;

    public AkEventReference _playSelectSFX;
    public AkEventReference _stopSelectSFX;
    
    public AkEventReference _playHoldSFX;
    public AkEventReference _stopHoldSFX;

    private bool _playingSFX = false;

    void OnEnable()
    {
        _confirmPanel.gameObject.SetActive(false);
        _firstLabel.gameObject.SetActive(false);

        _dialogMenu.Open(false);
        // Subscribed after Open. The handler unsubscribes itself, so the intro starts once per
        // enable.
        _dialogMenu.Opened += OnOpened;
    }

    private void OnOpened()
    {
        _dialogMenu.Opened -= OnOpened;
        StartCoroutine(UpdateIntroMessagesCoroutine());
    }
    private IEnumerator UpdateIntroMessagesCoroutine()
    {
        // Waits one frame before showing the label and starting the messages.
        yield return null;
        _confirmPanel.gameObject.SetActive(false);
        _firstLabel.gameObject.SetActive(true);

        planet.Appear();

        _msgID = 0;
        // With no intro messages, the choice starts directly.
        if ( _msgID < _firstMessages.Length )
        {
            StartCoroutine( WriteOn( _firstMessages[_msgID]));
        }
        else
        {
            StartCoroutine( UpdateChoiceCoroutine());
        }
    }

    private IEnumerator UpdateChoiceCoroutine()
    {

        yield return new WaitForSeconds( _delayBeforeChoice );
        if(StartChoice != null)
        {
            StartChoice();
        }
        
        // If the current input module is not an InControlInputModule, the panel is shown but no
        // choice is read.
        InControlInputModule inputModule = UnityEngine.EventSystems.EventSystem.current.currentInputModule as InControlInputModule;
        _confirmPanel.gameObject.SetActive(true);
        _firstLabel.gameObject.SetActive( false );

        _confirmInput.SetLabel("Mothership_04_A");
        _cancelInput.SetLabel("Mothership_03_B");

        if ( inputModule != null )
        {
            float timePressed = 0;
            bool cancel = false;
            bool confirm = false;

            while ( !cancel && !confirm )
            {
                // Any release resets the hold: the timer, both bars and the planet return to zero
                // and the sounds stop.
                if ( UnitySingleton<InputControlManager>.Instance.GUICancelWasReleased()
                    || UnitySingleton<InputControlManager>.Instance.GUISubmitWasReleased()
                    || WasRebelClicked
                    || WasInvadeClicked)
                {
                    ResetClicks();

                    timePressed = 0;
                    _confirmFeedback.fillAmount = 0;
                    _cancelFeedback.fillAmount = 0;
                    planet.choice = 0;
                    StopSFX();
                }
                // Cancel is tested first, so if both are held the rebel side fills.
                if ( UnitySingleton<InputControlManager>.Instance.GUICancelIsPressed() 
                    || IsRebelClicked)
                {
                    ClickRebel = true;
                    timePressed += Time.deltaTime;
                    // timePressed is shared by both sides. For example, with _timeToConfirmChoice
                    // 2, one second held gives fill 0.5 and planet.choice -0.6; the submit side
                    // gives +0.6.
                    _cancelFeedback.fillAmount = timePressed / _timeToConfirmChoice;
                    planet.choice = -_cancelFeedback.fillAmount-0.1f;
                    StartSFX();
                }
                else if (UnitySingleton<InputControlManager>.Instance.GUISubmitIsPressed() 
                    || IsInvadeClicked)
                {
                    ClickInvade = true;
                    timePressed += Time.deltaTime;
                    _confirmFeedback.fillAmount = timePressed / _timeToConfirmChoice;
                    planet.choice = _confirmFeedback.fillAmount+ 0.1f;
                    StartSFX();
                }
                else
                {
                    // With nothing held, only the timer restarts; the bars keep their fill until a
                    // release resets them.
                    timePressed = 0;
                }

                // The loop ends when either bar reaches 1.
                cancel = _cancelFeedback.fillAmount >= 1;
                confirm = _confirmFeedback.fillAmount >= 1;

                yield return new WaitForEndOfFrame();
            }

            StopSFX();

            if (cancel && RebelSelected != null)
            {
                RebelSelected();
            }
            if (confirm && InvasionSelected != null)
            {
                InvasionSelected();
            }

            _dialogMenu.Close();
            planet.Disappear();
        }
    }

    private int _msgID;

    /// <summary>
    /// Called from outside when a message finishes, so _msgID must index a shown message. It erases
    /// the old text while the next one is typed in, or starts the choice after the last message.
    /// </summary>
    public void OnMessageEnded()
    {
        StartCoroutine( WriteOff( _firstMessages[_msgID] ) );
        _msgID++;
        if ( _msgID < _firstMessages.Length )
        {
            StartCoroutine( WriteOn( _firstMessages[_msgID] ) );
        }
        else
        {
            StartCoroutine( UpdateChoiceCoroutine() );
        }
    }
    private IEnumerator WriteOn( Message msg )
    {
        _firstLabel.text = string.Empty;
        string text = UnitySingleton<LocalizationManager>.Instance.GetText( msg._id );

        yield return new WaitForSeconds( msg._delayBefore );

        if ( msg._writeIn > 0 )
        {
            for ( float time = 0; time < msg._writeIn; time += Time.deltaTime )
            {
                // Reveals a share of characters in proportion to elapsed time; for example, 20
                // characters with _writeIn 2 at time 1 shows 10.
                _firstLabel.text = text.Substring( 0, (int)( text.Length * time / msg._writeIn ) );
                yield return new WaitForEndOfFrame();
            }
        }
        // Sets the full text once the loop ends; this is the only write when _writeIn is 0.
        _firstLabel.text = text;
    }

    private IEnumerator WriteOff( Message msg )
    {
        string text = _firstLabel.text;

        if ( msg._writeOff > 0 )
        {
            for ( float time = msg._writeOff; time >= 0; time -= Time.deltaTime )
            {
                // Counts down from _writeOff, so the text shrinks; 20 characters at half the time
                // leaves 10.
                _firstLabel.text = text.Substring( 0, (int)( text.Length * time / msg._writeOff ) );
                yield return new WaitForEndOfFrame();
            }
        }
    }

    private void StartSFX()
    {
        // _playingSFX stops the start events from being posted every frame of a hold, and nothing
        // starts while the game is paused.
        if ( !_playingSFX && UnitySingleton<GameManager>.Instance.gameSubState != GameSubState.Paused )
        {
            // An ID of 0 means no event is set, so that event is skipped.
            if ( _playSelectSFX.ID != 0 )
            {
                UnitySingleton<SoundManager>.Instance.PostEvent(_playSelectSFX, gameObject);
            }

            if ( _playHoldSFX.ID != 0 )
            {
                UnitySingleton<SoundManager>.Instance.PostEvent(_playHoldSFX, gameObject);
            }

            _playingSFX = true;
        }
    }

    private void StopSFX()
    {
        // Stop events are posted only after StartSFX has run.
        if ( _playingSFX )
        {
            if ( _stopSelectSFX.ID != 0 )
            {
                UnitySingleton<SoundManager>.Instance.PostEvent(_stopSelectSFX, gameObject);
            }
            if ( _stopHoldSFX.ID != 0 )
            {
                UnitySingleton<SoundManager>.Instance.PostEvent(_stopHoldSFX, gameObject);
            }
           
            _playingSFX = false;
        }
    }
}
