/*
 * Drives the arena HUD: a grab quick-time-event prompt whose animator plays reset, success or fail
 * sequences, a player message that fades out, and HUD visibility tied to a graphics setting. Game
 * events feed the grab handlers, which set animator triggers and raise waitForGrabAnimEnd; Update
 * then hides the prompt once that animation has played through. The showGrabInput setter and the
 * event handlers rely on the animator and sound handler cached in Init. When no arena boss pawn
 * exists, Start deactivates the whole object before any event is subscribed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerGUI : UnitySingleton<PlayerGUI>
{
    public Text playerMessageText;

    public GameObject grabInputArea;

    private Animator grabInputPanelAnimator;
    private GrabSFXHandler grabSFXhandler;

    public DoubleGauge bossHealthGauge;

    public float bossHealthGaugeUpSpeed = 0.1f;
    public float bossHealthGaugeDownSpeed = 0.5f;

    private Canvas _hudCanvas;

    private bool _showGrabInput;
    private bool isGrabSuccess;

    private bool waitForGrabAnimEnd;

    /// <summary>
    /// The setter acts only on a real change, so assigning the current value again does nothing.
    /// Showing activates the panel, fires the reset trigger and clears both flags. Hiding
    /// deactivates the panel and clears the same flags.
    /// </summary>
    public bool showGrabInput
    {
        get
        {
            return _showGrabInput;
        }
        set
        {
            if (!_showGrabInput && value)
            {
                grabInputPanelAnimator.gameObject.SetActive(true);
                grabInputPanelAnimator.SetTrigger(UnitySingleton<HashManager>.Instance.TGrabInputUIReset);
                _showGrabInput = true;
                isGrabSuccess = false;
                waitForGrabAnimEnd = false;
            }
            else if (_showGrabInput && !value)
            {
                grabInputPanelAnimator.gameObject.SetActive(false);
                _showGrabInput = false;
                isGrabSuccess = false;
                waitForGrabAnimEnd = false;
            }
        }
    }

    #region MonoBehaviour
    public override void Init()
    {
        base.Init();

        _hudCanvas = GetComponent<Canvas>();
        grabInputPanelAnimator = grabInputArea.GetComponent<Animator>();
        grabSFXhandler = grabInputArea.GetComponent<GrabSFXHandler>();
    }

    private void Start()
    {
        Pawn bossPawn = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
        // Without an arena boss the HUD stays hidden for the scene, and none of the game events or
        // settings callbacks below are hooked up.
        if (bossPawn == null)
        {
            gameObject.SetActive(false);
            return;
        }

        GameEventManager.OnGrabQTEActivate += OnGrabQTEActivate;
        GameEventManager.OnGrabQTESuccess += OnGrabQTESuccess;
        GameEventManager.OnGrabQTEFail += OnGrabQTEFail;
        GameEventManager.OnGameReset += OnGameReset;

        // The text component is left enabled but its alpha is set to 0, so it stays invisible
        // until ShowMessage raises the alpha to 1.
        playerMessageText.enabled = true;
        playerMessageText.color = new Color(playerMessageText.color.r, playerMessageText.color.g, playerMessageText.color.b, 0f);

        // If settings are already loaded they are applied at once; otherwise OnSettingsReady runs
        // later and removes itself from the ready event after its first call.
        if (SettingsManager.Instance.IsReady)
            OnSettingsReady();
        else
            SettingsManager.Instance.OnSettingsReady += OnSettingsReady;
    }

    void OnDestroy()
    {
        GameEventManager.OnGrabQTEActivate -= OnGrabQTEActivate;
        GameEventManager.OnGrabQTESuccess -= OnGrabQTESuccess;
        GameEventManager.OnGrabQTEFail -= OnGrabQTEFail;
        GameEventManager.OnGameReset -= OnGameReset;

        SettingsManager.Instance.Data._graphicsSettings.DisplayHUDChanged -= OnDisplayHudChanged;

        StopAllCoroutines();
    }

    private void OnGameReset()
    {
        showGrabInput = false;
    }

    private void Update()
    {
        // Update only polls while a success or fail animation is pending. Skipping frames where
        // the layer is in a transition avoids reading the previous state's time during a blend;
        // normalizedTime >= 1 means the current state has played once, and the prompt is then
        // hidden.
        if (waitForGrabAnimEnd && !grabInputPanelAnimator.IsInTransition(0))
        {
            if (grabInputPanelAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                showGrabInput = false;
            }
        }
    }
    #endregion

    #region GameEvents
    private void OnGrabQTEActivate(bool activate)
    {
        if (activate)
        {
            showGrabInput = true;
        }
        else
        {
            // A deactivation after a success plays nothing here, because the success trigger
            // already ran. Otherwise the fail animation plays and the prompt waits for it to end.
            if (!isGrabSuccess)
            {
                grabInputPanelAnimator.SetTrigger(UnitySingleton<HashManager>.Instance.TGrabInputUIFail);
                waitForGrabAnimEnd = true;
            }
        }
    }

    private void OnGrabQTESuccess()
    {
        // Setting isGrabSuccess first stops a later deactivation event from also firing the fail
        // trigger.
        isGrabSuccess = true;
        grabInputPanelAnimator.SetTrigger(UnitySingleton<HashManager>.Instance.TGrabInputUISuccess);
        waitForGrabAnimEnd = true;
        grabSFXhandler.OnGrabSuccess();
    }

    private void OnGrabQTEFail()
    {
        // The fail event only plays sound; the fail animation comes from the deactivation path in
        // OnGrabQTEActivate.
        grabSFXhandler.OnGrabFail();
    }
    #endregion

    public override bool IsDontDestroyOnLoad()
    {
        return false;
    }

    public void ShowMessage(string message, float duration = 3f)
    {
        // The message is wrapped in quotes with a fixed suffix, so "X" is shown as "X" command
        // activated, at full alpha.
        playerMessageText.text = "\"" + message + "\" command activated";
        playerMessageText.color = new Color(playerMessageText.color.r, playerMessageText.color.g, playerMessageText.color.b, 1f);
        // Stopping by name works because the fade is also started by its string name. When
        // playerGUIEnabled is false, the message stays fully visible and no fade runs.
        StopCoroutine("FadeOutPlayerMessage");

        if (UnitySingleton<UIGameStateHandler>.Instance.playerGUIEnabled)
            StartCoroutine("FadeOutPlayerMessage", duration);
    }

    IEnumerator FadeOutPlayerMessage(float duration)
    {
        // Alpha drops by 1/duration per second, so the default 3 s fades from 1 to 0 in about 3 s.
        // A duration of 0 gives an infinite rate, and MoveTowards reaches 0 on the first step.
        float delta = 1f / duration;

        while (playerMessageText.color.a > 0f)
        {
            Color tempColor = playerMessageText.color;
            tempColor.a = Mathf.MoveTowards(tempColor.a, 0f, delta * Time.deltaTime);
            playerMessageText.color = tempColor;
            yield return Yielders.EndOfFrame;
        }
    }

    private void OnDisplayHudChanged(bool value)
    {
        _hudCanvas.enabled = value;
    }

    private void OnSettingsReady()
    {
        // Subscribes to later changes, applies the current value at once, then unsubscribes from
        // the ready event so this runs only once.
        SettingsManager.Instance.Data._graphicsSettings.DisplayHUDChanged += OnDisplayHudChanged;
        OnDisplayHudChanged(SettingsManager.Instance.Data._graphicsSettings.DisplayHUD);
        SettingsManager.Instance.OnSettingsReady -= OnSettingsReady;
    }
}
