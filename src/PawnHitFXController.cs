/*
 * Tints an AIPawn's renderer highlight to show hits and invincibility. Global hit events aimed at
 * this pawn set the hurt color for a time chosen by damage level, or the ignored-hit color for 0.1
 * s when no damage landed. Once that time passes, Update restores either the ignored color (while
 * FeedbackInvincibility holds) or the default. Each frame it also resyncs the renderer's
 * invincible flag whenever it differs from the controller.
 */
using UnityEngine;
using DG.Tweening;
#pragma warning disable 618

public class PawnHitFXController : MonoBehaviour
{
    AIPawn pawn;

    public Color defaultColor = Color.clear;
    public Color hurtColor = Color.red;
    public Color ignoredHitColor = Color.blue;

    /// <summary>
    /// Absolute Time.time at which the hit tint ends; -1 means no tint is pending.
    /// </summary>
    private float hitColorTimer = -1;

    // Use this for initialization
    void Start()
    {
        GameEventManager.OnHit += HandleOnHit;
        pawn = gameObject.GetComponent<AIPawn>();
    }

    void OnDestroy()
    {
        if (pawn)
        {
            pawn.guardianRenderer.SetInnerHighlightColor(defaultColor);
        }

        GameEventManager.OnHit -= HandleOnHit;
    }

    void HandleOnHit(HitResolution hitResolution)
    {
        if (!enabled)
        {
            return;
        }

        if (hitResolution.targetGo == pawn.gameObject)
        {
            // Hit
            if (hitResolution.effectiveDamage != EDamage.None)
            {
                pawn.guardianRenderer.SetInnerHighlightColor(hurtColor);
                pawn.guardianRenderer.SetInnerHighlight(1.0f);

                // A Medium hit at time 5.0 restores the color at 5.2.
                hitColorTimer = Time.time + GetHitColorTime(hitResolution.effectiveDamage);
            }
            else if (!pawn.pawnController.CheatingInvincibility() &&
                     hitResolution.hitProperties.type != HitProperties.EHitType.Any)
            {
                pawn.guardianRenderer.SetInnerHighlightColor(ignoredHitColor);
                pawn.guardianRenderer.SetInnerHighlight(1.0f);

                hitColorTimer = Time.time + 0.1f;
            }
        }
    }

    /// <summary>
    /// Any damage other than Light or Medium, including None, lasts 0.3 s.
    /// </summary>
    float GetHitColorTime(EDamage damage)
    {
        float hitTime = 0;
        if (damage == EDamage.Light)
        {
            hitTime = 0.1f;
        }
        else if (damage == EDamage.Medium)
        {
            hitTime = 0.2f;
        }
        else
        {
            hitTime = 0.3f;
        }

        return hitTime;
    }

    void HandleOnPawnInvicibleStateChanged()
    {
        // While a hit tint is pending only the flag is updated; Update restores the color once the
        // tint expires.
        if (hitColorTimer < 0)
        {
            if (pawn.pawnController.FeedbackInvincibility())
            {
                pawn.guardianRenderer.SetInnerHighlightColor(ignoredHitColor);
                pawn.guardianRenderer.SetInnerHighlight(1.0f);
                pawn.guardianRenderer.invincible = true;
            }
            else
            {
                pawn.guardianRenderer.SetInnerHighlightColor(defaultColor);
                pawn.guardianRenderer.SetInnerHighlight(0.0f);
                pawn.guardianRenderer.invincible = false;
            }
        }

        pawn.guardianRenderer.invincible = pawn.pawnController.FeedbackInvincibility();
    }

    void Update()
    {
        if (hitColorTimer > 0 && hitColorTimer < Time.time)
        {
            if (pawn.pawnController.FeedbackInvincibility())
            {
                pawn.guardianRenderer.SetInnerHighlightColor(ignoredHitColor);
                pawn.guardianRenderer.SetInnerHighlight(1.0f);
            }
            else
            {
                pawn.guardianRenderer.SetInnerHighlightColor(defaultColor);
                pawn.guardianRenderer.SetInnerHighlight(0.0f);
            }

            hitColorTimer = -1;
        }

        // Recomputed only when the flags differ, so the highlight is not reset every frame.
        if (pawn.guardianRenderer.invincible != pawn.pawnController.FeedbackInvincibility())
            HandleOnPawnInvicibleStateChanged();
    }
}
