/*
 * Drives the sword trail on this object for the pawn found above it in the hierarchy. Start finds
 * the XWeaponTrail and the parent Pawn. Only when a trail exists does it subscribe to the global
 * sword-animation events, apply the frame, granularity and fps tweakables, switch the trail off
 * and choose its colour from the pawn name. The start and end events then switch the trail on and
 * off, but only for events about the owner's GameObject. OnDestroy removes the subscriptions under
 * the same condition used in Start.
 */
using UnityEngine;
using Xft;

public class SwordTrailHandler : MonoBehaviour
{
    /// <summary>
    /// Null when the object has no trail; the component then does nothing.
    /// </summary>
    XWeaponTrail xWeaponTrail;

    Color defaultColor = Color.white;
    /// <summary>
    /// Set once in Start; it stays null if no Pawn is found among the parents.
    /// </summary>
    Pawn pawnOwner { get; set; }    

    void Start()
    {
        xWeaponTrail = GetComponent<XWeaponTrail>();
        pawnOwner = GetComponentInParent<Pawn>();

        // Unity's implicit bool test on the trail component.
        if (xWeaponTrail)
        {
            GameEventManager.OnSwordAnimStart += OnSwordAnimStart;
            GameEventManager.OnSwordAnimEnd += OnSwordAnimEnd;
            SetDefaultSettings();
            SetDefaultColor();
        }
    }

    void SetDefaultSettings()
    {
        xWeaponTrail.MaxFrame = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.maxFrame;
        xWeaponTrail.Granularity = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.granularity;
        xWeaponTrail.Fps = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.fps;
        // The trail starts off and is switched on only by its owner's sword-animation start event.
        xWeaponTrail.Deactivate();
    }

    void SetDefaultColor()
    {
        // Without a pawn, the trail keeps the colour it already had, since MyColor is never
        // assigned.
        if (pawnOwner == null)
            return;

        // Exact, case-sensitive match on pawnName; any name not listed falls back to white.
        switch (pawnOwner.pawnName)
        {
            case "MC":
                defaultColor = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.defaultColors.McDefaultColor;
                break;
            case "Law":
                defaultColor = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.defaultColors.LawDefaultColor;
                break;
            case "Nemesis":
                defaultColor = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.defaultColors.NemesisDefaultColor;
                break;
            case "Wise":
                defaultColor = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.defaultColors.WiseDefaultColor;
                break;
            case "Scale":
                defaultColor = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.defaultColors.ScaleDefaultColor;
                break;
            case "Father":
                defaultColor = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.defaultColors.FatherDefaultColor;
                break;
            case "Wing":
                defaultColor = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.defaultColors.WingDefaultColor;
                break;
            case "Avenger":
                defaultColor = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.defaultColors.AvengerDefaultColor;
                break;
            case "Voice":
                defaultColor = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.defaultColors.VoiceDefaultColor;
                break;
            case "Maze":
                defaultColor = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.defaultColors.MazeDefaultColor;
                break;
            case "Challenger":
                defaultColor = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.defaultColors.ChallengerDefaultColor;
                break;
            case "Horn":
                defaultColor = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.defaultColors.HornDefaultColor;
                break;
            case "Mothership":
                defaultColor = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.defaultColors.MothershipDefaultColor;
                break;
            case "Bernard":
                defaultColor = Tweakables.instance.vfxSettings.xWeaponSwordTrailSettings.defaultColors.BernardDefaultColor;
                break;
            default:
                defaultColor = Color.white;
                break;
        }
        // Applied once at Start; later events never change the colour.
        xWeaponTrail.MyColor = defaultColor;
    }

	void OnDestroy()
    {
        if (xWeaponTrail)
        {
            // Removed under the same trail check as in Start, matching the subscription.
            GameEventManager.OnSwordAnimStart -= OnSwordAnimStart;
            GameEventManager.OnSwordAnimEnd -= OnSwordAnimEnd;
        }
	}

    void OnSwordAnimStart(GameObject go)
    {
        // Events are broadcast for all pawns, so only this trail's owner toggles it. A null
        // pawnOwner is ignored.
        if(pawnOwner != null && go == pawnOwner.gameObject)
        {
            xWeaponTrail.Activate();
        }
    }

    void OnSwordAnimEnd(GameObject go)
    {
        // Same owner filter as the start event, so other pawns' swings leave this trail alone.
        if (pawnOwner != null && go == pawnOwner.gameObject)
        {
            xWeaponTrail.Deactivate();
        }
    }
}
