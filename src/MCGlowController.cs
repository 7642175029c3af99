/*
 * Drives a character's emission glow on a renderer material and the color of its sword arcs. In
 * arena play it listens to global game events (hit streak, tension, boost, heal pickup, hits,
 * close combat, reset) and folds the resulting flags into one state. The state setter then picks a
 * gradient position and a base intensity. Each Update blends that base toward full glow by the
 * pawn controller's boost ratio and writes the material only when the value changes. A parent pawn
 * without a player controller outside the arena instead copies a bone's x scale into the emission
 * in LateUpdate, and Update does nothing for it.
 */
using UnityEngine;
using System.Collections;

public class MCGlowController : MonoBehaviour
{
    public Renderer m_renderer;
    public Gradient colors;
    [Range(0, 1)]
    public float colorLerp;
    /// <summary>
    /// Last gradient position written to the material; UpdateFinalColor writes only when the new
    /// position differs from it.
    /// </summary>
    private float oldColorLerp;
    [Range(0, 200)]
    public int intensity;

    /// <summary>
    /// Glow earned from the hit streak, 0 to 100; it becomes the intensity again whenever the state
    /// returns to Normal.
    /// </summary>
    private int hitStreakIntensity;
    /// <summary>
    /// Last intensity sent to the material; starting at 100 means the first frame writes unless its
    /// value is exactly 100.
    /// </summary>
    private int oldIntensity = 100;

    public MCSwordElectricArcs swordArcs;

    private MCState _currentState = MCState.Normal;

    /// <summary>
    /// Streak-to-glow scale: a streak of 2 gives 66.6, rounded to 67, and a streak of 3 gives 99.9,
    /// rounded to 100, which is full glow.
    /// </summary>
    public float hitStreakToGlowValueRatio = 33.3f;

    private MCState currentState
    {
        get
        {
            return _currentState;
        }
        // Acts only on a real change, so setting the same state again leaves intensity as it is.
        // Normal restores the hit-streak glow; every other state forces intensity 100 with its own
        // gradient position.
        set
        {
            if (_currentState != value)
            {
                _currentState = value;
                switch (_currentState)
                {
                    case MCState.Normal:
                        {
                            colorLerp = NormalColorGradientValue;
                            intensity = hitStreakIntensity;
                            break;
                        }
                    case MCState.Tension:
                        {
                            colorLerp = TensionColorGradientValue;
                            intensity = 100;
                            break;
                        }
                    case MCState.Taunt:
                        {
                            colorLerp = TauntColorGradientValue;
                            intensity = 100;
                            break;
                        }
                    case MCState.Heal:
                        {
                            colorLerp = HealColorGradientValue;
                            intensity = 100;
                            break;
                        }
                }
            }
        }
    }

    private bool tensionMode
    {
        get;
        set;
    }

    private bool boostMode
    {
        get;
        set;
    }

    private bool boostCharge
    {
        get;
        set;
    }

    private bool healMode
    {
        get;
        set;
    }

    private Coroutine healCoroutine;

    /// <summary>
    /// Positions along the colors gradient, 0 to 1, one per state; boost uses the Taunt position.
    /// </summary>
    const float NormalColorGradientValue = 0.0f;
	const float HealColorGradientValue = 0.25f;
    const float TauntColorGradientValue = 0.75f;
    const float TensionColorGradientValue = 1.0f;

    enum MCState
    {
        Normal,
        Tension,
        Taunt,
        Heal
    };

    private PlayerPawnController ppc = null;
    private bool currentIsBoostCharging = false;
    private bool lastIsBoostCharging = false;

    public VFXTimeline boostChargeVFX = null;
    public VFXTimeline boostChargeMaxVFX = null;

    public Transform boneToIntensity = null;
    /// <summary>
    /// When true the glow follows boneToIntensity in LateUpdate and Update returns at once.
    /// </summary>
    private bool boneToIntensityActive = false;

