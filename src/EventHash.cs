/// <summary>
/// Static integer event identifiers, grouped into nested classes by owner: MC, Nemesis, Projectile,
/// Wing, Father, Pawn and Laser. Nothing here computes or checks the values, and callers read them
/// by qualified name, such as EventHash.Nemesis.Laser. They are static fields rather than
/// constants, so they are read at runtime and a change to one is seen by every later reader. The
/// same short name appears in different groups with different values, such as Jump in Nemesis and
/// Father, or SimpleShot in Projectile and Laser, so a caller must always name the group.
/// </summary>
public class EventHash
{
	public class MC
	{
		public static int Run = 1920736978;
		public static int SwordCharge = 1233179274;
		public static int GunCharge = 1110086113;
		public static int DodgeCharge = -364025608;
		public static int Move = 480595082;
	}

	public class Nemesis
	{
		public static int Laser = -1757441654;
		public static int Slash = 2042458807;
		public static int VoiceAttack = 1281202245;
		public static int VoiceCyberBait = 633796545;
		public static int VoiceFind = -900738389;
		public static int VoiceHurt = -999509323;
		public static int VoiceStop = -1162371047;
		public static int Wheels = -741982959;
		public static int WheelStart = 1103133962;
		public static int WheelStop = -1142925733;
		public static int ScytheGroundStab = -1496137671;
		public static int HeadImpact = -774085805;
		public static int HeadChargeWheels = 2085144724;
		public static int HeadChargeImpact = -196697582;
		public static int Footsteps = -259619145;
		public static int Jump = 1710947611;
		public static int Claws = -145430051;
		public static int ScytheMovement = 869591785;
	}

	public class Bernard
	{
		
	}

	public class Projectile
	{
		public static int SimpleShot = 789928066;
		public static int BasicHit = -1523569518;
		public static int PawnHit = 1986284240;
	}

	public class Wing
	{
		public static int CrossBowShot = -199708244;
		public static int BodyFall = -1453304009;
		public static int WingFlap = 702015126;
		public static int WingFlapLight = -888601607;
		public static int ArmorFoley = 1187265597;
	}

	public class Father
	{
		public static int FootstepWalk = -1221062143;
		public static int FootstepRun = 1280261793;
		public static int SwordWhoosh = 567917667;
		public static int BodyFall = -6064834;
		public static int ShieldHit = 517326227;
		public static int Jump = 1059988912;
		public static int SwordStab = -1967306375;
		public static int SwordWhooshLight = 757765136;
	}

	public class Pawn
	{
		public static int ParryRange = -2065715896;
		public static int ParryContact = 1990240158;
	}

	public class Laser
	{
		public static int SimpleShot = -954872907;
	}
}
