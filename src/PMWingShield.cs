/*
 * A PlayMaker state action that, on entering its state, activates the assigned WingShield's
 * GameObject, which runs WingShield.OnEnable.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

[ActionCategory(ActionCategory.Convert), Tooltip("Active wing shield when triggered")]
public class PMWingShield : FsmStateAction 
{
	public WingShield wingShield;
	
	public override void OnEnter()
	{
		base.OnEnter();
		
		wingShield.gameObject.SetActive(true);
	}
}