    public bool swordsArcsOnCcmOnly = true;

    void Start()
    {
        ResetVariables();

        boneToIntensityActive = false;

        // The pawn controller found on the parent feeds the boost ratio and the charging state
        // used each frame.
        ppc = transform.parent.GetComponent<PlayerPawnController>();

        if (ppc)
        {
            // Path pawns let the player cycle the glow by hand in Update.
            if (GameManager.IsGameStatePath(ppc.pawn.gameStateOwner) || GameManager.IsGameStateFreeWordPath(ppc.pawn.gameStateOwner))
            {
                isPathPawn = true;
            }
        }
        else
        {
            IGSPawn pawn = transform.parent.GetComponent<IGSPawn>();
            if (pawn)
            {
                if (pawn.gameStateOwner == GameState.Arena)
                {
                    // Clearing the bone keeps this arena pawn on the event-driven path rather than
                    // the bone path.
                    boneToIntensity = null;

                    GameEventManager.OnPlayerHitStreakChange += OnPlayerHitStreakChange;
                    GameEventManager.OnTensionModeChange += OnTensionModeChange;
                    GameEventManager.OnBoostActive += OnBoostActive;
                    GameEventManager.OnCloseCombatModeChange += OnCloseCombatModeChange;
                    GameEventManager.OnGameReset += OnGameReset;
                    GameEventManager.OnHealProjectilePickedup += OnHealProjectilePickedup;
                    GameEventManager.OnHit += OnHit;
                }
                else
                {
                    boneToIntensityActive = true;
                }
            }
        }

        // Player-controlled pawns get the same arena subscriptions; the two blocks never both run,
        // since the first one needs ppc to be null.
        if (ppc && ppc.pawn.gameStateOwner == GameState.Arena)
        {
            GameEventManager.OnPlayerHitStreakChange += OnPlayerHitStreakChange;
            GameEventManager.OnTensionModeChange += OnTensionModeChange;
            GameEventManager.OnBoostActive += OnBoostActive;
            GameEventManager.OnCloseCombatModeChange += OnCloseCombatModeChange;
            GameEventManager.OnGameReset += OnGameReset;
            GameEventManager.OnHealProjectilePickedup += OnHealProjectilePickedup;
            GameEventManager.OnHit += OnHit;
        }
    }

    void OnDestroy()
    {
        // Removing a handler that was never added is harmless for C# events, so this runs
        // whichever branch Start took.
        GameEventManager.OnPlayerHitStreakChange -= OnPlayerHitStreakChange;
        GameEventManager.OnTensionModeChange -= OnTensionModeChange;
        GameEventManager.OnBoostActive -= OnBoostActive;
        GameEventManager.OnCloseCombatModeChange -= OnCloseCombatModeChange;
        GameEventManager.OnGameReset -= OnGameReset;
        GameEventManager.OnHealProjectilePickedup -= OnHealProjectilePickedup;
        GameEventManager.OnHit -= OnHit;
    }

    void OnGameReset()
    {
        ResetVariables();
    }

    /// <summary>
    /// Arcs start hidden when they are limited to close combat mode. Setting Normal restores the
    /// streak glow, so intensity is zeroed after it, and the max-glow event is cleared only if it
    /// had been raised.
    /// </summary>
    void ResetVariables()
    {
        if (swordArcs != null)
        {
            swordArcs.gameObject.SetActive(swordsArcsOnCcmOnly ? false : true);
        }

        currentState = MCState.Normal;
        intensity = 0;
        if (hitStreakIntensity == 100)
        {
            GameEventManager.MCGlowMaxActive(false);
        }
        hitStreakIntensity = 0;
        tensionMode = false;
        boostMode = false;
        healMode = false;

        // Recomputes the state from the cleared flags, which lands on Normal.
        ProcessCurrentState();

        if (healCoroutine != null)
        {
            StopCoroutine(healCoroutine);
        }
    }

