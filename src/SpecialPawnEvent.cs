/*
 * Drives the visual effects of boss pawns from timed keyframes. Each event pairs a type with
 * optional colour, width, charge, length, reset and int values, read from and written back to a
 * string-keyed dictionary. Update blends the event's values linearly toward the next event's
 * values by the progress given, and pushes the result into a VFX component. That component is
 * found lazily on the pawn's controller and cached on the first Update or OnExit. LateUpdate aims
 * the Maze sniper laser, and OnExit returns every effect to its resting state and re-arms the
 * one-shot types.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Events that impact custom values of VFX or effects
/// that trigger at a certain time after the attack starts
/// </summary>
public class SpecialPawnEvent
{
	/// <summary>
	/// The two category tests below, IslaserRenderer and IsVFXWeaponCharge, and the branches in
	/// Serialize, Update and OnExit decide what each value does. A new value must be added to them,
	/// and to the matching Assign method, or Update does nothing for it; None is handled by no
	/// branch.
	/// </summary>
	public enum ESpecialPawnEventType
	{
		None,
		NemesisLaserCharge,
		NemesisLaserFlare,
		FatherLaserCharge,
		LawGunCharge,
		LawStickCharge,
		LawStickMaces,
		LawStickGlow,
		WingLaserCharge,
		WingLeftCrossbowCharge,
		WingRightCrossbowCharge,
		MazeRaiseWalls,
		WiseRightHandCharge,
		WiseHeadCharge,
		MazeSniper,
		MazeGun,
		MazeTargetSniper,
		MazeCamo,
		ScaleChargeLeft,
		ScaleChargeRight,
		ScaleChargeHelmet,
		ChallengerKatana,
		ChallengerPaddle,
		MotershipDroneLaserCharge,
		MothershipDroneWeaponCharge,
		MothershipHeadEyeLeft,
		MothershipHeadEyeRight,
		MothershipHeadEyeTop,
		MothershipHeadEyeMouth,
		MothershipHandFrontLeftWrist,
		MothershipHandFrontLeftThumb,
		MothershipHandFrontLeftIndex,
		MothershipHandFrontLeftMiddle,
		MothershipHandFrontLeftRing,
		MothershipHandFrontLeftPinky,
		MothershipHandFrontRightWrist,
		MothershipHandFrontRightThumb,
		MothershipHandFrontRightIndex,
		MothershipHandFrontRightMiddle,
		MothershipHandFrontRightRing,
		MothershipHandFrontRightPinky,
		HornLeftWeaponCharge,
		HornRightWeaponCharge,
		NemesisScytheLaser,
		HornTurretWeaponCharge,
		HornTurretLaserCharge,
		MazeFuryDroneOrder,
		AvengerChargeLeft,
		AvengerChargeRight,
		AvengerChargeThirdArm,
		AvengerChargeChest,
		BernardGunCharge,
		BernardSwordCharge,
		BernardGunLeftCharge,
		BernardCamo
	}

	/// <summary>
	/// Keyframe time. This class only stores and serializes it; picking the current event and
	/// computing progress happen outside it.
	/// </summary>
	public float eventTime;
	public ESpecialPawnEventType type;

	/// <summary>
	/// Keyframe values, with white, 1, 0 and 3 as defaults. The dictionary constructor keeps a
	/// default whenever its key is absent, so a partial dictionary still yields a usable event.
	/// </summary>
	Color color = Color.white;
	float width = 1f;
	float charge = 0f;
	float length = 3f;
	bool reset = false;
	/// <summary>
	/// Used as the wall set for MazeRaiseWalls and as the third argument of the fury-drone order.
	/// It is serialized only when non-zero, which works because 0 is also the default on load.
	/// </summary>
	int intParam = 0;
	MazeFuryDroneSimple.EMazeFuryDronePart mazeFuryDronePart;
	MazeFuryDroneSimple.EMazeFuryDroneOrder mazeFuryDroneOrder;

	/// <summary>
	/// One-shot state for MazeRaiseWalls and MazeFuryDroneOrder. Starting at float.MaxValue makes
	/// any first progress count as a backward jump, so the drone order fires on the first Update.
	/// </summary>
	bool hasBeenUpdatedOnce = false;
	float lastUpdateProgress = float.MaxValue;

	/// <summary>
	/// Filled by AssignLaserValues. defaultLaserColor is what reset keyframes blend toward and what
	/// OnExit restores.
	/// </summary>
	VFXLaserRenderer laserRenderer = null;
	Laser correspondingLaser = null;
	Color defaultLaserColor;

	/// <summary>
	/// Filled by AssignVFXWeapongCharge; stays null until the first Update or OnExit of a
	/// weapon-charge type.
	/// </summary>
	VFXWeaponCharge chargeVFX = null;
	/// <summary>
	/// Built once, on first use in LateUpdate, and reused for every later raycast.
	/// </summary>
	string[] mazeSniperNotIgnoredLayers = null;

	public SpecialPawnEvent(float _time, ESpecialPawnEventType _type)
	{
		eventTime = _time;
		type = _type;
	}

	/// <summary>
	/// Throws if _dict is not a Dictionary&lt;string, object&gt; or lacks "time". The presence of
	/// "colr" is taken to mean "colg", "colb" and "cola" are present too, otherwise the lookup
	/// throws. The drone part and order ints are cast to their enums without a range check.
	/// </summary>
	public SpecialPawnEvent(object _dict, ESpecialPawnEventType _type)
	{
		type = _type;
		Dictionary<string, object> dict = (Dictionary<string, object>)_dict;
		eventTime = Helper.GetFloat(dict["time"]);
		if (dict.ContainsKey("colr"))
		{
			color.r = Helper.GetFloat(dict["colr"]);
			color.g = Helper.GetFloat(dict["colg"]);
			color.b = Helper.GetFloat(dict["colb"]);
			color.a = Helper.GetFloat(dict["cola"]);
		}
		if (dict.ContainsKey("width"))
		{
			width = Helper.GetFloat(dict["width"]);
		}
		if (dict.ContainsKey("charge"))
		{
			charge = Helper.GetFloat(dict["charge"]);
		}
		if (dict.ContainsKey("length"))
		{
			length = Helper.GetFloat(dict["length"]);
		}
		if (dict.ContainsKey("reset"))
		{
			reset = Helper.GetBool(dict["reset"]);
		}
		if (dict.ContainsKey("intParam"))
		{
			intParam = Helper.GetInt(dict["intParam"]);
		}
		if (dict.ContainsKey("mfdPart"))
		{
			mazeFuryDronePart = (MazeFuryDroneSimple.EMazeFuryDronePart)(Helper.GetInt(dict["mfdPart"]));
		}
		if (dict.ContainsKey("mfdOrd"))
		{
			mazeFuryDroneOrder = (MazeFuryDroneSimple.EMazeFuryDroneOrder)(Helper.GetInt(dict["mfdOrd"]));
		}
	}

	/// <summary>
	/// Membership test for types driven through a VFXWeaponCharge. The four MothershipHeadEye types
	/// are in this set but are resolved by the second step of AssignVFXWeapongCharge, not by its
	/// conditional chain.
	/// </summary>
	bool IsVFXWeaponCharge(ESpecialPawnEventType t)
	{
		return t == ESpecialPawnEventType.LawGunCharge || t == ESpecialPawnEventType.LawStickCharge ||
			   t == ESpecialPawnEventType.WingLeftCrossbowCharge || t == ESpecialPawnEventType.WingRightCrossbowCharge ||
			   t == ESpecialPawnEventType.WiseRightHandCharge ||
			   t == ESpecialPawnEventType.WiseHeadCharge || t == ESpecialPawnEventType.MazeGun || t == ESpecialPawnEventType.MazeSniper ||
			   t == ESpecialPawnEventType.ScaleChargeLeft || t == ESpecialPawnEventType.ScaleChargeRight ||
			   t == ESpecialPawnEventType.ScaleChargeHelmet || t == ESpecialPawnEventType.ChallengerKatana ||
			   t == ESpecialPawnEventType.ChallengerPaddle || t == ESpecialPawnEventType.MothershipDroneWeaponCharge ||
			   t == ESpecialPawnEventType.MothershipHeadEyeLeft || t == ESpecialPawnEventType.MothershipHeadEyeRight || t == ESpecialPawnEventType.MothershipHeadEyeTop || t == ESpecialPawnEventType.MothershipHeadEyeMouth
			   || t == ESpecialPawnEventType.HornLeftWeaponCharge || t == ESpecialPawnEventType.HornRightWeaponCharge || t == ESpecialPawnEventType.HornTurretWeaponCharge
			   || t == ESpecialPawnEventType.AvengerChargeLeft || t == ESpecialPawnEventType.AvengerChargeRight
			   || t == ESpecialPawnEventType.AvengerChargeThirdArm || t == ESpecialPawnEventType.AvengerChargeChest
			   || t == ESpecialPawnEventType.BernardGunCharge || t == ESpecialPawnEventType.BernardSwordCharge || t == ESpecialPawnEventType.BernardGunLeftCharge;
	}

	/// <summary>
	/// Membership test for types driven through a VFXLaserRenderer whose references come from
	/// AssignLaserValues. NemesisLaserFlare is deliberately outside it and has its own branch. No
	/// type is in both sets, and since the laser test runs first everywhere, a type added to both
	/// would take the laser path.
	/// </summary>
	bool IslaserRenderer(ESpecialPawnEventType t)
	{
		return t == ESpecialPawnEventType.NemesisLaserCharge || t == ESpecialPawnEventType.FatherLaserCharge || t == ESpecialPawnEventType.WingLaserCharge ||
			   t == ESpecialPawnEventType.MotershipDroneLaserCharge || t == ESpecialPawnEventType.MothershipHandFrontLeftWrist || t == ESpecialPawnEventType.MothershipHandFrontLeftThumb
			   || t == ESpecialPawnEventType.MothershipHandFrontLeftIndex || t == ESpecialPawnEventType.MothershipHandFrontLeftMiddle || t == ESpecialPawnEventType.MothershipHandFrontLeftRing
			   || t == ESpecialPawnEventType.MothershipHandFrontLeftPinky || t == ESpecialPawnEventType.MothershipHandFrontRightWrist || t == ESpecialPawnEventType.MothershipHandFrontRightThumb
			   || t == ESpecialPawnEventType.MothershipHandFrontRightIndex || t == ESpecialPawnEventType.MothershipHandFrontRightMiddle || t == ESpecialPawnEventType.MothershipHandFrontRightRing
			   || t == ESpecialPawnEventType.MothershipHandFrontRightPinky || t == ESpecialPawnEventType.NemesisScytheLaser || t == ESpecialPawnEventType.HornTurretLaserCharge;
	}

	/// <summary>
	/// Writes only the keys the constructor reads back for this type. The type itself is not
	/// written, so whoever stores the result must keep it and pass it to the constructor again.
	/// Laser types keep reset but not length, the flare keeps length but not reset, and weapon
	/// charges keep neither. MazeRaiseWalls writes just time and a non-zero intParam.
	/// </summary>
	public Dictionary<string, object> Serialize()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict.Add("time", eventTime);
		if (IslaserRenderer(type))
		{
			dict.Add("colr", color.r);
			dict.Add("colg", color.g);
			dict.Add("colb", color.b);
			dict.Add("cola", color.a);
			dict.Add("width", width);
			dict.Add("charge", charge);
			dict.Add("reset", reset);
		}
		else if (type == ESpecialPawnEventType.NemesisLaserFlare)
		{
			dict.Add("colr", color.r);
			dict.Add("colg", color.g);
			dict.Add("colb", color.b);
			dict.Add("cola", color.a);
			dict.Add("width", width);
			dict.Add("charge", charge);
			dict.Add("length", length);
		}
		else if (IsVFXWeaponCharge(type))
		{
			dict.Add("colr", color.r);
			dict.Add("colg", color.g);
			dict.Add("colb", color.b);
			dict.Add("cola", color.a);
			dict.Add("width", width);
			dict.Add("charge", charge);
		}
		else if (type == ESpecialPawnEventType.LawStickMaces || type == ESpecialPawnEventType.LawStickGlow)
		{
			dict.Add("reset", reset);
		}
		else if (type == ESpecialPawnEventType.MazeTargetSniper)
		{
			dict.Add("charge", charge);
			dict.Add("width", width);
		}
		else if (type == ESpecialPawnEventType.MazeCamo || type == ESpecialPawnEventType.BernardCamo)
		{
			dict.Add("reset", reset);
			dict.Add("charge", charge);
		}
		else if(type == ESpecialPawnEventType.MazeFuryDroneOrder)
		{
			dict.Add("mfdPart", (int)mazeFuryDronePart);
			dict.Add("mfdOrd", (int)mazeFuryDroneOrder);
		}
		if (intParam != 0)
		{
			dict.Add("intParam", intParam);
		}

		return dict;
	}

	/// <summary>
	/// Called each frame with this event's progress toward nextEvent. Every blended value is a + (b
	/// - a) * progress, so charge 0.2 toward 0.8 at progress 0.5 gives 0.5. With no next event, the
	/// values are held as they are.
	/// </summary>
	public void Update(Pawn pawn, float progress, SpecialPawnEvent nextEvent)
	{
		// Laser types blend through the getters, so a reset keyframe counts as charge 0, width 0
		// and the default colour. Charge 1 toward a reset next event at progress 0.25 gives 0.75.
		if (IslaserRenderer(type))
		{
			if (laserRenderer == null)
			{
				AssignLaserValues(pawn);
			}
			float _charge;
			Color _color;
			float _width;
			if (nextEvent != null)
			{
				_charge = GetLaserChargeCharge() + (nextEvent.GetLaserChargeCharge() - GetLaserChargeCharge()) * progress;
				_color = Color.Lerp(GetLaserChargeColor(pawn), nextEvent.GetLaserChargeColor(pawn), progress);
				_width = GetLaserChargeWidth() + (nextEvent.GetLaserChargeWidth() - GetLaserChargeWidth()) * progress;
			}
			else
			{
				_charge = GetLaserChargeCharge();
				_color = GetLaserChargeColor(pawn);
				_width = GetLaserChargeWidth();
			}
			// AssignLaserValues can leave laserRenderer null, for example when the controller
			// returns none, so nothing is set in that case.
			if (laserRenderer != null)
			{
				// Values are pushed only while no corresponding Laser exists or it is disabled;
				// while that laser is enabled, the renderer is left untouched.
				if (correspondingLaser == null || !(correspondingLaser.enabled))
				{
					laserRenderer.SetChargePhase(_charge);
					laserRenderer.SetColor(_color);
					laserRenderer.SetWidth(_width);
				}
			}

		}
		else if (IsVFXWeaponCharge(type))
		{
			// Unlike the laser branch, this reads the raw fields, so reset has no effect on weapon
			// charges.
			if (chargeVFX == null)
			{
				AssignVFXWeapongCharge(pawn);
			}
			float _charge;
			Color _color;
			float _width;
			if (nextEvent != null)
			{
				_charge = charge + (nextEvent.charge - charge) * progress;
				_color = Color.Lerp(color, nextEvent.color, progress);
				_width = width + (nextEvent.width - width) * progress;
			}
			else
			{
				_charge = charge;
				_color = color;
				_width = width;
			}
			if (chargeVFX != null)
			{
				chargeVFX.SetChargePhase(_charge);
				chargeVFX.SetColor(_color);
				chargeVFX.SetWidth(_width);
			}
		}
		else if (type == ESpecialPawnEventType.NemesisLaserFlare)
		{
			float _charge;
			Color _color;
			float _width;
			float _length;
			if (nextEvent != null)
			{
				_charge = charge + (nextEvent.charge - charge) * progress;
				_color = Color.Lerp(color, nextEvent.color, progress);
				_width = width + (nextEvent.width - width) * progress;
				_length = length + (nextEvent.length - length) * progress;
			}
			else
			{
				_charge = charge;
				_color = color;
				_width = width;
				_length = length;
			}
			// The cast throws InvalidCastException if the pawn's controller is not the Nemesis
			// controller; the same holds for each controller cast below. Width drives the beam end
			// size.
			NPCNemesisPawnController c = (NPCNemesisPawnController)(pawn.pawnController);
			c.headLaserFlare.SetPhase(_charge);
			c.headLaserFlare.SetColor(_color);
			c.headLaserFlare.SetBeamEndSize(_width);
			c.headLaserFlare.SetBeamLength(_length);
		}
		else if (type == ESpecialPawnEventType.LawStickMaces || type == ESpecialPawnEventType.LawStickGlow)
		{
			// Re-evaluated every frame, so hiding the stick also hides the maces or glow even
			// inside a non-reset event.
			bool show = !reset;
			NPCLawPawnController c = (NPCLawPawnController)(pawn.pawnController);
			VFXLawStick vfxLawStick = c.stickVFX;
			if (type == ESpecialPawnEventType.LawStickMaces)
			{
				vfxLawStick.EnableMaces(show && c.IsStickVisible());
			}
			else
			{
				vfxLawStick.EnableGlow(show && c.IsStickVisible());
			}
		}
		else if (type == ESpecialPawnEventType.MazeRaiseWalls)
		{
			// Fires only on the first Update after construction or OnExit. Unlike the drone order,
			// a backward jump in progress does not re-arm it, because only MazeFuryDroneOrder
			// resets the flag.
			if (!hasBeenUpdatedOnce)
			{
				UnitySingleton<MazeWallManager>.Instance.RaiseWalls((MazeWallManager.EMazeWallsType)intParam);
			}
		}
		else if (type == ESpecialPawnEventType.MazeTargetSniper)
		{
			float _charge;
			float _width;
			if (nextEvent != null)
			{
				_charge = charge + (nextEvent.charge - charge) * progress;
				_width = width + (nextEvent.width - width) * progress;
			}
			else
			{
				_charge = charge;
				_width = width;
			}
			// Charge drives both target phase and laser opacity, and width drives the target
			// radius. The target is moved to the current player pawn every frame, so it tracks the
			// player.
			VFXMazeSniper c = ((NPCMazePawnController)(pawn.pawnController)).sniperTargetVFX;
			c.SetTargetPhase(_charge);
			c.SetLaserOpacity(_charge);
			c.SetTargetRadius(_width);
			Vector3 playerPos = UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().transform.position;
			c.SetTargetPosition(playerPos);
		}
		else if(type == ESpecialPawnEventType.MazeCamo)
		{
			// The reset flag is passed straight through; the camo controller decides what it
			// means.
			float _charge = charge;
			if (nextEvent != null)
			{
				_charge = charge + (nextEvent.charge - charge) * progress;
			}
			((NPCMazePawnController)(pawn.pawnController)).UpdateMPECamo(_charge, reset);
		}
		else if (type == ESpecialPawnEventType.BernardCamo)
		{
			float _charge = charge;
			if (nextEvent != null)
			{
				_charge = charge + (nextEvent.charge - charge) * progress;
			}
			((NPCBernardPawnController)(pawn.pawnController)).UpdateMPECamo(_charge, reset);
		} 
		else if (type == ESpecialPawnEventType.MazeFuryDroneOrder)
		{ 
			// A progress lower than last frame's means the event restarted, so the order is
			// re-armed. For example, 0.9 followed by 0.1 gives 0.1 < 0.9, and the order is sent
			// again.
			if (progress < lastUpdateProgress)
			{
				hasBeenUpdatedOnce = false;
			}
			if (!hasBeenUpdatedOnce)
			{
				MazeFuryDroneSimple.MazeFuryDroneOrder(mazeFuryDroneOrder, mazeFuryDronePart, intParam);
			}
		}

		// These two lines must stay after every branch. The one-shot checks above read the
		// previous frame's values, and moving these earlier would make every one-shot fire never
		// or every frame.
		lastUpdateProgress = progress;
		hasBeenUpdatedOnce = true;
	}

	/// <summary>
	/// Only the sniper target needs this. It aims the laser from the right-arm locator along its
	/// forward axis, up to 500 units, shortened to whatever the raycast hits.
	/// </summary>
	public void LateUpdate(Pawn pawn, float progress, SpecialPawnEvent nextEvent)
	{
		if (type == ESpecialPawnEventType.MazeTargetSniper)
		{
			VFXMazeSniper c = ((NPCMazePawnController)(pawn.pawnController)).sniperTargetVFX;
			Transform laserPoint = ((NPCMazePawnController)(pawn.pawnController)).rightArmLookControllerLocator;
			Vector3 dest = laserPoint.transform.position + laserPoint.transform.forward * 500;
			if (mazeSniperNotIgnoredLayers == null)
			{
				mazeSniperNotIgnoredLayers = new string[] { NORRELIAStrings.layerPlayer };
			}
			RaycastHit hit;
			// On a hit on the player layer, the endpoint is stretched along the same direction to
			// the distance from the origin to the arena player's position raised by 1 unit. A hit
			// at 4 units with that point 5 units away gives origin + direction * 4 * (5 / 4), that
			// is 5 units. With no hit, the full 500-unit end is kept.
			if (Helper.IsPathPhysicallyBlocked(laserPoint.position, dest, out hit, mazeSniperNotIgnoredLayers, null, false))
			{
				dest = hit.point;
				if (hit.collider.gameObject.layer == LayerMask.NameToLayer(NORRELIAStrings.layerPlayer))
				{
					dest = laserPoint.position + (dest - laserPoint.position) *
						((UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position + new Vector3(0f, 1f, 0f) - laserPoint.position).magnitude / (dest - laserPoint.position).magnitude);
				}
			}
			
			c.SetLaserPoints(laserPoint.position, dest);
		}
	}

	/// <summary>
	/// Re-arms the one-shot state so the next entry fires again. It then restores each effect:
	/// laser charge 0 with the default colour (width is not touched), weapon charge off, flare
	/// phase 0, glow or maces off, sniper phase and opacity 0, and camo 0 with reset. References
	/// are assigned here too, because OnExit can come before any Update.
	/// </summary>
	public void OnExit(Pawn pawn)
	{
		hasBeenUpdatedOnce = false;
		lastUpdateProgress = float.MaxValue;
		if (IslaserRenderer(type))
		{
			if (laserRenderer == null)
			{
				AssignLaserValues(pawn);
			}
			laserRenderer.SetChargePhase(0);
			laserRenderer.SetColor(defaultLaserColor);
		}else if (IsVFXWeaponCharge(type))
		{
			if (chargeVFX == null)
			{
				AssignVFXWeapongCharge(pawn);
			}
			chargeVFX.SetCharge(false);
		}
		else if (type == ESpecialPawnEventType.NemesisLaserFlare)
		{
			NPCNemesisPawnController c = (NPCNemesisPawnController)(pawn.pawnController);
			c.headLaserFlare.SetPhase(0);
		}
		else if (type == ESpecialPawnEventType.LawStickGlow)
		{
			NPCLawPawnController c = (NPCLawPawnController)(pawn.pawnController);
			VFXLawStick vfxLawStick = c.stickVFX;
			vfxLawStick.EnableGlow(false);
		}
		else if (type == ESpecialPawnEventType.LawStickMaces)
		{
			NPCLawPawnController c = (NPCLawPawnController)(pawn.pawnController);
			VFXLawStick vfxLawStick = c.stickVFX;
			vfxLawStick.EnableMaces(false);
		}
		else if (type == ESpecialPawnEventType.MazeTargetSniper)
		{
			NPCMazePawnController c = (NPCMazePawnController)(pawn.pawnController);
			c.sniperTargetVFX.SetTargetPhase(0f);
			c.sniperTargetVFX.SetLaserOpacity(0f);
		}
		else if(type == ESpecialPawnEventType.MazeCamo)
		{
			NPCMazePawnController c = (NPCMazePawnController)(pawn.pawnController);
			c.UpdateMPECamo(0f, true);
		}
		else if (type == ESpecialPawnEventType.BernardCamo)
		{
			NPCBernardPawnController c = (NPCBernardPawnController)(pawn.pawnController);
			c.UpdateMPECamo(0f, true);
		}
	}

	/// <summary>
	/// Caches the laser renderer, its built-in Laser and the default colour from the pawn's
	/// controller, chosen by type. For NemesisScytheLaser the Laser is taken from the renderer's
	/// own GameObject. For Mothership hand types, the controller looks all three up by type.
	/// </summary>
	void AssignLaserValues(Pawn pawn)
	{
		if (type == ESpecialPawnEventType.NemesisLaserCharge)
		{
			NPCNemesisPawnController c = (NPCNemesisPawnController)(pawn.pawnController);
			laserRenderer = c.headLaserRenderer;
			correspondingLaser = c.headBuiltInLaser;
			defaultLaserColor = c.defaultLaserColor;
		} else if (type == ESpecialPawnEventType.NemesisScytheLaser)
		{
			NPCNemesisPawnController c = (NPCNemesisPawnController)(pawn.pawnController);
			laserRenderer = c.scytheLaserRenderer;
			correspondingLaser = laserRenderer.GetComponent<Laser>();
			defaultLaserColor = c.defaultLaserColor;
		}
		else if (type == ESpecialPawnEventType.FatherLaserCharge)
		{
			NPCFatherPawnController c = (NPCFatherPawnController)(pawn.pawnController);
			laserRenderer = c.laserRenderer;
			correspondingLaser = c.builtInLaser;
			defaultLaserColor = c.defaultLaserColor;
		}
		else if (type == ESpecialPawnEventType.WingLaserCharge)
		{
			NPCWingPawnController c = (NPCWingPawnController)(pawn.pawnController);
			laserRenderer = c.laserRenderer;
			correspondingLaser = c.builtInLaser;
			defaultLaserColor = c.defaultLaserColor;
		}
		else if (type == ESpecialPawnEventType.MotershipDroneLaserCharge)
		{
			NPCMothershipDronePawnController c = (NPCMothershipDronePawnController)(pawn.pawnController);
			laserRenderer = c.laserRenderer;
			correspondingLaser = c.builtInLaser;
			defaultLaserColor = c.defaultLaserColor;
		} else if (type == ESpecialPawnEventType.MothershipHandFrontLeftWrist
			|| type == ESpecialPawnEventType.MothershipHandFrontLeftThumb
			|| type == ESpecialPawnEventType.MothershipHandFrontLeftIndex
			|| type == ESpecialPawnEventType.MothershipHandFrontLeftMiddle
			|| type == ESpecialPawnEventType.MothershipHandFrontLeftRing
			|| type == ESpecialPawnEventType.MothershipHandFrontLeftPinky
			|| type == ESpecialPawnEventType.MothershipHandFrontRightWrist
			|| type == ESpecialPawnEventType.MothershipHandFrontRightThumb
			|| type == ESpecialPawnEventType.MothershipHandFrontRightIndex
			|| type == ESpecialPawnEventType.MothershipHandFrontRightMiddle
			|| type == ESpecialPawnEventType.MothershipHandFrontRightRing
			|| type == ESpecialPawnEventType.MothershipHandFrontRightPinky)
		{
			NPCMothershipPawnController c = (NPCMothershipPawnController)(pawn.pawnController);
			laserRenderer = c.GetLaserRenderer(type);
			correspondingLaser = c.GetBuiltinLaser(type);
			defaultLaserColor = c.GetLaserDefaultColor(type);
		} else if (type == ESpecialPawnEventType.HornTurretLaserCharge)
		{
			NPCHornTurretPawnController c = (NPCHornTurretPawnController)(pawn.pawnController);
			laserRenderer = c.laserRenderer;
			correspondingLaser = c.builtInLaser;
			defaultLaserColor = c.defaultLaserColor;
		}
	}

	void AssignVFXWeapongCharge(Pawn pawn)
	{	

		// The chain yields null for any type it does not list, which includes the four
		// MothershipHeadEye types.
		chargeVFX = type == ESpecialPawnEventType.LawStickCharge ? ((NPCLawPawnController)(pawn.pawnController)).stickChargeVFX :
					type == ESpecialPawnEventType.LawGunCharge ? ((NPCLawPawnController)(pawn.pawnController)).gunChargeVFX : 
					type == ESpecialPawnEventType.WingLeftCrossbowCharge ? ((NPCWingPawnController)(pawn.pawnController)).leftCrossbowChargeVFX :
					type == ESpecialPawnEventType.WingRightCrossbowCharge ? ((NPCWingPawnController)(pawn.pawnController)).rightCrossbowChargeVFX : 
					type == ESpecialPawnEventType.WiseRightHandCharge ? ((NPCWisePawnController)(pawn.pawnController)).rightHandChargeVFX : 
					type == ESpecialPawnEventType.WiseHeadCharge ? ((NPCWisePawnController)(pawn.pawnController)).headChargeVFX : 
					type == ESpecialPawnEventType.MazeGun ? ((NPCMazePawnController)(pawn.pawnController)).gunChargeVFX : 
					type == ESpecialPawnEventType.MazeSniper ? ((NPCMazePawnController)(pawn.pawnController)).sniperChargeVFX : 
					type == ESpecialPawnEventType.ScaleChargeLeft ? ((NPCScalePawnController)(pawn.pawnController)).leftChargeVFX : 
					type == ESpecialPawnEventType.ScaleChargeRight ? ((NPCScalePawnController)(pawn.pawnController)).rightChargeVFX : 
					type == ESpecialPawnEventType.ScaleChargeHelmet ? ((NPCScalePawnController)(pawn.pawnController)).helmetChargeVFX : 
					type == ESpecialPawnEventType.ChallengerKatana ? ((NPCChallengerPawnController)(pawn.pawnController)).katanaChargeVFX : 
					type == ESpecialPawnEventType.ChallengerPaddle ? ((NPCChallengerPawnController)(pawn.pawnController)).paddleChargeVFX : 
					type == ESpecialPawnEventType.MothershipDroneWeaponCharge ? ((NPCMothershipDronePawnController)(pawn.pawnController)).weaponChargeVFX : 
					type == ESpecialPawnEventType.HornLeftWeaponCharge ? ((NPCHornPawnController)(pawn.pawnController)).leftChargeVFX : 
					type == ESpecialPawnEventType.HornRightWeaponCharge ? ((NPCHornPawnController)(pawn.pawnController)).rightChargeVFX :
					type == ESpecialPawnEventType.HornTurretWeaponCharge ? ((NPCHornTurretPawnController)(pawn.pawnController)).weaponChargeVFX : 
					type == ESpecialPawnEventType.AvengerChargeLeft ? ((NPCAvengerPawnController)(pawn.pawnController)).leftChargeVFX :
					type == ESpecialPawnEventType.AvengerChargeRight ? ((NPCAvengerPawnController)(pawn.pawnController)).rightChargeVFX :
					type == ESpecialPawnEventType.AvengerChargeThirdArm ? ((NPCAvengerPawnController)(pawn.pawnController)).thirdArmChargeVFX :
					type == ESpecialPawnEventType.AvengerChargeChest ? ((NPCAvengerPawnController)(pawn.pawnController)).chestChargeVFX
					: type == ESpecialPawnEventType.BernardGunCharge ? ((NPCBernardPawnController)(pawn.pawnController)).gunChargeVFX
					: type == ESpecialPawnEventType.BernardSwordCharge ? ((NPCBernardPawnController)(pawn.pawnController)).swordChargeVFX
					: type == ESpecialPawnEventType.BernardGunLeftCharge ? ((NPCBernardPawnController)(pawn.pawnController)).gunLeftChargeVFX : null;

		// Must run after the chain above, since it overwrites the null the chain gives for
		// head-eye types.
		if (type == ESpecialPawnEventType.MothershipHeadEyeLeft ||
			type == ESpecialPawnEventType.MothershipHeadEyeRight ||
			type == ESpecialPawnEventType.MothershipHeadEyeTop ||
			type == ESpecialPawnEventType.MothershipHeadEyeMouth)
		{
			chargeVFX = ((NPCMothershipPawnController)(pawn.pawnController)).GetHeadChargeVFX(type);
		}
	}

	/// <summary>
	/// Laser getters treat a reset keyframe as switched off: charge 0, width 0 and the cached
	/// default laser colour. That colour is only meaningful once AssignLaserValues has run for this
	/// event.
	/// </summary>
	public float GetLaserChargeCharge()
	{
		return reset ? 0 : charge;
	}

	public float GetLaserChargeWidth()
	{
		return reset ? 0 : width;
	}

	public Color GetLaserChargeColor(Pawn pawn)
	{
		return reset ? defaultLaserColor : color;
	}

	/// <summary>
	/// Returns the types offered for a character name, in the order added. The match is exact and
	/// case-sensitive. An unknown name gives an empty list, and a null name throws on Equals.
	/// </summary>
	public static List<ESpecialPawnEventType> GetEventTypesForCharacter(string characterName)
	{
		List<ESpecialPawnEventType> l = new List<ESpecialPawnEventType>();
		if (characterName.Equals("Nemesis"))
		{
			l.Add(ESpecialPawnEventType.NemesisLaserCharge);
			l.Add(ESpecialPawnEventType.NemesisLaserFlare);
			l.Add(ESpecialPawnEventType.NemesisScytheLaser);
		}
		else if (characterName.Equals("Father"))
		{
			l.Add(ESpecialPawnEventType.FatherLaserCharge);
		}
		else if (characterName.Equals("Law"))
		{
			l.Add(ESpecialPawnEventType.LawGunCharge);
			l.Add(ESpecialPawnEventType.LawStickCharge);
			l.Add(ESpecialPawnEventType.LawStickMaces);
			l.Add(ESpecialPawnEventType.LawStickGlow);
		}
		else if (characterName.Equals("Wing"))
		{
			l.Add(ESpecialPawnEventType.WingLaserCharge);
			l.Add(ESpecialPawnEventType.WingLeftCrossbowCharge);
			l.Add(ESpecialPawnEventType.WingRightCrossbowCharge);
		}
		else if (characterName.Equals("Maze"))
		{
			l.Add(ESpecialPawnEventType.MazeRaiseWalls);
			l.Add(ESpecialPawnEventType.MazeGun);
			l.Add(ESpecialPawnEventType.MazeSniper);
			l.Add(ESpecialPawnEventType.MazeTargetSniper);
			l.Add(ESpecialPawnEventType.MazeCamo);
			l.Add(ESpecialPawnEventType.MazeFuryDroneOrder);
		}
		else if (characterName.Equals("Wise"))
		{
			l.Add(ESpecialPawnEventType.WiseRightHandCharge);
			l.Add(ESpecialPawnEventType.WiseHeadCharge);
		}
		else if (characterName.Equals("Scale"))
		{
			l.Add(ESpecialPawnEventType.ScaleChargeLeft);
			l.Add(ESpecialPawnEventType.ScaleChargeRight);
			l.Add(ESpecialPawnEventType.ScaleChargeHelmet);
		}
		else if (characterName.Equals("Challenger"))
		{
			l.Add(ESpecialPawnEventType.ChallengerKatana);
		l.Add(ESpecialPawnEventType.ChallengerPaddle);
		}
		else if (characterName.Equals("MothershipDrone"))
		{
			l.Add(ESpecialPawnEventType.MotershipDroneLaserCharge);
			l.Add(ESpecialPawnEventType.MothershipDroneWeaponCharge);
		}
		else if (characterName.Equals("Mothership"))
		{
			l.Add(ESpecialPawnEventType.MothershipHeadEyeLeft);
			l.Add(ESpecialPawnEventType.MothershipHeadEyeRight);
			l.Add(ESpecialPawnEventType.MothershipHeadEyeTop);
			l.Add(ESpecialPawnEventType.MothershipHeadEyeMouth);
			l.Add(ESpecialPawnEventType.MothershipHandFrontLeftWrist);
			l.Add(ESpecialPawnEventType.MothershipHandFrontLeftThumb);
			l.Add(ESpecialPawnEventType.MothershipHandFrontLeftIndex);
			l.Add(ESpecialPawnEventType.MothershipHandFrontLeftMiddle);
			l.Add(ESpecialPawnEventType.MothershipHandFrontLeftRing);
			l.Add(ESpecialPawnEventType.MothershipHandFrontLeftPinky);
			l.Add(ESpecialPawnEventType.MothershipHandFrontRightWrist);
			l.Add(ESpecialPawnEventType.MothershipHandFrontRightThumb);
			l.Add(ESpecialPawnEventType.MothershipHandFrontRightIndex);
			l.Add(ESpecialPawnEventType.MothershipHandFrontRightMiddle);
			l.Add(ESpecialPawnEventType.MothershipHandFrontRightRing);
			l.Add(ESpecialPawnEventType.MothershipHandFrontRightPinky);
		}
		else if (characterName.Equals("Horn"))
		{
			l.Add(ESpecialPawnEventType.HornLeftWeaponCharge);
			l.Add(ESpecialPawnEventType.HornRightWeaponCharge);
		}
		else if (characterName.Equals("HornTurret"))
		{
			l.Add(ESpecialPawnEventType.HornTurretWeaponCharge);
			l.Add(ESpecialPawnEventType.HornTurretLaserCharge);
		} else if (characterName.Equals("Avenger"))
		{
			l.Add(ESpecialPawnEventType.AvengerChargeLeft);
			l.Add(ESpecialPawnEventType.AvengerChargeRight);
			l.Add(ESpecialPawnEventType.AvengerChargeThirdArm);
			l.Add(ESpecialPawnEventType.AvengerChargeChest);
		} else if (characterName.Equals("Bernard"))
		{
			l.Add(ESpecialPawnEventType.BernardGunCharge);
			l.Add(ESpecialPawnEventType.BernardGunLeftCharge);
			l.Add(ESpecialPawnEventType.BernardSwordCharge);
			l.Add(ESpecialPawnEventType.BernardCamo);
		}

		return l;
	}
}
