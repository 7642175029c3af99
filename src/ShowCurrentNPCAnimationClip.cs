/*
 * Toggleable overlay that lists the clip names the boss animator is playing, and the ones it is
 * blending into, on layer 0. The text is rebuilt on every OnGUI call while no menu is open. While
 * a menu is open, the last built text keeps being drawn.
 */
using UnityEngine;

public class ShowCurrentNPCAnimationClip : DebugCommand
{
	public bool isEnabled = false;

	private Animator _animator;
	private string _text;

	public ShowCurrentNPCAnimationClip() : base(1900, KeyCode.Keypad0)
	{

	}

	public override string GetDisplayName()
	{
		return string.Format("Show current NPC animation");
	}

	public override void Execute()
	{
		isEnabled = !isEnabled;
	}

	public override bool IsEnabled()
	{
		return isEnabled;
	}

	public override void OnGUI()
	{
		base.OnGUI();

		if (!isEnabled)
		{
			return;
		}

		if (!UnitySingleton<UIInputHandler>.Instance.menuEnabled)
		{
			// The animator is fetched again on each GUI pass rather than cached.
			_animator = UnitySingleton<PawnManager>.Instance.GetActiveBossPawn().model.GetComponent<Animator>();

			_text = string.Empty;

			_text += "Current Clips\n";

			AnimatorClipInfo[] infos = _animator.GetCurrentAnimatorClipInfo(0);
			for (int i = 0; i < infos.Length; i++)
			{
				_text += "- " + infos[i].clip.name + "\n";
			}

			_text += "\n\n";

			_text += "Next Clips\n";

			infos = _animator.GetNextAnimatorClipInfo(0);
			for (int i = 0; i < infos.Length; i++)
			{
				_text += "- " + infos[i].clip.name + "\n";
			}
		}

		GUILayout.Box(_text);
	}

	public override bool Activable()
	{
		return UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena) != null;
	}
}