    void OnHit(HitResolution hitResolution)
    {
        // Only nonzero damage to the player ends heal mode; the cast truncates, so 0.6 damage
        // counts as zero and heal continues.
        if (healMode && hitResolution.targetPawnOwner && hitResolution.targetPawnOwner.IsPlayer() && (int)hitResolution.effectiveDamage != 0)
        {
            healMode = false;
            ProcessCurrentState();
        }
    }

    void OnHealProjectilePickedup(GameObject go, HitProperties properties)
    {
        if (go.GetComponent<PlayerPawn>() != null)
        {
            healMode = true;
            ProcessCurrentState();

            // A second pickup restarts the timer, so heal lasts healDuration from the latest
            // pickup.
            if (healCoroutine != null)
            {
                StopCoroutine(healCoroutine);
            }
            healCoroutine = StartCoroutine(HealTimer(healDuration));
        }
    }

    public float healDuration = 1.5f;
    IEnumerator HealTimer(float duration)
    {
        yield return Yielders.WaitForSeconds(duration);
        healMode = false;
        ProcessCurrentState();
    }

    void OnTensionModeChange(bool bOn)
    {
        tensionMode = bOn;
        ProcessCurrentState();
    }

    void OnBoostActive(bool bActive)
    {
        boostMode = bActive;
        ProcessCurrentState();

        // A boost change also swaps which charge effect plays while charging.
        ProcessBoostCharge();
    }

    void ProcessBoostCharge()
    {
        // Needs the player controller and both effects. While charging, the normal charge effect
        // plays outside boost and the max effect inside it; when charging stops, both stop.
        if(!(ppc && boostChargeVFX && boostChargeMaxVFX))
        {
            return;
        }

        if (currentIsBoostCharging)
        {
            if(!boostMode)
            {
                boostChargeVFX.Play();
            }
            else
            {
                boostChargeMaxVFX.Play();
            }
        }
        else
        {
            boostChargeVFX.Stop();
            boostChargeMaxVFX.Stop();
        }
    }

    /// <summary>
    /// Priority is heal over boost (Taunt) over tension over Normal, so a heal pickup during boost
    /// still shows the heal color.
    /// </summary>
    void ProcessCurrentState()
    {
        if (healMode)
        {
            currentState = MCState.Heal;
        }
        else if (boostMode)
        {
            currentState = MCState.Taunt;
        }
        else if (tensionMode)
        {
            currentState = MCState.Tension;
        }
        else
        {
            currentState = MCState.Normal;
        }
    }

    private bool isPathPawn = false;

    void Update()
    {
        if (boneToIntensityActive)
        {
            return;
        }

        // Each release of action 4 in normal play steps the glow 0, 33, 66, 99 and back to 0,
        // since 99 + 33 = 132 reaches 100.
        if (isPathPawn && InputControlManager.Instance.Action4WasReleased() && GameManager.Instance.gameSubState == GameSubState.Normal)
        {
            intensity += 33;

            GameEventManager.AchievementEvent(AchievementEvent.EAchievementEvent.PathGlow);

            if (intensity >= 100)
            {
                intensity = 0;
            }
        }

        UpdateBoostChargeTracking();

        UpdateFinalIntensity();

        UpdateFinalColor();

        if (swordArcs != null)
        {
            // Arc color is the gradient color scaled by intensity as a percent, e.g. intensity 50
            // halves it; this uses the base intensity, not the boost-blended value.
            swordArcs.mainColor = colors.Evaluate(colorLerp) * intensity * 0.01f;
        }
    }

    void LateUpdate()
    {
        if (boneToIntensityActive)
        {
            colorLerp = 0f;

            if (boneToIntensity != null)
            {
                // Only a positive x scale is applied, so a zero or negative scale keeps the
                // previous emission.
                if (boneToIntensity.localScale.x > 0)
                {
                    m_renderer.material.SetFloat("_EmissionIntensity", Mathf.Abs(boneToIntensity.localScale.x));
                }
            }
            else
            {
                // Without a bone, bone-mode pawns hold a fixed emission.
                m_renderer.material.SetFloat("_EmissionIntensity", 0.5f);
            }
        }
        else
        {
            boneToIntensityActive = false;
        }
    }

