/*
 * Serializable player character tuning read by other code: credits per difficulty, input timers
 * and thresholds, sword and parry angles, invulnerability times after hits, projectile repel
 * values, boost charge rates and stillness buffers used by pattern start conditions. It holds only
 * data, and the field initializers give a new instance its defaults.
 */
using System;
using UnityEngine;
	
[System.Serializable]
public class MCSettings
{
	[Tooltip("Test bug #766")]
	[Space(5)]
	public bool testChargeSlashDirection = false;

	[Space(5)]
	[Tooltip("Last Combo Slash Effective Hit Sound Event")]
	public AkEventReference LastSlashComboEffectiveHitEvent;

	/// <summary>
	/// All three difficulty credit counts default to 3, so they differ only once edited in the
	/// inspector.
	/// </summary>
	[Tooltip("Credits in normal mode")]
	public int normalDifficultyCredits = 3;

	[Tooltip("Credits in easy mode")]
	public int easyDifficultyCredits = 3;

	[Tooltip("Credits in hard mode")]
	public int hardDifficultyCredits = 3;


	[Space(5)]
	[Tooltip("duration button must be pressed before charge start")]
	public float chargeThresholdTimer = 0.2f;

	[Tooltip("to continue slash combo, input must come during slash or within this buffer timer after end of slash")]
	public float swordSlashBufferTimer = 0.4f;

	[Tooltip("Minimum time before being able to dodge again")]
	public float dodgeCooldownTimer = 0.3f;

	[Tooltip("Parry can only be executed if both pawns within this distance")]
	public float parryDistanceThreshold = 3;

	[Tooltip("Parry can only be executed if both pawns are facing each other or within this angle")]
	public int parryAngleTreshold = 45;

	[Tooltip("When any action button is release it will take the last non null direction input within this time")]
	[Space(5)]
	public float stickDirectionInputTimeBuffer = 0.15f;

	[Tooltip("action can be buffered for this amount of time if MC is cannot processed it immediately")]
	public float actionInputTimePostBuffer = 0.1f;

	[Tooltip("Threshold value for gamepad trigger to be considered pressed")]
	public float triggerButtonInputThresholdValue = 0.8f;

	/// <summary>
	/// Stick and trigger thresholds are magnitudes on a 0 to 1 scale. With the defaults, a stick
	/// held at 0.5 is enough to move (above 0.4) but too weak to aim a dodge or slash (below 0.8).
	/// </summary>
	[Tooltip("For move, the direction is only effective if above this threshold value")]
	public float stickInputMoveThresholdValue = 0.4f;

	[Tooltip("For dodge or slash, the direction is only effective if above this threshold value")]
    public float stickInputActionThresholdValue = 0.8f;

	[Tooltip("When there's a camera change, we keep the last camera reference for input unless input goes to null or changes angle by this angle")]
	public float stickInputChangeCamReferenceAngleThreshold = 5f;

	[Tooltip("When there's a camera change, we keep the last camera reference for input unless stick goes below this threshold")]
	public float stickInputChangeCamReferenceStickThreshold = 0.3f;

	[Tooltip("For grabs QTE, it counts only when stick goes above this value")]
	public float stickQTEThresholdValue = 0.9f;

	/// <summary>
	/// With the defaults, the 0.05 s minimum spacing caps counted keyboard presses at 20 per
	/// second, and a modifier of 1 leaves the keyboard press total equal to the gamepad count.
	/// </summary>
	[Tooltip("For grabs QTE with keyboard, two presses are counted only with this min time interval between them")]
	public float keyboardQTEMinPressInterval = 0.05f;

	[Tooltip("Automatic modifier for total press count for grabs QTE with keyboard (based on gamepad press count)")]
	public float keyboardQTEPressCountModifier = 1f;

	[Tooltip("When dodge charging and resuming from pause, this is the buffer time where the dodge input will be ignored")]
	public float gameResumeDodgeButtonIgnoreTime = 0.2f;

	[Tooltip("Angle lower than this will be considered a back attack")]
	[Space(5)]
	public int swordAttackFrontAngleThreshold = 50;

	[Tooltip("Angle higher than this will be considered a back atack")]
	public int swordAttackBackAngleThreshold = 115;

	[Tooltip("Max number of hits for a combo sequence")]
	public int swordAttackMaxComboCount = 4;

	[Space(5)]
	[Tooltip("Freefall time before teleport")]
	public float freefallTimeBeforeTeleport = 0.3f;

	[Tooltip("Damage when free falling")]
	public EDamage freefallDamage = EDamage.Light;

	[Tooltip("MC parry projectile destroy radius")]
	public int mcParryProjectileDestroyRadius = 5;

	[Tooltip("Melee trigger radius")]
    public int meleeTriggerRadius = 5;

	/// <summary>
	/// Recovery times are in seconds and range from 0.1 s after an ordinary hit to 1.5 s after an
	/// AoE hit.
	/// </summary>
	[Tooltip("after receving a projectile hit, mc has this time of invulnerability")]
	public float projectileHitRecoverModeTime = 0.5f;

	[Tooltip("after receving an AoE hit, mc has this time of invulnerability")]
    public float aoeHitRecoverModeTime = 1.5f;

	[Tooltip("after standing up from a KO, mc has this time of invulnerability")]
	public float standUpRecoverModeTime = 0.5f;

	[Tooltip("after receving a hit, mc has this time of invulnerability (take effect if no other recover mode time above is applied)")]
	public float defaultHitRecoverModeTime = 0.1f;

	[Tooltip("New projectile speed when parried by MC")]
	[Space(5)]
	public int MCProjectileRepelSpeed = 50;

	[Tooltip("value > 1f = more than distance to the boss. value < 1f = less than distance to the boss")]
	public float MCProjectileRepelDistanceRatio = 1.2f;

	[Space(5)]
    [Tooltip("Time to activate boost from zero to full")]
    public float boostChargeIncrementSpeed = 2.0f;

	[Tooltip("Time to deactivate boost from full to zero")]
    public float boostChargeDecrementSpeed = 0.5f;

	[Header("Start pattern conditions param")]
	[Space(5)]
	[Tooltip("Radius in which the player is considered to be still")]
    public float playerStillDistanceBuffer = 0.65f;

	[Tooltip("Lateral distance buffer for the player to be considered still in alignement")]
	public float playerAlignementStillDistanceBuffer = 0.3f;

	[Tooltip("Axial distance buffer for the player to be considered still in distance")]
	public float playerDistanceStillDistanceBuffer = 0.8f;
}
