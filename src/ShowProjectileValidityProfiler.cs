/*
 * Toggleable overlay that counts active projectiles per validity-check group and shows how many
 * projectiles the validity test has destroyed. The counts are recomputed on each GUI pass while no
 * menu is open.
 */
using UnityEngine;

public class ShowProjectileValidityProfiler : DebugCommand
{
	public bool isEnabled = false;

	private string _text;

	public ShowProjectileValidityProfiler() : base(3500)
	{

	}

	public override string GetDisplayName()
	{
		return string.Format("Show Projectile Validity Profiler");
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
			// Slots 0 to 9 are shown as groups 1 to 10. A projectile whose validityCheckFrameIndex
			// falls outside 0 to 9 makes the indexing throw.
			int[] values = new int[10];

			for (int i = 0; i < UnitySingleton<ActiveProjectilesManager>.Instance.activeProjectiles.Count; i++)
			{
				values[UnitySingleton<ActiveProjectilesManager>.Instance.activeProjectiles[i].validityCheckFrameIndex]++;
			}

			_text = string.Empty;
			for (int i = 0; i < values.Length; i++)
			{
				_text += "Group " + (i + 1) + " : " + values[i] + "\n";
			}

			_text += "\nDestroy Count : " + ActiveProjectilesManager.projectileValidityTestDestroyCount;
		}

		GUILayout.Box(_text);
	}

	public override bool Activable()
	{
		return UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena) != null;
	}
}
