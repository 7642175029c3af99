/*
 * Animator state behaviour for splash screens. On entry it sets animator flags, and an exit state
 * closes the SplashScreen at once. While the state runs, any button press fires "Skip" if both
 * this state and the SplashScreen allow it. Leaving a state marked lastScreen also closes the
 * SplashScreen.
 */
using InControl;
using UnityEngine;

public class SplashScreenState : StateMachineBehaviour
{
	public bool lastScreen;

	public bool isExitState;

	public bool skipable = true;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateEnter(animator, stateInfo, layerIndex);
		// PS4 is always cleared here; ChineseVersion is only ever set, never cleared.
		animator.SetBool("PS4", false);
		if (Tweakables.instance.buildParameters.useChineseSplashscreen)
		{
			animator.SetBool("ChineseVersion", true);
		}
		// An exit state closes the splash when it is entered, while lastScreen closes it when the
		// state is left.
		if (isExitState)
		{
			UnitySingleton<SplashScreen>.Instance.Close();
		}
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateUpdate(animator, stateInfo, layerIndex);
		// A skip needs both SplashScreen.CanSkip and this state's skipable flag.
		if (UnitySingleton<SplashScreen>.Instance.CanSkip && skipable && InputManager.ActiveDevice.AnyButton.WasPressed)
		{
			animator.SetTrigger("Skip");
		}
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateExit(animator, stateInfo, layerIndex);
		if (lastScreen)
		{
			UnitySingleton<SplashScreen>.Instance.Close();
		}
	}
}
