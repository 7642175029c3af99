/// <summary>
/// Sound cues. Gameplay cues take implicit values 0 to 26, taunts start at 100 and sound effects
/// start at 200.
/// </summary>
public enum SoundEvent
{
	None,
	ProjectileShoot,
	ShootChargeStart,
	ShootChargeLoop,
	ShootChargeEnd,
	Slash,
	SlashCharge,
	Dodge,
	DodgeCharge,
	ParrySuccess,
	SwordCollide,
	GuardedShot,
	GuardedSlashed,
    Jump,
  	ReceiveHit,
	Dead,
	DodgeChargeStart,
	DodgeChargeLoop,
	SlashCombo,
	SlashChargeLoop,
	Stun,
	Punch,
	Kick,
	BlockPunch,
	BodyFall,
	Regen,
	ProjectileHit,

	// Taunts
	TauntAlainComeFight = 100,

	// Sound Effects
	NemesisScream = 200
}
