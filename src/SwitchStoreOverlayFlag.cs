/*
 * Holds the Steamworks store overlay flag that OpenStoreOverlay uses, and cycles it through
 * AddToCart, AddToCartAndShow and None, then back to AddToCart. The display name shows the current
 * choice.
 */
using UnityEngine;
using Steamworks;
using System;

public class SwitchStoreOverlayFlag : DebugCommand
{
	/// <summary>
	/// Static and shared; it keeps the enum's default value until first cycled.
	/// </summary>
	public static EOverlayToStoreFlag currentFlag;

	public SwitchStoreOverlayFlag() : base(5000)
	{

	}

	public override string GetDisplayName()
	{
		return string.Format("Switch StoreOverlay (" + GetFlagAsString() + ")");
	}

	public override void Execute()
	{
		switch (currentFlag)
		{
			case EOverlayToStoreFlag.k_EOverlayToStoreFlag_AddToCart:
				currentFlag = EOverlayToStoreFlag.k_EOverlayToStoreFlag_AddToCartAndShow;
				break;
			case EOverlayToStoreFlag.k_EOverlayToStoreFlag_AddToCartAndShow:
				currentFlag = EOverlayToStoreFlag.k_EOverlayToStoreFlag_None;
				break;
			case EOverlayToStoreFlag.k_EOverlayToStoreFlag_None:
				currentFlag = EOverlayToStoreFlag.k_EOverlayToStoreFlag_AddToCart;
				break;
		}
	}

	private string GetFlagAsString()
	{
		switch (currentFlag)
		{
			case EOverlayToStoreFlag.k_EOverlayToStoreFlag_AddToCart:
				{
					return "AddToCart";
				}
			case EOverlayToStoreFlag.k_EOverlayToStoreFlag_AddToCartAndShow:
				{
					return "AddToCartAndShow";
				}
			case EOverlayToStoreFlag.k_EOverlayToStoreFlag_None:
				{
					return "None";
				}
		}

		// Any other flag value shows as an empty label, and Execute leaves it unchanged.
		return String.Empty;
	}

	public override bool Activable()
	{
		return SwitchSelectedStoreDlc.IsSteamSocialActive();
	}

	public override DebugState AvailableState()
	{
		return DebugState.MainMenu;
	}
}
