/*
 * Holds per-layer settings for a rotating rock shield, plus a singleton that spins each layer's
 * transform about the world Y axis at its speed in degrees per second. A static count of living
 * shield blocks raises the Breakout achievement event when it is set to zero while the boss is in
 * phase 0.
 */
using UnityEngine;

[System.Serializable]
public class RockShieldLayerInfo
{
	public float regenDuration;
	[ShootPatternInfo] public ShootPatternInfo pattern;
	public Transform transform;
	public float speed;
}

public class RockShield : UnitySingleton<RockShield>
{
	private static int _livingRockShieldBlocksAmount = 0;
	public static int livingRockShieldBlocksAmount
	{
		get
		{
			return _livingRockShieldBlocksAmount;
		}
		set
		{
			_livingRockShieldBlocksAmount = value;

			if (_livingRockShieldBlocksAmount == 0 && PawnManager.Instance.GetBossPawn(GameState.Arena).aiPawnController.currentPhaseNumber == 0)
				GameEventManager.AchievementEvent(AchievementEvent.EAchievementEvent.Breakout);
		}
	}

	public RockShieldLayerInfo[] layerInfos = new RockShieldLayerInfo[3];

	private Projectile			_inTriggerProjectile;

	/// <summary>
	/// Damages dealt by bullets
	/// </summary>
	[Header("Damages dealt")]
	public float				lightBulletDamage = 1;
	public float				mediumBulletDamage = 2;
	public float				bigBulletDamage = 5;

	void Update()
	{
		for (int i = 0; i < layerInfos.Length; i++)
			layerInfos [i].transform.eulerAngles += Vector3.up * layerInfos [i].speed * Time.deltaTime;
	}
}
