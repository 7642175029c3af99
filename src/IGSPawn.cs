using UnityEngine;

public class IGSPawn : Pawn 
{
	[HideInInspector]
	public Transform rootBone; // Transform used as the body of a player 

	public override void Awake()
	{
		base.Awake();

		// With no model, the pawn's own transform stands in as the root bone.
		if (model != null)
			rootBone = Helper.FindTransform(model.transform, NORRELIAStrings.boneRoot);
		else
			rootBone = transform;

	}

	/// <summary>
	/// Never an enemy, so the player-only sword events are sent for this pawn.
	/// </summary>
	public override bool IsEnemy()
	{
		return false;
	}
}
