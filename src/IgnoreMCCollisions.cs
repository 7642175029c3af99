/*
 * Toggles the player pawn's PawnCollider child between its original layer and the layer named by
 * NORRELIAStrings.layerInvisible. The collider and its starting layer are captured once in the
 * constructor. In the main menu, or when that child is missing, the reference stays null and the
 * command is neither activable nor bindable.
 */
using UnityEngine;

public class IgnoreMCCollisions : DebugCommand
{
	private static string displayName = "Ignore MC Collisions (Proj+Sword)";

	private GameObject _mcPawnColliderGO;
	private int _defaultMCPawnColliderLayer;

	/****************************************************/
	/* Constructor                                      */
	/****************************************************/

	public IgnoreMCCollisions() : base(2000)
	{
		if (Helper.IsGameInMainMenu())
		{
			return;
		}

		PlayerPawn mcPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);

		if (mcPawn)
		{
			Transform t = mcPawn.transform.Find("PawnCollider");

			if (t)
			{
				this._mcPawnColliderGO = t.gameObject;

				this._defaultMCPawnColliderLayer = _mcPawnColliderGO.layer;
			}
		}
	}


	public override string GetDisplayName()
	{
		return displayName;
	}

	public override bool IsEnabled()
	{
		// Activable is evaluated first and short-circuits, so the layer is read only when the
		// collider reference is set.
		return Activable() && _mcPawnColliderGO.layer == LayerMask.NameToLayer(NORRELIAStrings.layerInvisible);
	}

	public override bool Activable()
	{
		return
			UnitySingleton<GameManager>.Instance.gameState == GameState.Arena
			&& this._mcPawnColliderGO != null
			&& base.Activable();
	}

	public override bool Bindable()
	{
		return
			UnitySingleton<GameManager>.Instance.gameState == GameState.Arena
			&& this._mcPawnColliderGO != null
			&& base.Bindable();
	}

	public override void Execute()
	{
		if (_mcPawnColliderGO.layer == _defaultMCPawnColliderLayer)
		{
			_mcPawnColliderGO.layer = LayerMask.NameToLayer(NORRELIAStrings.layerInvisible);
		}
		else
		{
			_mcPawnColliderGO.layer = _defaultMCPawnColliderLayer;
		}
	}
}
