/// <summary>
/// Names each phase-change sequence by group and from/to phase. Later groups are pinned at
/// multiples of ten from Wise onward, so each group's values count up from a fixed start.
/// </summary>
public enum PhaseChangeSequenceId
{
	None,
	Obsolete,

	Nemesis1To1,
	Nemesis1To2,

	Nemesis2To2,
	Nemesis2To3,
	Nemesis3To3,

	Wing1To1,
	Wing1To2,

	Wing2To2,
	Wing2To3,
	Wing3To3,

	Father1To1,
	Father1To2,
	Father2To2,
	/// <summary>
	/// Values follow declaration order, so these four take 15 to 18 even though they are not listed
	/// beside their groups.
	/// </summary>
	Nemesis1To3,
	Nemesis3To2,
	Wing1To3,
	Wing3To2,

	/// <summary>
	/// Value 19 is free. More than one entry added above would collide with 20.
	/// </summary>
	Wise1To1 = 20,
	Wise1To2,
	Wise2To2,

	Law1To1 = 30,
	Law1To2,
	Law2To2,
	Law2To3,
	Law3To3,
	Law1To3,
	Law3To2,

	Maze1To1 = 40,
	Maze1To2,
	Maze2To2,

	Horn1To1 = 50,

	Scale1To1 = 60,

	Challenger1To1 = 70,
	Challenger1To2,
	Challenger2To2,

	Mothership1To1 = 80,
	Mothership1To2,
	Mothership2To2,
	Mothership2To3,
	Mothership3To3,

	Avenger1To1  = 90,
	Avenger1To2,
	Avenger2To2,
	Avenger2To3,
	Avenger3To2,

	Bernard1 = 100,
	Bernard2,
	Bernard3,
}