    void UpdateBoostChargeTracking()
    {
        if (ppc == null)
        {
            return;
        }

        // Acts only on edges of the charging flag, so the effects are not restarted every frame.
        currentIsBoostCharging = ppc.pawnStateController.currentState.IsBoostCharging();
        if (currentIsBoostCharging != lastIsBoostCharging)
        {
            ProcessBoostCharge();
            lastIsBoostCharging = currentIsBoostCharging;
        }
    }

    void UpdateFinalIntensity()
    {
        int theIntensity = intensity;
        if (ppc != null)
        {
            // Blends toward full glow by boost ratio: intensity 33 at ratio 0.5 gives 66.5,
            // truncated to 66, which is written as emission 0.66.
            theIntensity = (int)Mathf.Lerp(intensity, 100f, ppc.boostRatio);
        }

        if (oldIntensity != theIntensity)
        {
            // At or below 10 the emission is held at a fixed floor; up to 100 it is a percentage;
            // above 100 it is 1 plus a PingPong scaled to 0 to 1, giving 1 to 2.
            if (theIntensity <= 10)
            {
                m_renderer.material.SetFloat("_EmissionIntensity", 0.099999994f);
            }
            else if (theIntensity <= 100)
            {
                m_renderer.material.SetFloat("_EmissionIntensity", theIntensity * 0.01f);
            }
            else
            {
                m_renderer.material.SetFloat("_EmissionIntensity", (100f + Mathf.PingPong(Time.time * 500f, 100f)) * 0.01f);
            }

            oldIntensity = theIntensity;
        }
    }

    void UpdateFinalColor()
    {
        float finalColorLerp = colorLerp;

        if (ppc != null)
        {
            // Any positive boost ratio snaps the color to the Taunt position; at zero or below,
            // Mathf.Lerp clamps its factor and returns colorLerp.
            if (ppc.boostRatio > 0)
            {
                finalColorLerp = TauntColorGradientValue;
            }
            else
            {
                finalColorLerp = Mathf.Lerp(colorLerp, TauntColorGradientValue, ppc.boostRatio);
            }
        }

        if (oldColorLerp != finalColorLerp)
        {
            m_renderer.material.SetColor("_EmissionColor", colors.Evaluate(finalColorLerp));

            oldColorLerp = finalColorLerp;
        }
    }

    void OnPlayerHitStreakChange(int previousValue, int newValue)
    {
        int previousIntensity = hitStreakIntensity;
		// Clamped to 0 to 100 before rounding, so long streaks stop at full glow.
		hitStreakIntensity = Mathf.RoundToInt(Mathf.Clamp(newValue * hitStreakToGlowValueRatio, 0f, 100f));

        // Raises the max-glow event on reaching 100 and clears it on leaving 100, once per
        // transition.
        if (previousIntensity != hitStreakIntensity)
        {
            if (hitStreakIntensity == 100)
            {
                GameEventManager.MCGlowMaxActive(true);
            }
            else if (previousIntensity == 100)
            {
                GameEventManager.MCGlowMaxActive(false);
            }
        }

        // Outside Normal the state owns intensity; the new streak glow waits until the setter
        // returns to Normal.
        if (currentState == MCState.Normal)
        {
            intensity = hitStreakIntensity;
        }
    }

    void OnCloseCombatModeChange(bool value)
    {
        // Inactive objects, and arcs that are not limited to close combat, ignore close combat
        // changes.
        if(!gameObject.activeInHierarchy)
        {
            return;
        }

        if(!swordsArcsOnCcmOnly)
        {
            return;
        }

        if (swordArcs != null)
        {
            swordArcs.gameObject.SetActive(value);
        }
    }
}
