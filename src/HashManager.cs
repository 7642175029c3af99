/*
 * Declares HashManager, a partial class deriving from UnitySingleton<HashManager>, as a flat store
 * of public int fields plus one static Dictionary<int, string> named hashDict. This declaration
 * has no methods, constructors or initializers. Each int field holds 0 when an instance is created
 * and changes only when some code writes to it by name, so the fields carry no order, link or
 * validation among themselves. Because the fields and the dictionary keys are both int, a field's
 * value can be looked up in hashDict directly. hashDict is a single static table that stays null
 * until something assigns it. The using directive supplies Dictionary for that table.
 */
using System.Collections.Generic;

public partial class HashManager : UnitySingleton<HashManager> {
    //    UI RELATED
    public int TGrabInputUISuccess;
    /// <summary>
    /// Grouped under the UI RELATED heading with TGrabInputUISuccess and TGrabInputUIReset, which
    /// share its TGrabInputUI stem; the three are separate storage, so writing one leaves the other
    /// two unchanged.
    /// </summary>
    public int TGrabInputUIFail;
    public int TGrabInputUIReset;
    /// <summary>
    /// WalkSpeedRatio, RunSpeedRatio and AimWalkSpeedRatio are int despite the Ratio wording, so
    /// each stores whole numbers from -2,147,483,648 to 2,147,483,647; a value such as 1.5 cannot
    /// be kept here, and C# will not assign a float or double to them without an explicit
    /// conversion.
    /// </summary>
    public int WalkSpeedRatio;
    public int RunSpeedRatio;
    /// <summary>
    /// PAimWalkSpeedRatioZ and PAimWalkSpeedRatioX further down are two more int fields whose names
    /// extend this one, not components of it; updating AimWalkSpeedRatio does not touch them, and
    /// writing them does not touch it.
    /// </summary>
    public int AimWalkSpeedRatio;
    /// <summary>
    /// The spaces before the semicolons here and on the next two declarations are plain whitespace
    /// and change nothing. AimAngleDegrees is an ordinary int with no clamping or wrapping, so
    /// writing 725 keeps 725 rather than 5.
    /// </summary>
    public int AimAngleDegrees   ;
    /// <summary>
    /// IsAiming and IsChargeAiming read like yes/no flags but are int, so they accept any int
    /// rather than true/false; code testing them must compare against a number, and nothing here
    /// limits them to 0 and 1.
    /// </summary>
    public int IsAiming   ;
    public int IsChargeAiming   ;
    public int ShouldComboSlash;
    /// <summary>
    /// PSlashOrdinal opens a run of names beginning with P under this heading, ending at PCCM; the
    /// prefix is part of the identifier only, and the compiler treats these exactly like the
    /// unprefixed ints above.
    /// </summary>
    public int PSlashOrdinal;
    /// <summary>
    /// CurrentActiveWeapon is a single int, so whatever weapon encoding its readers use has to fit
    /// in one number; no enum or constant in this class defines which values mean what.
    /// </summary>
    public int CurrentActiveWeapon;
    /// <summary>
    /// ReceiveHitType is distinct from ReceiveHit under Triggers and from SReceiveHit further down.
    /// The three names overlap but each is its own int, so a mistyped name still compiles and reads
    /// a different value.
    /// </summary>
    public int ReceiveHitType;
    /// <summary>
    /// PSpecialPatternId pairs by name with TSpecialPattern under Triggers; they are unrelated
    /// storage, so setting the id does not set the other field.
    /// </summary>
    public int PSpecialPatternId;
    /// <summary>
    /// PGuarding is separate from TGuard and from the SGuardStart, SGuardIdle, SGuardEnd and
    /// SGuardHit group below; none of them updates another.
    /// </summary>
    public int PGuarding;
    /// <summary>
    /// PAimLeftArm and PAimRightArm form a left/right pair by name only; each holds its own int,
    /// and at any moment they may hold different values.
    /// </summary>
    public int PAimLeftArm;
    public int PAimRightArm;
    /// <summary>
    /// PGapLength is an int, so a length stored here is a whole number; it is separate from
    /// TGapJump, SGapJump and PEndGapJump declared later.
    /// </summary>
    public int PGapLength;
    /// <summary>
    /// The identifier is spelled PAlternativFreeMovement, with no e before Free; C# matches names
    /// character for character and by case, so code must use exactly this spelling.
    /// </summary>
    public int PAlternativFreeMovement;
    /// <summary>
    /// PMaskHandFL, PMaskHandFR, PMaskHandBL and PMaskHandBR are four independent ints. Their
    /// suffixes recur on the TKillHand, TDeadHand and TResetHand fields below, giving sixteen
    /// hand-named fields in all; matching a suffix across the groups is done by name, since no
    /// array ties them.
    /// </summary>
    public int PMaskHandFL;
    public int PMaskHandFR;
    public int PMaskHandBL;
    public int PMaskHandBR;
    /// <summary>
    /// PMaskMothershipHead shares the PMask stem with the four hand fields above but has no
    /// FL/FR/BL/BR suffix; it is declared here, while the other Mothership-named fields begin much
    /// further down.
    /// </summary>
    public int PMaskMothershipHead;
    /// <summary>
    /// PCCM closes the UI RELATED heading. The headings in this class are ordinary comments that
    /// group names for the reader but create no scope, so the fields under Triggers are accessed
    /// exactly like these.
    /// </summary>
    public int PCCM;

    //Triggers
    public int UnsheatheGun;
    /// <summary>
    /// UnsheatheSword, UnsheatheGun and SheatheWeapon are three separate ints; the unsheathe names
    /// are split by weapon, but there is only one SheatheWeapon field.
    /// </summary>
    public int UnsheatheSword;
    public int SheatheWeapon;
    /// <summary>
    /// TSwordAttackPrepare, TSwordAttack and TSwordAttackLastComboHit have counterparts without the
    /// leading T further down: SwordAttackPrepare, SwordAttack and the
    /// SwordAttackLastComboHitStart/Idle/End trio. Each pair differs by one letter and both names
    /// compile, so the choice between them needs care.
    /// </summary>
    public int TSwordAttackPrepare;
    public int TSwordAttack;
    public int TSwordAttackLastComboHit;
    /// <summary>
    /// Slash and SlashCombo are plain ints distinct from ShouldComboSlash and PSlashOrdinal above;
    /// four slash-named fields exist, and none derives its value from another.
    /// </summary>
    public int Slash;
    public int SlashCombo;
    /// <summary>
    /// Dodge and DodgeChargeStart are separate from Dodging, DodgeCharging and the DodgeInstant
    /// fields in the next block, and from TDodgeChargeExecute much later; a read of one never
    /// reflects a write to another.
    /// </summary>
    public int Dodge;
    public int DodgeChargeStart;
    /// <summary>
    /// SwordChargeStart and SwordChargeAttack differ from SwordChargeStartState and
    /// SwordChargeAttackState below only by the State suffix, and from TChargeSwordStart and
    /// TChargeSwordAttack by word order; that makes six charge-sword names with six independent
    /// values.
    /// </summary>
    public int SwordChargeStart;
    public int SwordChargeAttack;
    /// <summary>
    /// GunChargeStart and GunChargeShoot likewise have State-suffixed twins, GunChargeStartState
    /// and GunChargeShootState. GunChargeIdleState has no twin under this heading.
    /// </summary>
    public int GunChargeStart;
    public int GunChargeShoot;
    /// <summary>
    /// GoToIdle is not the same field as TGoToDefaultState or NormalIdle; a write to GoToIdle
    /// leaves both at their previous values.
    /// </summary>
    public int GoToIdle;
    public int ReceiveHit;
    /// <summary>
    /// ParryStart, ParryHit and ParryEnd share only spelling with the State-suffixed
    /// ParryStartState group, the S-prefixed SParryStart group, TParryHit, and the long per-name
    /// parry fields such as SLawStance1ParrySimplestance1_parry1Start.
    /// </summary>
    public int ParryStart;
    public int ParryHit;
    public int ParryEnd;
    /// <summary>
    /// TSpecialPattern is the Triggers partner by name of PSpecialPatternId; the two hold unrelated
    /// values unless some code assigns them together.
    /// </summary>
    public int TSpecialPattern;
    public int TGuard;
    /// <summary>
    /// TGapJump is the last field under the Triggers heading. Two blank lines follow and the next
    /// declarations carry no heading, so Default and the fields after it belong to no labelled
    /// group.
    /// </summary>
    public int TGapJump;


    /// <summary>
    /// A field can be named Default because C# keywords are lowercase; default is reserved, but
    /// Default is an ordinary identifier and needs no @ escape.
    /// </summary>
    public int Default;
    /// <summary>
    /// NormalIdle, NormalWalk and NormalRun form one Normal-prefixed trio; they are not linked to
    /// WalkSpeedRatio or RunSpeedRatio, which are stored independently.
    /// </summary>
    public int NormalIdle;
    public int NormalWalk;
    public int NormalRun;
    /// <summary>
    /// GunUnsheathe and GunUnsheatheFromSword, with SwordUnsheathe and SwordUnsheatheFromGun below,
    /// give four unsheathe names that mirror each other across the two weapons; the mirroring
    /// exists in the names only.
    /// </summary>
    public int GunUnsheathe;
    public int GunUnsheatheFromSword;
    public int GunSheathe;
    public int GunIdle;
    public int GunAim;
    /// <summary>
    /// The three GunCharge…State fields run Start, Idle, Shoot in declaration order; declaration
    /// order creates no sequence between their values.
    /// </summary>
    public int GunChargeStartState;
    public int GunChargeIdleState;
    public int GunChargeShootState;
    public int SwordUnsheathe;
    public int SwordUnsheatheFromGun;
    public int SwordSheathe;
    public int SwordIdle;
    /// <summary>
    /// SwordAttackPrepare and SwordAttack are the unprefixed twins of TSwordAttackPrepare and
    /// TSwordAttack under Triggers.
    /// </summary>
    public int SwordAttackPrepare;
    public int SwordAttack;
    /// <summary>
    /// SwordAttackLastComboHitStart, Idle and End split into three fields what the Triggers block
    /// holds as the single TSwordAttackLastComboHit; no field here aggregates the three.
    /// </summary>
    public int SwordAttackLastComboHitStart;
    public int SwordAttackLastComboHitIdle;
    public int SwordAttackLastComboHitEnd;
    /// <summary>
    /// SwordRun has no Gun counterpart among these declarations, although SwordIdle and GunIdle
    /// both exist.
    /// </summary>
    public int SwordRun;
    /// <summary>
    /// SwordChargeStartState, SwordChargeIdleState and SwordChargeAttackState follow the
    /// Start/Idle/final-step shape of the GunCharge…State trio, with Attack in place of Shoot.
    /// </summary>
    public int SwordChargeStartState;
    public int SwordChargeIdleState;
    public int SwordChargeAttackState;
    /// <summary>
    /// Dodging, DodgeInstantSwordState, DodgeInstantGunState and DodgeCharging are four more
    /// dodge-named ints; DodgeInstant splits by weapon like the unsheathe fields, while Dodging and
    /// DodgeCharging do not.
    /// </summary>
    public int Dodging;
    public int DodgeInstantSwordState;
    public int DodgeInstantGunState;
    public int DodgeCharging;
    /// <summary>
    /// SReceiveHit begins an S-prefixed receive-hit set of eight fields ending at
    /// SReceiveSoundWaveHit. The Grilled names run Start, Idle, End and then Dead, and the Stun
    /// names have only Idle and End.
    /// </summary>
    public int SReceiveHit;
    public int SReceiveHitGrilledStart;
    public int SReceiveHitGrilledIdle;
    public int SReceiveHitGrilledEnd;
    public int SReceiveHitGrilledDead;
    public int SReceiveHitStunIdle;
    public int SReceiveHitStunEnd;
    /// <summary>
    /// SReceiveSoundWaveHit has a T-prefixed partner by name much later, TReceiveSoundWaveHitEnd;
    /// the End in that name has no match here, and the two hold separate values.
    /// </summary>
    public int SReceiveSoundWaveHit;
    /// <summary>
    /// ParryStartState through ParryEndState give four State-suffixed parry fields, including
    /// ParryIdleState, which has no counterpart among the three Triggers parry fields.
    /// </summary>
    public int ParryStartState;
    public int ParryIdleState;
    public int ParryHitState;
    public int ParryEndState;
    /// <summary>
    /// SParriedRecover and TParriedRecover, declared further down, share a stem across the S and T
    /// prefixes; changing one leaves the other as it was.
    /// </summary>
    public int SParriedRecover;
    /// <summary>
    /// SGuardStart, SGuardIdle, SGuardEnd and SGuardHit, with PGuarding, TGuard and TGuardHit, make
    /// seven guard-named ints; SGuardHit and TGuardHit differ only in their leading letter.
    /// </summary>
    public int SGuardStart;
    public int SGuardIdle;
    public int SGuardEnd;
    public int SGuardHit;
    /// <summary>
    /// SGapJump and PEndGapJump sit together here, while TGapJump is under Triggers. Despite the
    /// End in its name, PEndGapJump changes only through its own writes, not through SGapJump.
    /// </summary>
    public int SGapJump;
    /// <summary>
    /// SInGameSequence stands alone; no other field in the class shares its stem.
    /// </summary>
    public int SInGameSequence;
    public int PEndGapJump;
    /// <summary>
    /// TMinionSpawn, TMinionAttack, TMinionDie and TMinionGround are the four Minion-named fields;
    /// no S-prefixed Minion field is declared in this class.
    /// </summary>
    public int TMinionSpawn;
    public int TMinionAttack;
    public int TMinionDie;
    public int TMinionGround;
    /// <summary>
    /// SCloneDiveOut, SCloneDiveIdle and SCloneDiveEnd form a three-step Clone set.
    /// SCloneGroundIdleToDeath and the SmoothKill pair follow, where TCloneSmoothKill and
    /// SCloneSmoothKill again differ by one leading letter.
    /// </summary>
    public int SCloneDiveOut;
    public int SCloneDiveIdle;
    public int SCloneDiveEnd;
    public int SCloneGroundIdleToDeath;
    public int TCloneSmoothKill;
    public int SCloneSmoothKill;
    /// <summary>
    /// SMothershipDroneDeath comes before the much larger SMothershipDrone block near the end of
    /// the class; the shared prefix puts them in no common structure.
    /// </summary>
    public int SMothershipDroneDeath;
    /// <summary>
    /// TKillHand, TDeadHand and TResetHand each repeat the FL, FR, BL, BR suffix order of the
    /// PMaskHand fields. Because no indexed form exists, code that handles all four hands has to
    /// name each field, which is why twelve separate identifiers appear here.
    /// </summary>
    public int TKillHandFL;
    public int TKillHandFR;
    public int TKillHandBL;
    public int TKillHandBR;
    public int TDeadHandFL;
    public int TDeadHandFR;
    public int TDeadHandBL;
    public int TDeadHandBR;
    public int TResetHandFL;
    public int TResetHandFR;
    public int TResetHandBL;
    public int TResetHandBR;
    /// <summary>
    /// PAvengerTileActive with TAvengerTileReset, and PAvengerArenaBorderActive with
    /// TAvengerArenaBorderReset, form two Active/Reset name pairs; writing the T partner of a pair
    /// does not clear its P field.
    /// </summary>
    public int PAvengerTileActive;
    public int TAvengerTileReset;
    public int PAvengerArenaBorderActive;
    public int TAvengerArenaBorderReset;
    /// <summary>
    /// TGuardHit and TTeleportEnd end this unlabelled block; the Charge phases heading starts the
    /// next group at the SswordCharge fields.
    /// </summary>
    public int TGuardHit;
    public int TTeleportEnd;

    //Charge phases
    public int SswordCharge3Atk1Start;
    /// <summary>
    /// The SswordCharge names keep a lowercase s after the initial S, so they do not match the
    /// SwordCharge spellings elsewhere. The digits 3, 3, 1, 2, 4 in their names do not follow
    /// declaration order and impose no order on the values.
    /// </summary>
    public int SswordCharge3Atk2Idle;
    public int SswordCharge1Start;
    public int SswordCharge2Idle;
    public int SswordCharge4Feint;
    /// <summary>
    /// SMelee and TMeleeStart are the S and T melee names, joined later by PMeleeId. The Charge
    /// phases heading still sits above them, but a comment heading has no extent that the compiler
    /// knows of.
    /// </summary>
    public int SMelee;
    public int TMeleeStart;
    /// <summary>
    /// SDying, SDead and TDie are three death-named ints; writing TDie does not move SDying or
    /// SDead.
    /// </summary>
    public int SDying;
    public int SDead;
    public int TDie;
    /// <summary>
    /// SChangePhase and TChangePhaseStart pair by name with PPhaseChangeId further down; the word
    /// order is ChangePhase in these two and PhaseChange in that one.
    /// </summary>
    public int SChangePhase;
    public int TChangePhaseStart;
    /// <summary>
    /// SGameOver is one of three game-over names, with PGameOverId and TGameOverStart later; each
    /// holds its own value.
    /// </summary>
    public int SGameOver;
    /// <summary>
    /// PShouldStandupRegen and PHitImpulseForce are ints, so a force stored here is whole: a
    /// computed 3.7 has to be rounded or truncated by the writer before assignment.
    /// </summary>
    public int PShouldStandupRegen;
    public int PHitImpulseForce;
    /// <summary>
    /// The Falling names split into S fields (Idle, Start, TeleportOut, TeleportIn) and T fields
    /// (Start, TeleportEnd, TeleportIn, TeleportOut); SFallingTeleportIn and TFallingTeleportIn,
    /// and their Out twins, differ only in the first letter.
    /// </summary>
    public int SFallingIdle;
    public int SFallingStart;
    public int TFallingStart;
    public int SFallingTeleportOut;
    public int SFallingTeleportIn;
    public int TFallingTeleportEnd;
    public int TFallingTeleportIn;
    public int TFallingTeleportOut;
    /// <summary>
    /// TParriedRecover is the T twin by name of SParriedRecover declared above.
    /// </summary>
    public int TParriedRecover;
    /// <summary>
    /// TGroundStandUp and SGroundStandUp share a stem, and THitGround and SGroundHit use the same
    /// words in reverse order; with SGroundIdle and TGround, there are six ground-named fields.
    /// </summary>
    public int TGroundStandUp;
    public int TGoToDefaultState;
    public int SGroundIdle;
    public int SGroundHit;
    public int SGroundStandUp;
    public int THitGround;
    /// <summary>
    /// SwordCloseCombat has no S or T prefix, while TSwordCloseCombatOn and TSwordCloseCombatOff
    /// do. On and Off are two separate ints, so setting On does not clear Off.
    /// </summary>
    public int SwordCloseCombat;
    public int TSwordCloseCombatOn;
    public int TSwordCloseCombatOff;
    /// <summary>
    /// PPawnSpeedZ and PPawnSpeedX, like PAimWalkSpeedRatioZ and PAimWalkSpeedRatioX, are two
    /// independent ints rather than a vector. Updating both takes two writes, and code that writes
    /// only Z still reads the old X.
    /// </summary>
    public int PPawnSpeedZ;
    public int PPawnSpeedX;
    public int PAimWalkSpeedRatioZ;
    public int PAimWalkSpeedRatioX;
    /// <summary>
    /// SParryStart, SParryIdle, SParryHitToIdle and SParryEnd form a fourth parry set; no
    /// unprefixed ParryHitToIdle exists, and TParryHit sits beside them by name.
    /// </summary>
    public int SParryStart;
    public int SParryIdle;
    public int SParryHitToIdle;
    public int SParryEnd;
    public int TParryHit;
    /// <summary>
    /// SStun and TStun form an S/T pair distinct from SReceiveHitStunIdle and SReceiveHitStunEnd
    /// above.
    /// </summary>
    public int SStun;
    public int TStun;
    /// <summary>
    /// PSwordCharging joins TChargeSwordAttack, TChargeSwordFeint and TChargeSwordStart, whose
    /// ChargeSword word order differs from the SwordCharge spelling of SwordChargeStart; a search
    /// for one spelling will not find the other.
    /// </summary>
    public int PSwordCharging;
    public int TChargeSwordAttack;
    public int TChargeSwordFeint;
    public int TChargeSwordStart;
    /// <summary>
    /// Sweakened1Start, Sweakened2Idle and Sweakened3End keep a lowercase w and numbered steps,
    /// unlike Weakened and TWeak beside them; the digits are just characters in the names.
    /// </summary>
    public int Sweakened1Start;
    public int Sweakened2Idle;
    public int Sweakened3End;
    public int Weakened;
    public int TWeak;
    /// <summary>
    /// PUsingLegsMovement is one int; nothing here relates it to PAlternativFreeMovement above.
    /// </summary>
    public int PUsingLegsMovement;
    /// <summary>
    /// Sregeneration and TRegen differ in spelling and case; references must use these exact forms,
    /// with a lowercase r in the first.
    /// </summary>
    public int Sregeneration;
    public int TRegen;
    /// <summary>
    /// Writing PStance leaves PPreviousStance untouched. To keep the earlier value, copy it into
    /// PPreviousStance before PStance is overwritten: with PStance at 2, store 2 there first and
    /// then write 3, or the 2 is lost.
    /// </summary>
    public int PStance;
    public int PPreviousStance;
    /// <summary>
    /// TSpecialReceiveHitStunEnd and TReceivedHitSpecialDead order their words differently, and the
    /// second has Received with a d; neither is tied to SReceiveHitStunEnd or
    /// SReceiveHitGrilledDead declared earlier.
    /// </summary>
    public int TSpecialReceiveHitStunEnd;
    public int TReceivedHitSpecialDead;
    /// <summary>
    /// PGameOverId and TGameOverStart complete the game-over trio with SGameOver, and PMeleeId and
    /// PPhaseChangeId are the Id partners by name of SMelee and SChangePhase.
    /// </summary>
    public int PGameOverId;
    public int TGameOverStart;
    public int PMeleeId;
    public int PPhaseChangeId;
    /// <summary>
    /// TDodgeChargeExecute extends the dodge names: with DodgeChargeStart under Triggers and
    /// DodgeCharging in the unlabelled block, it makes three charge-dodge ints.
    /// </summary>
    public int TDodgeChargeExecute;
    public int TGround;
    /// <summary>
    /// PReceiveHitAngleDegrees is an int separate from AimAngleDegrees; neither normalises its
    /// value, so 370 and 10 stay distinct numbers.
    /// </summary>
    public int PReceiveHitAngleDegrees;
    /// <summary>
    /// TSpecialReceiveHitEnd and TReceiveSoundWaveHitEnd are two more End-named T fields; the
    /// second pairs by name with SReceiveSoundWaveHit.
    /// </summary>
    public int TSpecialReceiveHitEnd;
    public int TReceiveSoundWaveHitEnd;
    /// <summary>
    /// TBoostChargeStart and TBoostChargeEnd have S counterparts SBoostChargeStart,
    /// SBoostChargeIdle and SBoostChargeEnd below, which add an Idle step that the T names lack;
    /// STaunt sits between the two groups with no T partner.
    /// </summary>
    public int TBoostChargeStart;
    public int TBoostChargeEnd;
    public int STaunt;
    public int SBoostChargeStart;
    public int SBoostChargeIdle;
    public int SBoostChargeEnd;
    /// <summary>
    /// TGrabSuccess, TGrabStart and PGrabId head the grab names. The SGrab fields below number
    /// their steps 0 to 3 with Hit, Direct and Success variants, and the first one declared is
    /// SGrab3.
    /// </summary>
    public int TGrabSuccess;
    public int TGrabStart;
    public int PGrabId;
    public int SGrab3;
    public int SGrab1Success;
    public int SGrab2Success;
    public int SGrab1;
    public int SGrab2;
    public int SGrab0Hit;
    public int SGrab0Direct;
    /// <summary>
    /// SGrabNemesisJump, SGrabNemesisRush, SGrabWingDive, SGrabFather and SGrabFatherDefense use
    /// the same numbered-step plus Success scheme; SGrabNemesisRush, for example, runs 1, 1Success,
    /// 2, 2Success, 3 in declaration order as five separate ints.
    /// </summary>
    public int SGrabNemesisJump1;
    public int SGrabNemesisJump1Success;
    public int SGrabNemesisJump2;
    public int SGrabNemesisRush1;
    public int SGrabNemesisRush1Success;
    public int SGrabNemesisRush2;
    public int SGrabNemesisRush2Success;
    public int SGrabNemesisRush3;
    /// <summary>
    /// SGrabWingDive is declared 1, 2, 3 and then 1Success and 2Success, so the success steps do
    /// not sit beside their numbered steps; the order of the source has no effect on the values.
    /// </summary>
    public int SGrabWingDive1;
    public int SGrabWingDive2;
    public int SGrabWingDive3;
    public int SGrabWingDive1Success;
    public int SGrabWingDive2Success;
    public int SGrabFather1;
    public int SGrabFather1Success;
    public int SGrabFather2;
    public int SGrabFatherDefense1;
    public int SGrabFatherDefense1Success;
    public int SGrabFatherDefense2;
    /// <summary>
    /// TEndAutomatizedLoop is a T field placed among S names; its position ties it neither to the
    /// grab fields before it nor to the SBernard fields after it.
    /// </summary>
    public int TEndAutomatizedLoop;
    /// <summary>
    /// From here the names are long compounds: a prefix such as SBernard, SNemesis, SFather, SWing,
    /// SLaw, SWise, SMaze, SHorn, SScale, SChallenger, SMothership or SAvenger, then descriptive
    /// words, then a trailing segment such as stance1_idle. The segment is part of the identifier
    /// and can disagree with the stance number in the stem.
    /// </summary>
    public int SBernardDashGrabdashStart;
    public int SBernardDashGrabdashIdle;
    /// <summary>
    /// SBernardgun1ChargeShot_ClusterHealgun1ChargeShot_WallHeal contains two underscores and
    /// repeats gun1ChargeShot; it is still a single int, and the underscores are just characters in
    /// its name.
    /// </summary>
    public int SBernardgun1ChargeShot_ClusterHealgun1ChargeShot_WallHeal;
    /// <summary>
    /// TEndNemesisHideAndSeekLaser sits just before the SNemesis HideAndSeek fields but is one T
    /// field, set independently of all of them.
    /// </summary>
    public int TEndNemesisHideAndSeekLaser;
    /// <summary>
    /// SNemesis fields start here and run through
    /// SNemesisStance3CCMFuryStraightBeamstance3_straightBeam2, over two hundred declarations. They
    /// are not grouped by stance, so stance1, 2 and 3 names interleave throughout.
    /// </summary>
    public int SNemesisStance1IdleAltIdlestance1_idleAlt;
    /// <summary>
    /// The HideAndSeek names come in Flee and Show variants per stance. Flee sets have start,
    /// middle and end steps, while Show sets have two, ForwardShow and Forward3endShow, and the
    /// case of Start/start and End/end varies from set to set, so each identifier must be copied
    /// exactly.
    /// </summary>
    public int SNemesisGapCloserStance1HideAndSeekFleestance1_move12m1Forward1StartFlee;
    public int SNemesisGapCloserStance1HideAndSeekFleestance1_move12m1ForwardFlee;
    public int SNemesisGapCloserStance1HideAndSeekFleestance1_move12m1Forward3EndFlee;
    public int SNemesisGapCloserStance1HideAndSeekShowstance1_move12m1ForwardShow;
    public int SNemesisGapCloserStance1HideAndSeekShowstance1_move12m1Forward3endShow;
    public int SNemesisGapCloserStance2HideAndSeekFleestance2_move12m1Forward1startFlee;
    public int SNemesisGapCloserStance2HideAndSeekFleestance2_move12m1ForwardFlee;
    public int SNemesisGapCloserStance2HideAndSeekFleestance2_move12m1Forward3endFlee;
    public int SNemesisGapCloserStance2HideAndSeekShowstance2_move12m1ForwardShow;
    public int SNemesisGapCloserStance2HideAndSeekShowstance2_move12m1Forward3endShow;
    public int SNemesisGapCloserStance3HideAndSeekFleestance3_move5m1Forward1startFlee;
    public int SNemesisGapCloserStance3HideAndSeekFleestance3_move5m1ForwardFlee;
    public int SNemesisGapCloserStance3HideAndSeekFleestance3_move5m1Forward3endFlee;
    /// <summary>
    /// SNemesisStance2ScythSlashFrontRight330 and SNemesisStance2BasicRepelDefense interrupt the
    /// stance3 HideAndSeek run, whose Show fields resume right after them; grouping by name cannot
    /// assume that related fields are adjacent.
    /// </summary>
    public int SNemesisStance2ScythSlashFrontRight330stance2_scytheSlashFrontRight330;
    public int SNemesisStance2BasicRepelDefensestance2_repel;
    public int SNemesisGapCloserStance3HideAndSeekShowstance3_move5m1ForwardShow;
    public int SNemesisGapCloserStance3HideAndSeekShowstance3_move5m1Forward3endShow;
    /// <summary>
    /// SNemesisS2EndGuardstance2_guard3end and SNemesisS2Guardstance2_guard3end both end in
    /// guard3end but have different stems, so they are two fields and one name does not read the
    /// other; SNemesisS2Guardstance2_guard2idle follows a few declarations later.
    /// </summary>
    public int SNemesisS2EndGuardstance2_guard3end;
    /// <summary>
    /// The guard pairs use the short S2 and S3 forms instead of Stance2 and Stance3, and references
    /// must match those abbreviations exactly.
    /// </summary>
    public int SNemesisS3Guardstance3_guard2idle;
    public int SNemesisS3EndGuardstance3_guard3end;
    public int SNemesisS2Guardstance2_guard3end;
    /// <summary>
    /// The Stance2 and Stance3 parry sets write their steps in lowercase, parry1start, parry2idle
    /// and parry3end, while other prefixes capitalise Start, Idle and End.
    /// </summary>
    public int SNemesisStance2Parrystance2_parry1start;
    public int SNemesisStance2Parrystance2_parry2idle;
    public int SNemesisStance2Parrystance2_parry3end;
    public int SNemesisS2Guardstance2_guard2idle;
    /// <summary>
    /// Stance2 FrenzyFire uses gunBackAndForth segments with a _BLM tail, while the stance3
    /// FrenzyFire set below uses frenzyFire segments; the descriptive stem is the same, but the
    /// segments differ and the fields are separate.
    /// </summary>
    public int SNemesisStance2FrenzyFirestance2_gunBackAndForth1Start_BLM;
    public int SNemesisStance2FrenzyFirestance2_gunBackAndForth2Shot_BLM;
    public int SNemesisStance2FrenzyFirestance2_gunBackAndForth3End_BLM;
    public int SNemesisGapCloserStance2BasicRollstance2_move12m1Forward1start;
    public int SNemesisGapCloserStance2BasicRollstance2_move12m1Forward2idle;
    /// <summary>
    /// Idle fields exist per stance under several stems: IdleBasicIdle for stances 1, 2 and 3,
    /// where the stance3 one ends idle1; IdleCCMIdle with idle2 for all three; and IdleAlt for
    /// stance1 only.
    /// </summary>
    public int SNemesisStance1IdleBasicIdlestance1_idle;
    /// <summary>
    /// The stance3 DashContact pair has start and idle steps with no end step, while the Right,
    /// Left and Backward dash sets below have three steps each.
    /// </summary>
    public int SNemesisStance3DashContactstance3_dash1Forward1start;
    public int SNemesisStance3DashContactstance3_dash1Forward2idle;
    public int SNemesisStance3BasicRepelDefensestance3_repel;
    public int SNemesisStance2IdleBasicIdlestance2_idle;
    public int SNemesisStance3FrenzyFirestance3_frenzyFire1start;
    public int SNemesisStance3FrenzyFirestance3_frenzyFire2idle;
    public int SNemesisStance3FrenzyFirestance3_frenzyFire3end;
    public int SNemesisStance3StraightBeamstance3_straightBeam;
    /// <summary>
    /// GrabRush here, and GrabJump near the end of the SNemesis run, use grabNemesis segments that
    /// echo SGrabNemesisRush and SGrabNemesisJump declared earlier; those are different fields with
    /// different names.
    /// </summary>
    public int SNemesisStance3GrabRushgrabNemesisRush0Run17m1Start;
    public int SNemesisStance3GrabRushgrabNemesisRush0Run17m2Idle;
    /// <summary>
    /// CyberBait and Flagstone attack names appear once per stance, six fields in all, each with a
    /// move2m segment whose stance number matches the stem.
    /// </summary>
    public int SNemesisStance1CyberBaitAttackstance1_move2mCyberBait;
    public int SNemesisStance1FlagstoneAttackstance1_move2mFlagStone;
    public int SNemesisStance2CyberBaitAttackstance2_move2mCyberBait;
    public int SNemesisStance2FlagstoneAttackstance2_move2mFlagStone;
    public int SNemesisStance3CyberBaitAttackstance3_move2mCyberBait;
    public int SNemesisStance3FlagstoneAttackstance3_move2mFlagStone;
    /// <summary>
    /// The dash segments number directions consistently across this class: Forward is 1, Left 2,
    /// Right 3 and Backward 4, as in dash3Right here and dash4Backward further on.
    /// </summary>
    public int SNemesisStance3DashRightstance3_dash3Right1start;
    public int SNemesisStance3DashRightstance3_dash3Right2idle;
    public int SNemesisStance3DashRightstance3_dash3Right3end;
    public int SNemesisStance3DashLeftstance3_dash2Left1start;
    public int SNemesisStance3DashLeftstance3_dash2Left2idle;
    public int SNemesisStance3DashLeftstance3_dash2Left3end;
    public int SNemesisStance2DashBackwardstance2_dash4Backward1Start;
    public int SNemesisStance2DashBackwardstance2_dash4Backward2Idle;
    public int SNemesisStance2DashBackwardstance2_dash4Backward3End;
    /// <summary>
    /// SNemesisStance2Tauntstance2_mock and SNemesisStance3IdleMockstance3_mock share the mock
    /// segment under different stems; Stance3Taunt uses mock2 and Stance1Taunt uses mock.
    /// </summary>
    public int SNemesisStance2Tauntstance2_mock;
    public int SNemesisStance3Parrystance3_parry1start;
    public int SNemesisStance3Parrystance3_parry2idle;
    public int SNemesisStance3Parrystance3_parry3end;
    /// <summary>
    /// LaserSwipe fields split into single-field swipes such as this one and three-step
    /// LaserSwipeCut sets; in each, the RL or LR in the stem matches the RL or LR in the segment.
    /// </summary>
    public int SNemesisStance1LaserSwipeRLstance1_simpleSwipeRL_BLM;
    public int SNemesisStance2GunShotLookAtstance2_gunShot1startLookat_BLM;
    /// <summary>
    /// The name ends in _string, yet like its neighbours the field is declared int, and an
    /// identifier's wording has no bearing on its type; it sits between the gunShot1startLookat and
    /// gunShot4endLookat fields.
    /// </summary>
    public int SNemesisStance2GunShotLookAtstance2_string;
    public int SNemesisStance2GunShotLookAtstance2_gunShot4endLookat_BLM;
    public int SNemesisStance2LaserSwipeRLstance2_simpleSwipeRL_BLM;
    /// <summary>
    /// SlashComboWave1 and SlashComboWave2 carry RtoL and LtoR segments; the 1 and 2 in their names
    /// are the only link between them.
    /// </summary>
    public int SNemesisStance2SlashComboWave1stance2_scytheSwipeRtoL;
    public int SNemesisStance2SlashComboWave2stance2_scytheSwipeLtoR;
    public int SNemesisStance2SlashWavestance2_SlashWave1;
    public int SNemesisStance2LaserSwipeLRstance2_simpleSwipeLR_BLM;
    /// <summary>
    /// The Fury LaserSwipe names are declared LR idle, RL idle, Start, and later End, with segments
    /// LR2Idle, RL2Idle, RL1Start and LR3End; the Start and End segments name different directions,
    /// so locate these fields by full name rather than by an assumed direction.
    /// </summary>
    public int SNemesisFuryLaserSwipeLRstance3_swipeBeamWideLR2Idle;
    public int SNemesisFuryLaserSwipeRLstance3_swipeBeamWideRL2Idle;
    public int SNemesisFuryLaserSwipeStartstance3_swipeBeamWideRL1Start;
    /// <summary>
    /// SNemesisStance3CCMShockWave ends in ShockWave2, while the later SNemesisStance3ShockWave
    /// ends in ShockWave; the same trailing 2 separates CCMFuryStraightBeam (straightBeam2) from
    /// StraightBeam (straightBeam).
    /// </summary>
    public int SNemesisStance3CCMShockWavestance3_ShockWave2;
    /// <summary>
    /// The stance3 Fury set holds MadnessFire1Start, 2Idle and 3End as three fields; nothing in the
    /// class enforces their use in that order.
    /// </summary>
    public int SNemesisStance3Furystance3_MadnessFire1Start;
    public int SNemesisStance3Furystance3_MadnessFire2Idle;
    public int SNemesisStance3Furystance3_MadnessFire3End;
    public int SNemesisFuryLaserSwipeEndstance3_swipeBeamWideLR3End;
    /// <summary>
    /// Stance2 GunCharged has four steps, start, idle, shot and end, each with a _BLM tail. The
    /// stance1 and stance3 GunCharged sets below also have four steps but no _BLM, and stance3's
    /// first segment reads gunCharge1start, without a d.
    /// </summary>
    public int SNemesisStance2GunChargedstance2_gunCharged1start_BLM;
    public int SNemesisStance2GunChargedstance2_gunCharged2idle_BLM;
    public int SNemesisStance2GunChargedstance2_gunCharged3shot_BLM;
    public int SNemesisStance2GunChargedstance2_gunCharged4end_BLM;
    /// <summary>
    /// The Move5mStarfe stems spell Starfe while their segments spell Strafe, and code must use the
    /// stem spelling; Left uses move5m2 and Right uses move5m3.
    /// </summary>
    public int SNemesisStance3Move5mStarfeLeftstance3_move5m2StrafeLeft1start;
    public int SNemesisStance3Move5mStarfeLeftstance3_move5m2StrafeLeft2idle;
    public int SNemesisStance3Move5mStarfeLeftstance3_move5m2StrafeLeft3end;
    public int SNemesisStance3Move5mStarfeRightstance3_move5m3StrafeRight1start;
    public int SNemesisStance3Move5mStarfeRightstance3_move5m3StrafeRight2idle;
    public int SNemesisStance3Move5mStarfeRightstance3_move5m3StrafeRight3end;
    public int SNemesisStance1IdleCCMIdlestance1_idle2;
    public int SNemesisStance2IdleCCMIdlestance2_idle2;
    public int SNemesisStance3IdleCCMIdlestance3_idle2;
    /// <summary>
    /// BasicRoll and BackwardRoll gap-closer names exist for stances 1 to 3; in both kinds of roll,
    /// stance3 uses move5m segments and stances 1 and 2 use move12m.
    /// </summary>
    public int SNemesisGapCloserStance3BasicRollstance3_move5m1Forward1start;
    public int SNemesisGapCloserStance3BasicRollstance3_move5m1Forward2idle;
    public int SNemesisGapCloserStance1BasicRollstance1_move12m1Forward1Start;
    public int SNemesisGapCloserStance1BasicRollstance1_move12m1Forward2idle;
    public int SNemesisGapCloserStance2BackwardRollstance2_move12m6Backward1start;
    public int SNemesisGapCloserStance2BackwardRollstance2_move12m6Backward2idle;
    public int SNemesisGapCloserStance2BackwardRollstance2_move12m6Backward3end;
    public int SNemesisGapCloserStance1BackwardRollstance1_move12m6Backward1start;
    public int SNemesisGapCloserStance1BackwardRollstance1_move12m6Backward2idle;
    public int SNemesisGapCloserStance1BackwardRollstance1_move12m6Backward3end;
    public int SNemesisStance3IdleMockstance3_mock;
    /// <summary>
    /// DashQuick fields are single-step, one per direction and stance: stance1 has Back, Right and
    /// Left, stance2 Back, Left and Right, and stance3 Right, Back and Left, nine fields spread
    /// over several places.
    /// </summary>
    public int SNemesisStance2DashQuickBackstance2_dashQuick4Backward;
    public int SNemesisStance1DashQuickBackstance1_dashQuick4Backward;
    /// <summary>
    /// ForwardOOC sets exist for each stance with three steps; stance3's segments end in a 2
    /// (start2, idle2, end2), while those of stances 1 and 2 do not.
    /// </summary>
    public int SNemesisStance1ForwardOOCstance1_dash1Forward1Start;
    public int SNemesisStance1ForwardOOCstance1_dash1Forward2Idle;
    public int SNemesisStance1ForwardOOCstance1_dash1Forward3End;
    public int SNemesisStance2ForwardOOCstance2_dash1Forward1Start;
    public int SNemesisStance2ForwardOOCstance2_dash1Forward2Idle;
    public int SNemesisStance2ForwardOOCstance2_dash1Forward3End;
    public int SNemesisStance3ForwardOOCstance3_dash1Forward1start2;
    public int SNemesisStance3ForwardOOCstance3_dash1Forward2idle2;
    public int SNemesisStance3ForwardOOCstance3_dash1Forward3end2;
    public int SNemesisGapCloserStance3BackwardRollstance3_move5m4Backward1start;
    public int SNemesisGapCloserStance3BackwardRollstance3_move5m4Backward2idle;
    public int SNemesisGapCloserStance3BackwardRollstance3_move5m4Backward3end;
    /// <summary>
    /// LaserCutDT for stance1 has three steps under gunUpDown30m_BLM, while the LaserDT fields for
    /// stances 1, 2 and 3 further down are single fields with the same gunUpDown30m root.
    /// </summary>
    public int SNemesisStance1LaserCutDTstance1_gunUpDown30m_BLM_1Start;
    public int SNemesisStance1LaserCutDTstance1_gunUpDown30m_BLM_2Idle;
    public int SNemesisStance1LaserCutDTstance1_gunUpDown30m_BLM_3End;
    public int SNemesisStance1DashQuickRightstance1_dashQuick3Right;
    public int SNemesisStance1DashQuickLeftstance1_dashQuick2Left;
    public int SNemesisStance2DashQuickLeftstance2_dashQuick2Left;
    public int SNemesisStance2DashQuickRightstance2_dashQuick3Right;
    public int SNemesisStance3DashQuickRightstance3_dashQuick3Right;
    public int SNemesisStance3DashQuickBackstance3_dashQuick4Backward;
    public int SNemesisStance3DashQuickLeftstance3_dashQuick2Left;
    public int SNemesisStance1FrenzyFirestance1_frenzyFire1Start;
    public int SNemesisStance1FrenzyFirestance1_frenzyFire2Idle;
    public int SNemesisStance1FrenzyFirestance1_frenzyFire3End;
    public int SNemesisStance1GunChargedstance1_gunCharged1start;
    public int SNemesisStance1GunChargedstance1_gunCharged2idle;
    public int SNemesisStance1GunChargedstance1_gunCharged3shot;
    public int SNemesisStance1GunChargedstance1_gunCharged4end;
    /// <summary>
    /// SNemesisStance1HeadRushstance1_headRush is a single field with no start or end steps.
    /// </summary>
    public int SNemesisStance1HeadRushstance1_headRush;
    public int SNemesisStance1LaserSwipeCutRLstance1_simpleSwipeRL_BLM_1Start;
    public int SNemesisStance1LaserSwipeCutRLstance1_simpleSwipeRL_BLM_2Idle;
    public int SNemesisStance1LaserSwipeCutRLstance1_simpleSwipeRL_BLM_3End;
    public int SNemesisStance1LaserSwipeCutLRstance1_simpleSwipeLR_BLM_1Start;
    public int SNemesisStance1LaserSwipeCutLRstance1_simpleSwipeLR_BLM_2Idle;
    public int SNemesisStance1LaserSwipeCutLRstance1_simpleSwipeLR_BLM_3End;
    /// <summary>
    /// The stance1 and stance2 Move12mStarfe sets mirror the stance3 Move5m sets, but their Right
    /// segments use move12m4 where the 5m Right uses move5m3, so the digit after the distance
    /// differs between the two families.
    /// </summary>
    public int SNemesisStance1Move12mStarfeLeftstance1_move12m2StrafeLeft1start;
    public int SNemesisStance1Move12mStarfeLeftstance1_move12m2StrafeLeft2idle;
    public int SNemesisStance1Move12mStarfeLeftstance1_move12m2StrafeLeft3end;
    public int SNemesisStance1Move12mStarfeRightstance1_move12m4StrafeRight1start;
    public int SNemesisStance1Move12mStarfeRightstance1_move12m4StrafeRight2idle;
    public int SNemesisStance1Move12mStarfeRightstance1_move12m4StrafeRight3end;
    /// <summary>
    /// ScytheSlash240 spells Scythe in full in its stem, while ScythSlashFrontRight330, ScythComboA
    /// and others drop the e; each spelling must be matched exactly.
    /// </summary>
    public int SNemesisStance2ScytheSlash240stance2_scytheSlash240;
    public int SNemesisStance1SwipeSlashAstance1_burningGround;
    public int SNemesisStance2LaserSwipeCutLRstance2_simpleSwipeLR_BLM_1Start;
    public int SNemesisStance2LaserSwipeCutLRstance2_simpleSwipeLR_BLM_2Idle;
    public int SNemesisStance2LaserSwipeCutLRstance2_simpleSwipeLR_BLM_3End;
    public int SNemesisStance2LaserSwipeCutRLstance2_simpleSwipeRL_BLM_1Start;
    public int SNemesisStance2LaserSwipeCutRLstance2_simpleSwipeRL_BLM_2Idle;
    public int SNemesisStance2LaserSwipeCutRLstance2_simpleSwipeRL_BLM_3End;
    public int SNemesisStance2Move12mStarfeLeftstance2_move12m2StrafeLeft1start;
    public int SNemesisStance2Move12mStarfeLeftstance2_move12m2StrafeLeft2idle;
    public int SNemesisStance2Move12mStarfeLeftstance2_move12m2StrafeLeft3end;
    public int SNemesisStance2Move12mStarfeRightstance2_move12m4StrafeRight1start;
    public int SNemesisStance2Move12mStarfeRightstance2_move12m4StrafeRight2idle;
    public int SNemesisStance2Move12mStarfeRightstance2_move12m4StrafeRight3end;
    public int SNemesisStance3ClawsCombostance3_clawsCombo;
    public int SNemesisStance3Tauntstance3_mock2;
    public int SNemesisStance1Tauntstance1_mock;
    /// <summary>
    /// ParrCounterAtk, without a y, names the counter-attack field for stances 2 and 3; both are
    /// single fields, unlike the three-step Parry sets.
    /// </summary>
    public int SNemesisStance2ParrCounterAtkstance2_parry4HitCounterAtk;
    public int SNemesisStance3IdleFuryMockstance3_furyTaunt3;
    public int SNemesisStance3IdleBasicIdlestance3_idle1;
    /// <summary>
    /// TeleportFury is three fields whose segments run furyTaunt1, furyTauntIdle1 and furyTaunt2,
    /// while IdleFuryMock uses furyTaunt3; these digits are just characters in the names.
    /// </summary>
    public int SNemesisStance3TeleportFurystance3_furyTaunt1;
    public int SNemesisStance3TeleportFurystance3_furyTauntIdle1;
    public int SNemesisStance3TeleportFurystance3_furyTaunt2;
    public int SNemesisStance2ScythComboAstance2_scytheComboA;
    /// <summary>
    /// Stance1 GunShotLookat has start, shot and end steps and writes Lookat with a lowercase a,
    /// while stance2 writes LookAt. Stance3 has two shot steps, gunShot3shot and gunShot3shot2.
    /// </summary>
    public int SNemesisStance1GunShotLookatstance1_gunShot1startLookat_BLM;
    public int SNemesisStance1GunShotLookatstance1_gunShot3shot;
    public int SNemesisStance1GunShotLookatstance1_gunShot4endlookat_BLM;
    public int SNemesisStance1LaserDTstance1_gunUpDown30m_BLM;
    public int SNemesisStance2LaserDTstance2_gunUpDown30m_BLM;
    public int SNemesisStance3GunShotLookatstance3_gunShot1startLookat;
    public int SNemesisStance3GunShotLookatstance3_gunShot3shot;
    public int SNemesisStance3GunShotLookatstance3_gunShot3shot2;
    public int SNemesisStance3GunShotLookatstance3_gunShot4endLookat;
    public int SNemesisStance3LaserDTstance3_gunUpDown30m_BLM;
    public int SNemesisStance2ScythComboBstance2_scytheComboB;
    public int SNemesisStance1BasicRepelDefensestance1_repel;
    public int SNemesisStance2ScythSlashVerticalFrontBackstance2_scytheSlashVerticalFrontBack;
    public int SNemesisStance3ParrCounterAtkstance3_parry4HitCounterAtk;
    /// <summary>
    /// OutOfCorner sets exist for three stances in both directions with three steps each, eighteen
    /// fields; the stance3 segments add Get, as in GetOutOfCornerRight, and use lowercase step
    /// words.
    /// </summary>
    public int SNemesisStance1RightOutOfCornerstance1_OutOfCornerRight1Start;
    public int SNemesisStance1RightOutOfCornerstance1_OutOfCornerRight2Idle;
    public int SNemesisStance1RightOutOfCornerstance1_OutOfCornerRight3End;
    public int SNemesisStance1LeftOutOfCornerstance1_OutOfCornerLeft1Start;
    public int SNemesisStance1LeftOutOfCornerstance1_OutOfCornerLeft2Idle;
    public int SNemesisStance1LeftOutOfCornerstance1_OutOfCornerLeft3End;
    public int SNemesisStance2LeftOutOfCornerstance2_OutOfCornerLeft1Start;
    public int SNemesisStance2LeftOutOfCornerstance2_OutOfCornerLeft2Idle;
    public int SNemesisStance2LeftOutOfCornerstance2_OutOfCornerLeft3End;
    public int SNemesisStance2RightOutOfCornerstance2_OutOfCornerRight1Start;
    public int SNemesisStance2RightOutOfCornerstance2_OutOfCornerRight2Idle;
    public int SNemesisStance2RightOutOfCornerstance2_OutOfCornerRight3End;
    public int SNemesisStance3RightOutOfCornerstance3_GetOutOfCornerRight1start;
    public int SNemesisStance3RightOutOfCornerstance3_GetOutOfCornerRight2idle;
    public int SNemesisStance3RightOutOfCornerstance3_GetOutOfCornerRight3end;
    public int SNemesisStance3LeftOutOfCornerstance3_GetOutOfCornerLeft1start;
    public int SNemesisStance3LeftOutOfCornerstance3_GetOutOfCornerLeft2idle;
    public int SNemesisStance3LeftOutOfCornerstance3_GetOutOfCornerLeft3end;
    public int SNemesisStance2ScythComboCstance2_scytheComboC;
    /// <summary>
    /// Stance3 BackForth uses gunBackAndForth segments, the same segment text as stance2 FrenzyFire
    /// above; identical segments under different stems still give separate fields.
    /// </summary>
    public int SNemesisStance3BackForthstance3_gunBackAndForth1Start;
    public int SNemesisStance3BackForthstance3_gunBackAndForth2Idle;
    public int SNemesisStance3BackForthstance3_gunBackAndForth3End;
    /// <summary>
    /// StretchClawsComboB and DoubleSlapComboC carry clawsComboB and clawsComboC segments after the
    /// single clawsCombo field; the letters B and C link them to no combo field under another
    /// prefix.
    /// </summary>
    public int SNemesisStance3StretchClawsComboBstance3_clawsComboB;
    public int SNemesisStance3DoubleSlapComboCstance3_clawsComboC;
    public int SNemesisStance3GunChargedstance3_gunCharge1start;
    public int SNemesisStance3GunChargedstance3_gunCharged2idle;
    public int SNemesisStance3GunChargedstance3_gunCharged3shot;
    public int SNemesisStance3GunChargedstance3_gunCharged4end;
    public int SNemesisStance3ShockWavestance3_ShockWave;
    /// <summary>
    /// GrabJump has five steps, 0_1Start, 0_2Idle, 0_3Jump1Start, 0_3Jump2End and 0_4Dodged; two of
    /// them share 0_3, so the step numbers do not map one to one onto fields.
    /// </summary>
    public int SNemesisStance3GrabJumpgrabNemesisJump0_1Start;
    public int SNemesisStance3GrabJumpgrabNemesisJump0_2Idle;
    public int SNemesisStance3GrabJumpgrabNemesisJump0_3Jump1Start;
    public int SNemesisStance3GrabJumpgrabNemesisJump0_3Jump2End;
    public int SNemesisStance3GrabJumpgrabNemesisJump0_4Dodged;
    /// <summary>
    /// This is the last SNemesis field; the SBernard names resume after it, so the Nemesis and
    /// Bernard groups do not interleave past this point.
    /// </summary>
    public int SNemesisStance3CCMFuryStraightBeamstance3_straightBeam2;
    /// <summary>
    /// The SBernard fields run from here to the SBernardStance1SpecialCCMPattern4ATeleport set, 248
    /// declarations, in addition to the three SBernard fields before the SNemesis run.
    /// </summary>
    public int SBernardRunGapCloserrun;
    public int SBernardJumpGapCloserjumpGapCloserStart;
    public int SBernardJumpGapCloserjumpGapCloserIdle;
    public int SBernardJumpGapCloserjumpGapCloserEnd;
    /// <summary>
    /// The idle taunts taunt2LaughDie and taunt1ComeOn reappear as taunt1ComeOn1 and
    /// taunt2LaughDie1 under Stance1Taunt stems, where the trailing 1 keeps them distinct from the
    /// Idle forms.
    /// </summary>
    public int SBernardIdleTaunt2taunt2LaughDie;
    public int SBernardIdleTaunt1taunt1ComeOn;
    public int SBernardIdleBasicIdleidle;
    /// <summary>
    /// Stance1 ParrySimple steps are parry1Start, parry2Idle and parry5End; the end digit is 5, and
    /// no parry3 or parry4 field exists under this stem.
    /// </summary>
    public int SBernardStance1ParrySimpleparry1Start;
    public int SBernardStance1ParrySimpleparry2Idle;
    public int SBernardStance1ParrySimpleparry5End;
    public int SBernardDashGapCloserForwarddashStart;
    public int SBernardDashGapCloserForwarddashIdle;
    public int SBernardDashGapCloserForwarddashEnd;
    public int SBernardStance1TauntComeOn1taunt1ComeOn1;
    public int SBernardStance1TauntDeath1taunt2LaughDie1;
    /// <summary>
    /// SBernardStance1ChargedShootEnd1gun1Charge3End1 is an end step with no start step declared
    /// under the same stem.
    /// </summary>
    public int SBernardStance1ChargedShootEnd1gun1Charge3End1;
    public int SBernardIdleSwordReadyswordIdleReady;
    /// <summary>
    /// ParryReflect sets 1, 2 and 3 each run repelGuard1Start, 2Idle and 3End, with a trailing
    /// digit equal to the set number; set 3 is declared before set 2.
    /// </summary>
    public int SBernardStance1ParryReflect1repelGuard1Start1;
    public int SBernardStance1ParryReflect1repelGuard2Idle1;
    public int SBernardStance1ParryReflect1repelGuard3End1;
    /// <summary>
    /// DashShootLeft and DashShootRight come in numbered variants 1, 2 and 4: variant 1 uses
    /// gun2ShotJump segments, while 2 and 4 use gun2MoveRun segments with trailing 1 and 2.
    /// </summary>
    public int SBernardStance1DashShootLeft1gun2ShotJumpLeft1;
    public int SBernardStance1DashShootRight1gun2ShotJumpRight1;
    /// <summary>
    /// SpecialArenaPattern stems carry a pattern number and letter, and their segments carry a
    /// trailing digit from a separate count: SpecialArenaPattern1A ends in Start1 and Atk1,
    /// SpecialArenaPattern2A1 in Start3 and Atk3. The stem number cannot be derived from the
    /// segment.
    /// </summary>
    public int SBernardStance1SpecialArenaPattern1AswordCharge1Start1;
    public int SBernardStance1SpecialArenaPattern1AswordCharge3Atk1;
    public int SBernardStance1SpecialCCMPattern1BswordSlowSlash180_1;
    /// <summary>
    /// The Teleport destinations Around, Center, Close, OutOfCorner, Far, Near and South reuse
    /// dash1Start, dash2Idle and dash3End with trailing 1, 4, 3, 2, 5, 7 and 8 in that order, and
    /// SBernardTeleportGapCloser uses 6; the digit identifies the copy, not the destination's place
    /// in this list.
    /// </summary>
    public int SBernardStance1TeleportArounddash1Start1;
    public int SBernardStance1TeleportArounddash2Idle1;
    public int SBernardStance1TeleportArounddash3End1;
    public int SBernardStance1TeleportCenterdash1Start4;
    public int SBernardStance1TeleportCenterdash2Idle4;
    public int SBernardStance1TeleportCenterdash3End4;
    public int SBernardStance1TeleportClosedash1Start3;
    public int SBernardStance1TeleportClosedash2Idle3;
    public int SBernardStance1TeleportClosedash3End3;
    public int SBernardStance1TeleportOutOfCornerdash1Start2;
    public int SBernardStance1TeleportOutOfCornerdash2Idle2;
    public int SBernardStance1TeleportOutOfCornerdash3End2;
    /// <summary>
    /// SBernardDashGapCloserBackward capitalises Dash in its segments (DashBackward1Start1), while
    /// the forward set uses lowercase dashStart, dashIdle and dashEnd without digits.
    /// </summary>
    public int SBernardDashGapCloserBackwardDashBackward1Start1;
    public int SBernardDashGapCloserBackwardDashBackward2Idle1;
    public int SBernardDashGapCloserBackwardDashBackward3End1;
    public int SBernardStance1SpecialArenaPattern2A1swordCharge1Start3;
    public int SBernardStance1SpecialArenaPattern2A1swordCharge3Atk3;
    /// <summary>
    /// Bernard's QuickDash fields are single-step per direction, and their segments match SNemesis
    /// quick dashes word for word, such as stance1_dashQuick2Left, but the full identifiers differ
    /// by prefix.
    /// </summary>
    public int SBernardStance1QuickDashLeftstance1_dashQuick2Left;
    public int SBernardStance1QuickDashRightstance1_dashQuick3Right;
    public int SBernardStance1QuickDashBackwardstance1_dashQuick4Backward;
    public int SBernardStance1DashShootLeft2gun2MoveRun2StrafeLeft1;
    public int SBernardStance1DashShootRight2gun2MoveRun3StrafeRight1;
    /// <summary>
    /// CCMSwipeSlash2 is a three-step sweepInwardBoth set, while CCMSwipeSlash4 below is two single
    /// fields, swordATKRight1 and swordATKLeft1; the number after CCMSwipeSlash does not imply the
    /// size of the set.
    /// </summary>
    public int SBernardStance1CCMSwipeSlash2sweepInwardBoth1Start1;
    public int SBernardStance1CCMSwipeSlash2sweepInwardBoth2Idle1;
    public int SBernardStance1CCMSwipeSlash2sweepInwardBoth3End1;
    /// <summary>
    /// ComboE1 uses the segment swordComboE and ComboE3 uses swordComboE2, so the stem number and
    /// the segment number do not correspond.
    /// </summary>
    public int SBernardStance1ComboE1swordComboE;
    public int SBernardStance1TeleportFardash1Start5;
    public int SBernardStance1TeleportFardash2Idle5;
    public int SBernardStance1TeleportFardash3End5;
    public int SBernardTeleportGapCloserdash1Start6;
    public int SBernardTeleportGapCloserdash2Idle6;
    public int SBernardTeleportGapCloserdash3End6;
    /// <summary>
    /// The ParryCounterAttack variants 1, 2A, 2B, 3, 5, 7 and 8A to 8C are single fields. 2B is
    /// declared before 2A, and variants 1 and 3 both use parry6HitCounterAtk, the second with a
    /// trailing 2.
    /// </summary>
    public int SBernardStance1ParryCounterAttack2BswordSlowSlash360_4;
    public int SBernardStance1ParryCounterAttack2AswordSlowSlash360_3;
    public int SBernardStance1ParryCounterAttack1parry6HitCounterAtk;
    public int SBernardStance1ParryCounterAttack3parry6HitCounterAtk2;
    public int SBernardStance1DashShootLeft4gun2MoveRun2StrafeLeft2;
    public int SBernardStance1DashShootRight4gun2MoveRun3StrafeRight2;
    public int SBernardStance1CCMSwipeSlash4swordATKRight1;
    public int SBernardStance1CCMSwipeSlash4swordATKLeft1;
    /// <summary>
    /// ShootPattern5B uses swordCharge segments with trailing 7, and ShootPattern5A later uses
    /// swordATKFront with trailing 1; a ShootPattern stem does not imply gun segments.
    /// </summary>
    public int SBernardStance1ShootPattern5BswordCharge1Start7;
    public int SBernardStance1ShootPattern5BswordCharge3Atk7;
    public int SBernardStance1SpecialArenaPattern5AswordSlowSlash360_6;
    public int SBernardStance1ParryReflect3repelGuard1Start3;
    public int SBernardStance1ParryReflect3repelGuard2Idle3;
    public int SBernardStance1ParryReflect3repelGuard3End3;
    public int SBernardStance1ParryReflect2repelGuard1Start2;
    public int SBernardStance1ParryReflect2repelGuard2Idle2;
    public int SBernardStance1ParryReflect2repelGuard3End2;
    public int SBernardStance1ParryCounterAttack5swordATKHorizontal1;
    public int SBernardStance1CCMPattern5BswordComboC1;
    /// <summary>
    /// ShootPattern6A is a three-step SwipeShotInOut set. SpecialArenaPattern6B1 and 6B2 below are
    /// SwipeShotLtoR and SwipeShotRtoL sets, both with trailing 1, so B1 and B2 differ by direction
    /// rather than by that digit.
    /// </summary>
    public int SBernardStance1ShootPattern6Astance1_SwipeShotInOut1Start1;
    public int SBernardStance1ShootPattern6Astance1_SwipeShotInOut2Idle1;
    public int SBernardStance1ShootPattern6Astance1_SwipeShotInOut3End1;
    public int SBernardStance1SpecialArenaPattern6B1stance1_SwipeShotLtoR1Start1;
    public int SBernardStance1SpecialArenaPattern6B1stance1_SwipeShotLtoR2Idle1;
    public int SBernardStance1SpecialArenaPattern6B1stance1_SwipeShotLtoR3End1;
    /// <summary>
    /// SpecialArenaPattern6A is a three-step gun1Charge set (Start8, Idle8, Shot8). The trailing 8
    /// also appears on other copies such as TeleportSouth and UltraArenaPattern5A, so it is not
    /// unique within this prefix.
    /// </summary>
    public int SBernardStance1SpecialArenaPattern6Agun1Charge1Start8;
    public int SBernardStance1SpecialArenaPattern6Agun1Charge2Idle8;
    public int SBernardStance1SpecialArenaPattern6Agun1Charge3Shot8;
    public int SBernardStance1SpecialArenaPattern6B2stance1_SwipeShotRtoL1Start1;
    public int SBernardStance1SpecialArenaPattern6B2stance1_SwipeShotRtoL2Idle1;
    public int SBernardStance1SpecialArenaPattern6B2stance1_SwipeShotRtoL3End1;
    public int SBernardStance1CCMPattern6BswordComboF1;
    public int SBernardStance1CCMPattern6Agun1Charge1Start9;
    public int SBernardStance1CCMPattern6Agun1Charge2Idle9;
    public int SBernardStance1CCMPattern6Agun1Charge3Shot9;
    /// <summary>
    /// DefenseBullet 6A, 6B, 7A and 7B are four three-step dash sets, twelve fields, with A going
    /// left and B going right by segment; sets 6 and 7 differ only by a trailing 1 or 2.
    /// </summary>
    public int SBernardStance1DefenseBullet6AdashLeft1Start1;
    public int SBernardStance1DefenseBullet6AdashLeft2Idle1;
    public int SBernardStance1DefenseBullet6AdashLeft3End1;
    public int SBernardStance1DefenseBullet6BdashRight1Start1;
    public int SBernardStance1DefenseBullet6BdashRight2Idle1;
    public int SBernardStance1DefenseBullet6BdashRight3End1;
    public int SBernardStance1DefenseBullet7AdashLeft1Start2;
    public int SBernardStance1DefenseBullet7AdashLeft2Idle2;
    public int SBernardStance1DefenseBullet7AdashLeft3End2;
    public int SBernardStance1DefenseBullet7BdashRight1Start2;
    public int SBernardStance1DefenseBullet7BdashRight2Idle2;
    public int SBernardStance1DefenseBullet7BdashRight3End2;
    /// <summary>
    /// SBernardComboArenaPattern7A has no Stance1 in its stem, unlike its neighbours, so references
    /// to it must omit that word.
    /// </summary>
    public int SBernardComboArenaPattern7AswordComboC2;
    /// <summary>
    /// The Camo sets Close, Center and Around differ in shape. Close and Center have DashBackward
    /// start and idle plus a dashStart_grab field (grab and grab2), while Around has start, idle
    /// and end and no grab field.
    /// </summary>
    public int SBernardStance1CamoCloseDashBackward1Start3;
    public int SBernardStance1CamoCloseDashBackward2Idle3;
    public int SBernardStance1CamoClosedashStart_grab;
    public int SBernardStance1CamoCenterDashBackward1Start4;
    public int SBernardStance1CamoCenterDashBackward2Idle4;
    public int SBernardStance1CamoCenterdashStart_grab2;
    /// <summary>
    /// ShootPattern8A1StartTeleport1Start12 is a start step; the 8A2IdleB and 8A2IdleA fields near
    /// the end of the Bernard run hold Teleport2Idle12b and 12a, and no segment ending 3End12
    /// appears in these declarations.
    /// </summary>
    public int SBernardStance1ShootPattern8A1StartTeleport1Start12;
    public int SBernardStance1ParryCounterAttack8BswordATKHorizontal2;
    public int SBernardStance1ParryCounterAttack8Aparry6HitCounterAtk3;
    public int SBernardStance1ParryCounterAttack8CswordComboC3;
    public int SBernardStance1ComboB8swordComboB;
    public int SBernardStance1ComboG1swordComboG;
    public int SBernardStance1SpecialCCMPattern2swordSlowSlash360_5;
    public int SBernardStance1SpecialCCMPattern3BswordComboG2;
    /// <summary>
    /// ShootPattern3A and 3B are start, idle and end Teleport sets with trailing 1 and 2, and
    /// ShootPattern3RecoverA adds a single Teleport4Recover1 field.
    /// </summary>
    public int SBernardStance1ShootPattern3ATeleport1Start1;
    public int SBernardStance1ShootPattern3ATeleport2Idle1;
    public int SBernardStance1ShootPattern3ATeleport3End1;
    /// <summary>
    /// ShootPattern4A and 4B each have a start and a shot but no idle step, while ShootPattern7B
    /// below has all three: start, idle and shot.
    /// </summary>
    public int SBernardStance1ShootPattern4Agun1Charge1Start6;
    public int SBernardStance1ShootPattern4Agun1Charge3Shot6;
    public int SBernardStance1ShootPattern4Bgun1Charge1Start7;
    public int SBernardStance1ShootPattern4Bgun1Charge3Shot7;
    public int SBernardStance1ShootPattern5AswordATKFront1Start1;
    public int SBernardStance1ShootPattern5AswordATKFront2Atk1;
    public int SBernardStance1ShootPattern5AswordATKFront3End1;
    public int SBernardStance1ShootPattern7Bgun1Charge1Start10;
    public int SBernardStance1ShootPattern7Bgun1Charge2Idle10;
    public int SBernardStance1ShootPattern7Bgun1Charge3Shot10;
    public int SBernardStance1TeleportNeardash1Start7;
    public int SBernardStance1TeleportNeardash2Idle7;
    public int SBernardStance1TeleportNeardash3End7;
    public int SBernardStance1SpecialArenaPattern7BswordSlowSlash360_7;
    public int SBernardStance1SpecialArenaPattern3BswordComboG1;
    /// <summary>
    /// UltraArenaPattern1A and 2A are single swordSlowSlash360 fields. Patterns 3A to 7A are
    /// three-step Teleport sets whose trailing digits run 4, 9, 8, 10, 11 and do not follow the
    /// pattern number.
    /// </summary>
    public int SBernardStance1UltraArenaPattern1AswordSlowSlash360_1;
    public int SBernardStance1ComboK1swordComboK1;
    public int SBernardStance1TeleportSouthdash1Start8;
    public int SBernardStance1TeleportSouthdash2Idle8;
    public int SBernardStance1TeleportSouthdash3End8;
    /// <summary>
    /// SpecialArenaPattern5B's three swordComboJ steps are Start, Atk and End rather than Start,
    /// Idle and End; SpecialCCMPattern5A below repeats them with trailing 2 instead of 1.
    /// </summary>
    public int SBernardStance1SpecialArenaPattern5BswordComboJ1Start1;
    public int SBernardStance1SpecialArenaPattern5BswordComboJ2Atk1;
    public int SBernardStance1SpecialArenaPattern5BswordComboJ3End1;
    /// <summary>
    /// DashAttack 1, 3 and 8 are swordCharge start/attack pairs with trailing 2, 5 and 9;
    /// DashAttackFeint8 adds a Feint8 step between start and attack, three fields against the plain
    /// set's two.
    /// </summary>
    public int SBernardStance1DashAttack1swordCharge1Start2;
    public int SBernardStance1DashAttack1swordCharge3Atk2;
    public int SBernardStance1ComboPattern4swordComboG3;
    public int SBernardStance1SpecialArenaPattern7Astance1_SwipeShotLtoR1Start2;
    public int SBernardStance1SpecialArenaPattern7Astance1_SwipeShotLtoR2Idle2;
    public int SBernardStance1SpecialArenaPattern7Astance1_SwipeShotLtoR3End2;
    /// <summary>
    /// FuryStart is the single field stance1_fury1Start, while the FuryEnd set further down uses
    /// weakened1Start2, 2Idle2 and 3End2 rather than fury segments.
    /// </summary>
    public int SBernardStance1FuryStartstance1_fury1Start;
    /// <summary>
    /// SpecialArenaPattern1B and SpecialCCMPattern1A are three-step swordATKFront sets (Start, Atk,
    /// End) with trailing 3 and 4; CCMPattern5A and ShootPattern5A use the same shape with trailing
    /// 2 and 1.
    /// </summary>
    public int SBernardStance1SpecialArenaPattern1BswordATKFront1Start3;
    public int SBernardStance1SpecialArenaPattern1BswordATKFront2Atk3;
    public int SBernardStance1SpecialArenaPattern1BswordATKFront3End3;
    public int SBernardStance1SpecialCCMPattern1AswordATKFront1Start4;
    public int SBernardStance1SpecialCCMPattern1AswordATKFront2Atk4;
    public int SBernardStance1SpecialCCMPattern1AswordATKFront3End4;
    public int SBernardStance1DashAttack3swordCharge1Start5;
    public int SBernardStance1DashAttack3swordCharge3Atk5;
    public int SBernardStance1ComboK2swordComboK2;
    public int SBernardStance1ShootPattern3BTeleport1Start2;
    public int SBernardStance1ShootPattern3BTeleport2Idle2;
    public int SBernardStance1ShootPattern3BTeleport3End2;
    public int SBernardStance1ComboE3swordComboE2;
    public int SBernardStance1CCMPattern5AswordATKFront1Start2;
    public int SBernardStance1CCMPattern5AswordATKFront2Atk2;
    public int SBernardStance1CCMPattern5AswordATKFront3End2;
    public int SBernardStance1DashAttack8swordCharge1Start9;
    public int SBernardStance1DashAttack8swordCharge3Atk9;
    public int SBernardStance1DashAttackFeint8swordCharge1Start8;
    public int SBernardStance1DashAttackFeint8swordCharge2Feint8;
    public int SBernardStance1DashAttackFeint8swordCharge3Atk8;
    /// <summary>
    /// ShootPattern6B numbers its gun1Charge steps with trailing 2, while ShootPattern6A earlier is
    /// a SwipeShotInOut set; the A and B of one pattern number can name unrelated segment shapes.
    /// </summary>
    public int SBernardStance1ShootPattern6Bgun1Charge1Start2;
    public int SBernardStance1ShootPattern6Bgun1Charge2Idle2;
    public int SBernardStance1ShootPattern6Bgun1Charge3Shot2;
    public int SBernardStance1FuryEndweakened1Start2;
    public int SBernardStance1FuryEndweakened2Idle2;
    public int SBernardStance1FuryEndweakened3End2;
    public int SBernardStance1UltraArenaPattern2AswordSlowSlash360_2;
    public int SBernardStance1SpecialArenaPattern2A2swordCharge1Start4;
    public int SBernardStance1SpecialArenaPattern2A2swordCharge3Atk4;
    public int SBernardStance1SpecialArenaPattern2Bgun1Charge1Start5;
    public int SBernardStance1SpecialArenaPattern2Bgun1Charge3Shot5;
    public int SBernardStance1CamoAroundDashBackward1Start5;
    public int SBernardStance1CamoAroundDashBackward2Idle5;
    public int SBernardStance1CamoAroundDashBackward3End5;
    /// <summary>
    /// These four SBernardstance1ShootPattern1C fields have a lowercase stance1 right after
    /// SBernard, unlike the Stance1 form elsewhere. They hold an LtoR Start and Idle and an RtoL
    /// Idle and End, with no LtoR End or RtoL Start among them.
    /// </summary>
    public int SBernardstance1ShootPattern1Cstance1_SwipeShotLtoR1Start3;
    public int SBernardstance1ShootPattern1Cstance1_SwipeShotLtoR2Idle3;
    public int SBernardstance1ShootPattern1Cstance1_SwipeShotRtoL2Idle3;
    public int SBernardstance1ShootPattern1Cstance1_SwipeShotRtoL3End3;
    public int SBernardStance1SpecialArenaPattern3AswordCharge1Start6;
    public int SBernardStance1SpecialArenaPattern3AswordCharge3Atk6;
    public int SBernardStance1ShootPattern3RecoverATeleport4Recover1;
    /// <summary>
    /// CCMPattern8A1 holds two single fields, swordATKRight2 and swordATKLeft2, while 8A2 and 8A3
    /// hold one swordATKFront field each; the number after 8A counts groups, not steps.
    /// </summary>
    public int SBernardStance1CCMPattern8A1swordATKRight2;
    public int SBernardStance1CCMPattern8A1swordATKLeft2;
    public int SBernardStance1CCMPattern8A2swordATKFront3;
    public int SBernardStance1CCMPattern8A3swordATKFront4;
    /// <summary>
    /// ShootPattern2A's sweepCrossedOutward start and idle end in 1, but its end step is 3End3, so
    /// the end's digit differs from the rest of the set.
    /// </summary>
    public int SBernardStance1ShootPattern2AsweepCrossedOutward1Start1;
    public int SBernardStance1ShootPattern2AsweepCrossedOutward2Idle1;
    public int SBernardStance1ShootPattern2AsweepCrossedOutward3End3;
    /// <summary>
    /// ShootPattern1B has gun1Charge1Start3 and gun1Charge3End3, while ShootPattern1A has
    /// gun1Charge1Start1 and gun1Charge2Shot1; in 1A the shot takes the 2 slot and no end step
    /// appears.
    /// </summary>
    public int SBernardStance1ShootPattern1Bgun1Charge1Start3;
    public int SBernardStance1ShootPattern1Bgun1Charge3End3;
    public int SBernardStance1ShootPattern1Agun1Charge1Start1;
    public int SBernardStance1ShootPattern1Agun1Charge2Shot1;
    public int SBernardStance1ShootPattern2Bgun1Charge1Start4;
    public int SBernardStance1ShootPattern2Bgun1Charge3Shot4;
    public int SBernardStance1SpecialCCMPattern5AswordComboJ1Start2;
    public int SBernardStance1SpecialCCMPattern5AswordComboJ2Atk2;
    public int SBernardStance1SpecialCCMPattern5AswordComboJ3End2;
    /// <summary>
    /// ShootPattern2C uses a GunUp segment with Start, Idle and End, a segment that appears nowhere
    /// else in the Bernard run.
    /// </summary>
    public int SBernardStance1ShootPattern2Cstance1_GunUp1Start1;
    public int SBernardStance1ShootPattern2Cstance1_GunUp2Idle1;
    public int SBernardStance1ShootPattern2Cstance1_GunUp3End1;
    /// <summary>
    /// ComboBFeint8 and the earlier ComboB8 differ by Feint in both stem and segment. swordComboG
    /// appears bare and with trailing 1, 2 and 3 under different stems: ComboG1,
    /// SpecialArenaPattern3B, SpecialCCMPattern3B and ComboPattern4.
    /// </summary>
    public int SBernardStance1ComboBFeint8swordComboBFeint;
    public int SBernardStance1CCMPattern7AswordComboK3;
    public int SBernardStance1ShootPattern7Agun1Charge1Start11;
    public int SBernardStance1ShootPattern7Agun1Charge3Shot11;
    public int SBernardStance1ComboAswordComboA1;
    public int SBernardStance1CCMPattern6Cstance1_SwipeShotRtoL1Start2;
    public int SBernardStance1CCMPattern6Cstance1_SwipeShotRtoL2Idle2;
    public int SBernardStance1CCMPattern6Cstance1_SwipeShotRtoL3End2;
    public int SBernardStance1ParryCounterAttack7swordATKHorizontal3;
    public int SBernardStance1UltraArenaPattern3ATeleport1Start4;
    public int SBernardStance1UltraArenaPattern3ATeleport2Idle4;
    public int SBernardStance1UltraArenaPattern3ATeleport3End4;
    public int SBernardStance1UltraArenaPattern4ATeleport1Start9;
    public int SBernardStance1UltraArenaPattern4ATeleport2Idle9;
    public int SBernardStance1UltraArenaPattern4ATeleport3End9;
    public int SBernardStance1UltraArenaPattern5ATeleport1Start8;
    public int SBernardStance1UltraArenaPattern5ATeleport2Idle8;
    public int SBernardStance1UltraArenaPattern5ATeleport3End8;
    public int SBernardStance1UltraArenaPattern6ATeleport1Start10;
    public int SBernardStance1UltraArenaPattern6ATeleport2Idle10;
    public int SBernardStance1UltraArenaPattern6ATeleport3End10;
    public int SBernardStance1UltraArenaPattern7ATeleport1Start11;
    public int SBernardStance1UltraArenaPattern7ATeleport2Idle11;
    public int SBernardStance1UltraArenaPattern7ATeleport3End11;
    public int SBernardStance1ShootPattern8A2IdleBTeleport2Idle12b;
    public int SBernardStance1ShootPattern8A2IdleATeleport2Idle12a;
    /// <summary>
    /// SpecialArenaPattern4A, SpecialArenaPattern4B and SpecialCCMPattern4A close the Bernard run
    /// as three Teleport sets with trailing 5, 6 and 7. Teleport1Start6 here and dash1Start6 under
    /// TeleportGapCloser share a digit but differ in segment wording.
    /// </summary>
    public int SBernardStance1SpecialArenaPattern4ATeleport1Start5;
    public int SBernardStance1SpecialArenaPattern4ATeleport2Idle5;
    public int SBernardStance1SpecialArenaPattern4ATeleport3End5;
    public int SBernardStance1SpecialArenaPattern4BTeleport1Start6;
    public int SBernardStance1SpecialArenaPattern4BTeleport2Idle6;
    public int SBernardStance1SpecialArenaPattern4BTeleport3End6;
    public int SBernardStance1SpecialCCMPattern4ATeleport1Start7;
    public int SBernardStance1SpecialCCMPattern4ATeleport2Idle7;
    public int SBernardStance1SpecialCCMPattern4ATeleport3End7;
    /// <summary>
    /// The SFather fields run from here to SFatherStance2BurningGroundstance2_burningGround, 165
    /// ints; stance1 and stance2 names interleave, and a few stems drop the word Stance.
    /// </summary>
    public int SFatherStance2DashRightstance2_dash3Right1Start;
    public int SFatherStance2DashRightstance2_dash3Right2Idle;
    public int SFatherStance2DashRightstance2_dash3Right3End;
    /// <summary>
    /// RushRunMissed exists for both stances as single rush3End fields, and the RushRunStart pairs
    /// (rush1Start, rush2Idle) declared later also come one per stance.
    /// </summary>
    public int SFatherStance1RushRunMissedstance1_rush3End;
    public int SFatherStance2RushRunMissedstance2_rush3End;
    /// <summary>
    /// GapCloserWalkBackward and GapCloserWalkForward for stance1 each have Start, Idle and End;
    /// GapCloserRunBackward also has three steps, while GapCloserRunForward has only Start and
    /// Idle.
    /// </summary>
    public int SFatherStance1GapCloserWalkBackwardstance1_gapWalkBackward1Start;
    public int SFatherStance1GapCloserWalkBackwardstance1_gapWalkBackward2Idle;
    public int SFatherStance1GapCloserWalkBackwardstance1_gapWalkBackward3End;
    public int SFatherStance1DashLeftstance1_dash2Left1Start;
    public int SFatherStance1DashLeftstance1_dash2Left2Idle;
    public int SFatherStance1DashLeftstance1_dash2Left3End;
    public int SFatherStance1DashRightstance1_dash3Right1Start;
    public int SFatherStance1DashRightstance1_dash3Right2Idle;
    public int SFatherStance1DashRightstance1_dash3Right3End;
    /// <summary>
    /// GapCloserReflect and GapCloserShield share the gapWalkShieldForward root; Reflect's steps
    /// end in 2 and Shield's carry no trailing digit, so they are two three-field sets that never
    /// share storage.
    /// </summary>
    public int SFatherStance1GapCloserReflectstance1_gapWalkShieldForward1Start2;
    public int SFatherStance1GapCloserReflectstance1_gapWalkShieldForward2Idle2;
    public int SFatherStance1GapCloserReflectstance1_gapWalkShieldForward3End2;
    /// <summary>
    /// SFatherstance1_SuperDeflect1Start, 2Idle and 3End are distinct from
    /// SFatherStance1SuperDeflectstance1_SuperDeflect1Start and its two siblings further down; the
    /// stems differ, so a write through one name is not visible through the other.
    /// </summary>
    public int SFatherstance1_SuperDeflect1Start;
    public int SFatherstance1_SuperDeflect2Idle;
    public int SFatherstance1_SuperDeflect3End;
    /// <summary>
    /// SFatherstance2_gapCloserDashFwd1Start and 2Idle are separate from
    /// SFatherStane2DashForwardstance2_gapCloserDashFwd1Start and 2Idle below, whose stem is
    /// spelled Stane2; counting stance1's three, seven fields carry a gapCloserDashFwd segment.
    /// </summary>
    public int SFatherstance2_gapCloserDashFwd1Start;
    public int SFatherstance2_gapCloserDashFwd2Idle;
    public int SFatherStance1DashBackwardstance1_dash4Backward1Start;
    public int SFatherStance1DashBackwardstance1_dash4Backward2Idle;
    public int SFatherStance1DashBackwardstance1_dash4Backward3End;
    public int SFatherStance1GapCloserWalkForwardstance1_gapWalkForward1Start;
    public int SFatherStance1GapCloserWalkForwardstance1_gapWalkForward2Idle;
    public int SFatherStance1GapCloserWalkForwardstance1_gapWalkForward3End;
    /// <summary>
    /// Stance1 Guard has guard2Idle and guard3End but no guard1Start; Stance2 GuardDefense is a
    /// single field whose segment reads guard2dle.
    /// </summary>
    public int SFatherStance1Guardstance1_guard2Idle;
    public int SFatherStance1Guardstance1_guard3End;
    public int SFatherStance2GuardDefensestance2_guard2dle;
    /// <summary>
    /// ComboAngularE carries AMcomboE, and AMComboA, AMComboB and ComboSwipeC later carry AMcomboA,
    /// AMcomboB and AMcomboC. Stance2's ComboSwipeD also uses AMcomboC, so the stem letter and the
    /// segment letter need not match.
    /// </summary>
    public int SFatherStance1ComboAngularEstance1_AMcomboE;
    public int SFatherStance1gapCloserDashFwdstance1_gapCloserDashFwd1Start;
    public int SFatherStance1gapCloserDashFwdstance1_gapCloserDashFwd2Idle;
    public int SFatherStance1gapCloserDashFwdstance1_gapCloserDashFwd3End;
    /// <summary>
    /// ParrySimple is three steps, parry1Start to parry3End, for each stance, and stance1 ParryGrab
    /// reuses the same step words with a trailing 2.
    /// </summary>
    public int SFatherStance2ParrySimplestance2_parry1Start;
    public int SFatherStance2ParrySimplestance2_parry2Idle;
    public int SFatherStance2ParrySimplestance2_parry3End;
    public int SFatherStance1ParrySimplestance1_parry1Start;
    public int SFatherStance1ParrySimplestance1_parry2Idle;
    public int SFatherStance1ParrySimplestance1_parry3End;
    /// <summary>
    /// Stance1 DashForward has Start and Idle only, and stance2 DashForward, declared later, is the
    /// single dash1Forward2Idle field.
    /// </summary>
    public int SFatherStance1DashForwardstance1_dash1Forward1Start;
    public int SFatherStance1DashForwardstance1_dash1Forward2Idle;
    public int SFatherStance2DashBackwardstance2_dash4Backward1Start;
    public int SFatherStance2DashBackwardstance2_dash4Backward2Idle;
    public int SFatherStance2DashBackwardstance2_dash4Backward3End;
    public int SFatherStance2GapCloserBackwardstance2_gapBasicBackward1Start;
    public int SFatherStance2GapCloserBackwardstance2_gapBasicBackward2Idle;
    public int SFatherStance2GapCloserBackwardstance2_gapBasicBackward3End;
    public int SFatherStance2DashForwardstance2_dash1Forward2Idle;
    public int SFatherStane2DashForwardstance2_gapCloserDashFwd1Start;
    public int SFatherStane2DashForwardstance2_gapCloserDashFwd2Idle;
    /// <summary>
    /// ShieldStayStar, ShieldWave, ShootBulletWall, ArenaShockwave and similar attacks are single
    /// fields with no start or end steps.
    /// </summary>
    public int SFatherStance1ShieldStayStarstance1_ShieldWaveStar;
    public int SFatherStance1ShieldWavestance1_ShieldWave;
    public int SFatherStance1BasicIdlestance1_idle;
    public int SFatherStance2RushRunStartstance2_rush1Start;
    public int SFatherStance2RushRunStartstance2_rush2Idle;
    public int SFatherStance1ParryGrabstance1_parry1Start2;
    public int SFatherStance1ParryGrabstance1_parry2Idle2;
    public int SFatherStance1ParryGrabstance1_parry3End2;
    public int SFatherStance1GapCloserRunBackwardstance1_gapBasicBackward1Start;
    public int SFatherStance1GapCloserRunBackwardstance1_gapBasicBackward2Idle;
    public int SFatherStance1GapCloserRunBackwardstance1_gapBasicBackward3End;
    public int SFatherStance1CCMIdlestance1_idle2;
    public int SFatherStance2CCMIdlestance2_idle2;
    public int SFatherStance2BasicIdlestance2_idle;
    /// <summary>
    /// SwipeSlashCombo A to D for stance1 and A to C for stance2 are single fields whose letter
    /// matches between stem and segment.
    /// </summary>
    public int SFatherStance1SwipeSlashComboDstance1_SwipeSlashComboD;
    /// <summary>
    /// Father's QuickDash fields exist for Back, Left and Right in both stances.
    /// SFatherStance1QuickDashForward is a three-step dash1Forward set with trailing 2, 2 and 3,
    /// not a single field.
    /// </summary>
    public int SFatherStance1QuickDashBackstance1_dashQuick4Backward;
    /// <summary>
    /// Up, Ground and Death taunts exist for both stances; Welcome and AltUp exist for stance1
    /// only.
    /// </summary>
    public int SFatherStance1TauntUpstance1_tauntUp;
    public int SFatherStance1TauntGroundstance1_tauntGround;
    public int SFatherStance1TauntDeathstance1_tauntDeath;
    /// <summary>
    /// FuryWarn is three Load_Sword steps. FatherLimit, near the end of the Father run, is six
    /// NewFury steps numbered 1 to 6, with Loop at both 2 and 3.
    /// </summary>
    public int SFatherStance1FuryWarnstance1_Load_Sword1Start;
    public int SFatherStance1FuryWarnstance1_Load_Sword2Idle;
    public int SFatherStance1FuryWarnstance1_Load_Sword3End;
    /// <summary>
    /// Stance1 ForwardOOC ends with 3End4 while its start and idle end in 3; stance2 ForwardOOC
    /// uses 2 throughout.
    /// </summary>
    public int SFatherStance1ForwardOOCstance1_dash1Forward1Start3;
    public int SFatherStance1ForwardOOCstance1_dash1Forward2Idle3;
    public int SFatherStance1ForwardOOCstance1_dash1Forward3End4;
    public int SFatherStance2ForwardOOCstance2_dash1Forward1Start2;
    public int SFatherStance2ForwardOOCstance2_dash1Forward2Idle2;
    public int SFatherStance2ForwardOOCstance2_dash1Forward3End2;
    public int SFatherStance1QuickDashLeftstance1_dashQuick2Left;
    public int SFatherStance1QuickDashRightstance1_dashQuick3Right;
    public int SFatherStance2QuickDashBackstance2_dashQuick4Backward;
    public int SFatherStance2QuickDashLeftstance2_dashQuick2Left;
    public int SFatherStance2QuickDashRightstance2_dashQuick3Right;
    public int SFatherStance1CCMEnergySwirlstance1_EnergySwirl_CCM;
    public int SFatherStance1SwipeSlashComboAstance1_SwipeSlashComboA;
    public int SFatherStance1SwipeSlashComboBstance1_SwipeSlashComboB;
    public int SFatherStance1SwipeSlashComboCstance1_SwipeSlashComboC;
    public int SFatherStance1CCMShockwavestance1_ShockwaveCCM;
    /// <summary>
    /// ShieldDeflect has idle and end steps with trailing 2. The undigited simpleDeflect start and
    /// idle sit under the SimpleDeflectStart stem and the end under SimpleDeflectEnd, so three
    /// stems cover these five fields.
    /// </summary>
    public int SFatherStance1ShieldDeflectstance1_simpleDeflect2Idle2;
    public int SFatherStance1ShieldDeflectstance1_simpleDeflect3End2;
    public int SFatherStance1SuperDeflectstance1_SuperDeflect1Start;
    public int SFatherStance1SuperDeflectstance1_SuperDeflect2Idle;
    public int SFatherStance1SuperDeflectstance1_SuperDeflect3End;
    public int SFatherStance1SimpleDeflectStartstance1_simpleDeflect1Start;
    public int SFatherStance1SimpleDeflectStartstance1_simpleDeflect2Idle;
    public int SFatherStance1SimpleDeflectEndstance1_simpleDeflect3End;
    public int SFatherStance1QuickDashForwardstance1_dash1Forward1Start2;
    public int SFatherStance1QuickDashForwardstance1_dash1Forward2Idle2;
    public int SFatherStance1QuickDashForwardstance1_dash1Forward3End3;
    public int SFatherStance1GapCloserShieldstance1_gapWalkShieldForward1Start;
    public int SFatherStance1GapCloserShieldstance1_gapWalkShieldForward2Idle;
    public int SFatherStance1GapCloserShieldstance1_gapWalkShieldForward3End;
    public int SFatherStance1ShootBulletWallstance1_shootBulletWall;
    public int SFatherStance1RushRunStartstance1_rush1Start;
    public int SFatherStance1RushRunStartstance1_rush2Idle;
    public int SFatherStance1ArenaShockwavestance1_Shockwave;
    /// <summary>
    /// SFatherStance2CMBurningGround has CM in its stem but burningGroundCCM in its segment;
    /// SFatherStance2BurningGround at the end of the run is a different field.
    /// </summary>
    public int SFatherStance2CMBurningGroundstance2_burningGroundCCM;
    public int SFatherStance2SwipeSlashComboAstance2_SwipeSlashComboA;
    public int SFatherStance2SwipeSlashComboBstance2_SwipeSlashComboB;
    public int SFatherStance2SwordBeamstance2_SwordBeam;
    public int SFatherStance2SwipeSlashComboCstance2_SwipeSlashComboC;
    public int SFatherStance2GapCloserForwardstance2_rush1Start2;
    public int SFatherStance2GapCloserForwardstance2_rush2Idle2;
    public int SFatherStance1GapCloserRunForwardstance1_gapBasicForward1Start;
    public int SFatherStance1GapCloserRunForwardstance1_gapBasicForward2Idle;
    /// <summary>
    /// WideWave uses an AtkA segment and SlashWaveSimple a SlashWave segment, while SlashWaveLoop
    /// is three steps.
    /// </summary>
    public int SFatherStance1WideWavestance1_AtkA;
    public int SFatherStance1SlashWaveSimplestance1_SlashWave;
    public int SFatherStance1SlashWaveLoopstance1_SlashWaveLoop1Start;
    public int SFatherStance1SlashWaveLoopstance1_SlashWaveLoop2Idle;
    public int SFatherStance1SlashWaveLoopstance1_SlashWaveLoop3End;
    /// <summary>
    /// AMRepel and CCMRepel are two stance1 repel fields with segments repelAM and repel.
    /// </summary>
    public int SFatherStance1AMRepelstance1_repelAM;
    public int SFatherStance1CCMRepelstance1_repel;
    public int SFatherStance1EnergySwirlstance1_EnergySwirl;
    public int SFatherStance1ParryCounterShieldBashstance1_ShieldBash;
    public int SFatherStance1TauntWelcomestance1_tauntWelcome;
    public int SFatherStance2TauntUpstance2_tauntUp;
    public int SFatherStance2TauntGroundstance2_tauntGround;
    public int SFatherStance2TauntDeathstance2_tauntDeath;
    public int SFatherStance1AMComboAstance1_AMcomboA;
    public int SFatherStance1AMComboBstance1_AMcomboB;
    public int SFatherStance1RushRunHitSimplestance1_SlashRush;
    public int SFatherStance2AMComboAstance2_AMcomboA;
    public int SFatherStance2AMComboBstance2_AMcomboB;
    public int SFatherStance2RushRunHitSimplestance2_SlashRush;
    /// <summary>
    /// CCMComboB's segment is dashComboAtk and CCMComboA's is CCMcomboA, so the B field carries no
    /// comboB segment.
    /// </summary>
    public int SFatherStance1CCMComboBstance1_dashComboAtk;
    public int SFatherStance1CCMComboAstance1_CCMcomboA;
    public int SFatherStance1ComboSwipeCstance1_AMcomboC;
    public int SFatherStance2ComboSwipeDstance2_AMcomboC;
    /// <summary>
    /// ParryCounterCombo uses Parry4CounterCombo with a capital P, and stance2 ParryCounterAtk uses
    /// parry4CounterAtk in lowercase; both are single fields.
    /// </summary>
    public int SFatherStance1ParryCounterCombostance1_Parry4CounterCombo;
    public int SFatherStance2ParryCounterAtkstance2_parry4CounterAtk;
    /// <summary>
    /// SFatherGetOutOfCorner omits the stance from its stem while its segment says stance1; the
    /// stance2 OutOfCorner sets below include it, twelve corner fields in all.
    /// </summary>
    public int SFatherGetOutOfCornerLeftstance1_OutOfCornerLeft1Start;
    public int SFatherGetOutOfCornerLeftstance1_OutOfCornerLeft2Idle;
    public int SFatherGetOutOfCornerLeftstance1_OutOfCornerLeft3End;
    public int SFatherGetOutOfCornerRightstance1_OutOfCornerRight1Start;
    public int SFatherGetOutOfCornerRightstance1_OutOfCornerRight2Idle;
    public int SFatherGetOutOfCornerRightstance1_OutOfCornerRight3End;
    public int SFatherStance2OutOfCornerLeftstance2_OutOfCornerLeft1Start;
    public int SFatherStance2OutOfCornerLeftstance2_OutOfCornerLeft2Idle;
    public int SFatherStance2OutOfCornerLeftstance2_OutOfCornerLeft3End;
    public int SFatherStance2OutOfCornerRightstance2_OutOfCornerRight1Start;
    public int SFatherStance2OutOfCornerRightstance2_OutOfCornerRight2Idle;
    public int SFatherStance2OutOfCornerRightstance2_OutOfCornerRight3End;
    public int SFatherStance2DashLeftstance2_dash2Left1Start;
    public int SFatherStance2DashLeftstance2_dash2Left2Idle;
    public int SFatherStance2DashLeftstance2_dash2Left3End;
    public int SFatherStance1TauntAltUpstance1_tauntAltUp;
    /// <summary>
    /// The SFatherFatherLimit stem repeats the word Father, and all six NewFury fields must be
    /// referenced with that doubled word.
    /// </summary>
    public int SFatherFatherLimitstance2_NewFury1Start;
    public int SFatherFatherLimitstance2_NewFury2Loop;
    public int SFatherFatherLimitstance2_NewFury3Loop;
    public int SFatherFatherLimitstance2_NewFury4Shockwave;
    public int SFatherFatherLimitstance2_NewFury5Idle;
    public int SFatherFatherLimitstance2_NewFury6End;
    public int SFatherStance2BurningGroundstance2_burningGround;
    /// <summary>
    /// SVoice is thirty single ints with no step suffixes; some segments start with Voice_ and
    /// others do not, for example idleLevitate versus Voice_idleLevitateHigh_01.
    /// </summary>
    public int SVoiceGapCloserBasicwalk;
    public int SVoiceIdleLevitateidleLevitate;
    public int SVoiceIdleBasicidle;
    public int SVoiceIdleSitOnWallidleSitOnWall;
    public int SVoiceIdleTalkMicroidleTalkMicro;
    public int SVoiceEventNemFlyBackToGroundVoice_eventNemFlyBackToGround;
    public int SVoiceIdleSquatidleSquat;
    public int SVoiceEventNemLookPrisonVoice_eventNemPrisonLook;
    public int SVoiceEventNemPrisonVoice_eventNemPrison;
    public int SVoiceIdleACcrouchVoice_idleACcrouch;
    public int SVoiceIdleBackToWallVoice_idleBackToWall;
    public int SVoiceIdleHangingVoice_idleHanging;
    public int SVoiceIdlelegSpreadVoice_idleLegSpread;
    public int SVoiceIdleSitOnRockidleSitOnRock;
    public int SVoiceIdleSitNormalidleSitNormal;
    public int SVoiceIdleSitOnStairsidleSitOnStairs;
    public int SVoiceIdleSitScalePillaridleSitScalePillar;
    public int SVoiceIdleElbowToWallVoice_idleElbowToWall;
    /// <summary>
    /// The three HighLevitate fields are numbered _01 to _03 in both stem and segment; they are
    /// separate ints, and the numbering implies nothing about their values.
    /// </summary>
    public int SVoiceIdleHighLevitate_01Voice_idleLevitateHigh_01;
    public int SVoiceIdleHighLevitate_02Voice_idleLevitateHigh_02;
    public int SVoiceIdleHighLevitate_03Voice_idleLevitateHigh_03;
    public int SVoiceIdleLookBehindVoice_idleLookBehind;
    public int SVoiceIdleLookStraightBasicVoice_idleLookStraight;
    public int SVoiceIdleLookStraightBoatVoice_idleLookStraightBoat;
    public int SVoiceIdleObservThinkingVoice_idleObservThinking;
    public int SVoiceIdleOnTreeScaleVoice_idleOnTreeScale;
    public int SVoiceIdleSearchVoice_idleSearch;
    public int SVoiceIdleSitOnBlockCrossingLegsVoice_idleSitOnBlockCrossingLegs;
    public int SVoiceIdleSitOnHighBlockVoice_idleSitOnHighBlock;
    public int SVoiceIdleUpsideDownLegSpreadVoice_idleLegSpread_UpsideDown;
    /// <summary>
    /// The SWing fields run to SWingStance1SpecialC2stance1_AtkB, with Enteratriggername sitting
    /// among them; stances 1, 2 and 3 interleave.
    /// </summary>
    public int SWingStance1DashQuickForwardstance1_dashQuick1Forward;
    public int SWingStance2DashQuickForwardstance2_dashQuick1Forward;
    public int SWingStance2DashBackwardstance2_dash4Backward1Start;
    public int SWingStance2DashBackwardstance2_dash4Backward2Idle;
    public int SWingStance2DashBackwardstance2_dash4Backward3End;
    public int SWingStance1DashForwardstance1_dash1Forward1Start;
    public int SWingStance1DashForwardstance1_dash1Forward2Idle;
    public int SWingStance1DashForwardstance1_dash1Forward3End;
    /// <summary>
    /// ArmSpread360 sets exist for stance1 and stance3 with Start, Shot and End, and stance2
    /// ShootBothSides uses the same armSpread360 segments with Idle in place of Shot.
    /// </summary>
    public int SWingStance1ArmSpread360stance1_armSpread360_1Start;
    public int SWingStance1ArmSpread360stance1_armSpread360_2Shot;
    public int SWingStance1ArmSpread360stance1_armSpread360_3End;
    /// <summary>
    /// Stance2 DefensedodgeLeft writes dodge with a lowercase d; it is three strafeShots steps, and
    /// no strafeShots right set appears in the class.
    /// </summary>
    public int SWingStance2DefensedodgeLeftstance2_strafeShots2Left1Start;
    public int SWingStance2DefensedodgeLeftstance2_strafeShots2Left2Idle;
    public int SWingStance2DefensedodgeLeftstance2_strafeShots2Left3End;
    /// <summary>
    /// QuickDashChargedDbleFront has four steps, Start, Load, Shot and End, each ending in _VL.
    /// </summary>
    public int SWingStance1QuickDashChargedDbleFrontstance1_QuickDashChargedDble1Start_VL;
    public int SWingStance1QuickDashChargedDbleFrontstance1_QuickDashChargedDble2Load_VL;
    public int SWingStance1QuickDashChargedDbleFrontstance1_QuickDashChargedDble3Shot_VL;
    public int SWingStance1QuickDashChargedDbleFrontstance1_QuickDashChargedDble4End_VL;
    public int SWingStance1Guardstance1_guard2Idle;
    public int SWingStance1Guardstance1_guard3End;
    /// <summary>
    /// The WingShield steps are wingShield1start, wingshield2Idle and wingshield3End, with S
    /// capitalised only in the first, and references need that exact case.
    /// </summary>
    public int SWingStance1WingShieldstance1_wingShield1start;
    public int SWingStance1WingShieldstance1_wingshield2Idle;
    public int SWingStance1WingShieldstance1_wingshield3End;
    /// <summary>
    /// Enteratriggername has no S prefix and no segment. It is an int like the rest, 0 until
    /// written, and its position among the wing fields ties it to none of them.
    /// </summary>
    public int Enteratriggername;
    public int SWingStance2DefenseSWallstance2_dbleSwipeOut16_BLM;
    /// <summary>
    /// Stance2 ShootForth and stance3 ShootSides share four-step simpleFireDble30 segments (Start,
    /// Idle, Shot, End), while stance3 ShootForth uses simpleChargedDble with only Start and Shot.
    /// </summary>
    public int SWingStance2ShootForthstance2_simpleFireDble30_1Start;
    public int SWingStance2ShootForthstance2_simpleFireDble30_2Idle;
    public int SWingStance2ShootForthstance2_simpleFireDble30_3Shot;
    public int SWingStance2ShootForthstance2_simpleFireDble30_4End;
    public int SWingStance2GardEndstance2_guard3End;
    public int SWingStance2DashContactstance2_dash1Forward1Start;
    public int SWingStance2DashContactstance2_dash1Forward2Idle;
    /// <summary>
    /// Stance1 DashLeft and DashRight use flyingShots segments with Start, Shot and End, while
    /// stance2 DashLeft and DashRight use runningShots with Start, Idle and End.
    /// </summary>
    public int SWingStance1DashLeftstance1_flyingShotsLeft1Start;
    public int SWingStance1DashLeftstance1_flyingShotsLeft2Shot;
    public int SWingStance1DashLeftstance1_flyingShotsLeft3End;
    public int SWingStance1DashRightstance1_flyingShotsRight1Start;
    public int SWingStance1DashRightstance1_flyingShotsRight2Shot;
    public int SWingStance1DashRightstance1_flyingShotsRight3End;
    public int SWingStance1DefenseSWallstance1_dbleSwipeOut16_BLM;
    public int SWingStance2CCMRainfallstance2_rainfall2;
    public int SWingStance2Guardstance2_guard2Idle;
    public int SWingStance1ParrySimplestance1_parry1Start;
    public int SWingStance1ParrySimplestance1_parry2Idle;
    public int SWingStance1ParrySimplestance1_parry3End;
    public int SWingStance2ParrySimplestance2_parry1Start;
    public int SWingStance2ParrySimplestance2_parry2Idle;
    public int SWingStance2ParrySimplestance2_parry3End;
    /// <summary>
    /// ShootLeft and ShootRight exist for stances 1, 2 and 3 with three-step straightSwipeIn
    /// segments (Start, Swipe, End), eighteen fields that differ only by stance and direction.
    /// </summary>
    public int SWingStance1ShootLeftstance1_straightSwipeInLeft1Start;
    public int SWingStance1ShootLeftstance1_straightSwipeInLeft2Swipe;
    public int SWingStance1ShootLeftstance1_straightSwipeInLeft3End;
    public int SWingStance1ShootRightstance1_straightSwipeInRight1Start;
    public int SWingStance1ShootRightstance1_straightSwipeInRight2Swipe;
    public int SWingStance1ShootRightstance1_straightSwipeInRight3End;
    public int SWingStance2GapForwardstance2_gapBasicForward1Start;
    public int SWingStance2GapForwardstance2_gapBasicForward2Idle;
    public int SWingStance2GapForwardstance2_gapBasicForward3End;
    public int SWingStance2DashRightstance2_runningShots3Right1Start;
    public int SWingStance2DashRightstance2_runningShots3Right2Idle;
    public int SWingStance2DashRightstance2_runningShots3Right3End;
    public int SWingStance2DashLeftstance2_runningShots2Left1Start;
    public int SWingStance2DashLeftstance2_runningShots2Left2Idle;
    public int SWingStance2DashLeftstance2_runningShots2Left3End;
    public int SWingStance2BasicIdlestance2_idle;
    /// <summary>
    /// Stance1 ParryCounterAtk ends in parry4CounterAtkEnd and stance2's in parry4HitCounterAtk;
    /// both are single fields.
    /// </summary>
    public int SWingStance1ParryCounterAtkstance1_parry4CounterAtkEnd;
    public int SWingStance2GapDashstance2_GapDash1Start;
    public int SWingStance2GapDashstance2_GapDash2Idle;
    /// <summary>
    /// GapBackward and GapForward for stance1 and stance2 have only Start and Idle, except stance2
    /// GapForward, which also has End.
    /// </summary>
    public int SWingStance1GapBackwardstance1_gapBasicBackward1Start;
    public int SWingStance1GapBackwardstance1_gapBasicBackward2Idle;
    public int SWingStance1GapForwardstance1_gapBasicForward1Start;
    public int SWingStance1GapForwardstance1_gapBasicForward2Idle;
    /// <summary>
    /// The MoveDash sets carry a trailing 3 on every step, while the WaveDash sets for stance1 and
    /// stance2 carry none.
    /// </summary>
    public int SWingStance1MoveDashRightstance1_dash3Right1Start3;
    public int SWingStance1MoveDashRightstance1_dash3Right2Idle3;
    public int SWingStance1MoveDashRightstance1_dash3Right3End3;
    public int SWingStance1MoveDashLeftstance1_dash2Left1Start3;
    public int SWingStance1MoveDashLeftstance1_dash2Left2Idle3;
    public int SWingStance1MoveDashLeftstance1_dash2Left3End3;
    public int SWingStance2CCMIdlestance2_idle2;
    public int SWingStance2GapBackwardstance2_gapBasicBackward1Start;
    public int SWingStance2GapBackwardstance2_gapBasicBackward2Idle;
    public int SWingStance1DashQuickLeftstance1_dashQuick2Left;
    public int SWingStance1DashQuickRightstance1_dashQuick3Right;
    public int SWingStance2DashQuickBackwardstance2_dashQuick4Backward;
    /// <summary>
    /// SWingStance1DashQuickBackstance1_dashQuick4Back ends in Back, not Backward as stance2's
    /// dashQuick4Backward does, so the two must be spelled differently.
    /// </summary>
    public int SWingStance1DashQuickBackstance1_dashQuick4Back;
    public int SWingStance2DashQuickLeftstance2_dashQuick2Left;
    public int SWingStance2DashQuickRightstance2_dashQuick3Right;
    public int SWingStance3BasicIdlestance3_idle;
    public int SWingStance2TauntUpstance2_tauntUp;
    public int SWingStance2TauntDeathstance2_tauntDeath;
    public int SWingStance2TauntGroundstance2_tauntGround;
    public int SWingStance3DeathTauntstance3_tauntDeath;
    /// <summary>
    /// SWingForwardOOC has no stance in its stem, and its segments are stance2 with trailing 2.
    /// </summary>
    public int SWingForwardOOCstance2_dash1Forward1Start2;
    public int SWingForwardOOCstance2_dash1Forward2Idle2;
    public int SWingForwardOOCstance2_dash1Forward3End2;
    public int SWingStance1IdleBasicstance1_idle;
    /// <summary>
    /// Shoot1 and Shoot2 use simpleChargedDble and simpleChargedDble30 with Start, Shot and End and
    /// no Load step, while SpecialA1 uses the same root with all four steps, Start2, Load2, Shot2
    /// and End2.
    /// </summary>
    public int SWingStance1Shoot1stance1_simpleChargedDble1Start;
    public int SWingStance1Shoot1stance1_simpleChargedDble3Shot;
    public int SWingStance1Shoot1stance1_simpleChargedDble4End;
    public int SWingStance1Shoot2stance1_simpleChargedDble30_1Start;
    public int SWingStance1Shoot2stance1_simpleChargedDble30_3Shot;
    public int SWingStance1Shoot2stance1_simpleChargedDble30_4End;
    public int SWingStance1WaveDashLeftstance1_dash2Left1Start;
    public int SWingStance1WaveDashLeftstance1_dash2Left2Idle;
    public int SWingStance1WaveDashLeftstance1_dash2Left3End;
    public int SWingStance1WaveDashRightstance1_dash3Right1Start;
    public int SWingStance1WaveDashRightstance1_dash3Right2Idle;
    public int SWingStance1WaveDashRightstance1_dash3Right3End;
    public int SWingStance1TauntDeathstance1_tauntDeath;
    public int SWingStance1TauntGroundstance1_tauntGround;
    public int SWingStance1TauntUpstance1_tauntUp;
    public int SWingStance1TauntWelcomestance1_tauntWelcome;
    public int SWingStance1SpecialA1stance1_simpleChargedDble1Start2;
    public int SWingStance1SpecialA1stance1_simpleChargedDble2Load2;
    public int SWingStance1SpecialA1stance1_simpleChargedDble3Shot2;
    public int SWingStance1SpecialA1stance1_simpleChargedDble4End2;
    /// <summary>
    /// SpecialA2 is a single columbiaWaves field, SpecialB1 is four armSpread steps, and SpecialB2
    /// and SpecialB3 are three laserRing steps in opposite directions, LeftRight and RightLeft.
    /// </summary>
    public int SWingStance1SpecialA2stance1_columbiaWaves;
    public int SWingStance1SpecialB1stance1_armSpread1Start;
    public int SWingStance1SpecialB1stance1_armSpread2Idle;
    public int SWingStance1SpecialB1stance1_armSpread3Shot;
    public int SWingStance1SpecialB1stance1_armSpread4End;
    /// <summary>
    /// SpecialB2's steps are 1Start, 2Shot1 and 3End1, so its start lacks the trailing 1 of the
    /// other two; SpecialB3 carries 1 on all three.
    /// </summary>
    public int SWingStance1SpecialB2stance1_laserRingLeftRight120_1Start;
    public int SWingStance1SpecialB2stance1_laserRingLeftRight120_2Shot1;
    public int SWingStance1SpecialB2stance1_laserRingLeftRight120_3End1;
    public int SWingStance1DbleSwipeBackForth180stance1_dbleSwipeBackForth180_1Start;
    public int SWingStance1DbleSwipeBackForth180stance1_dbleSwipeBackForth180_2Shot;
    public int SWingStance1DbleSwipeBackForth180stance1_dbleSwipeBackForth180_3End;
    /// <summary>
    /// BoomerangUnwise skips a step number: its spiralBullets segments go 1Start, 2Shot, 4End.
    /// </summary>
    public int SWingStance1BoomerangUnwisestance1_spiralBullets1Start;
    public int SWingStance1BoomerangUnwisestance1_spiralBullets2Shot;
    public int SWingStance1BoomerangUnwisestance1_spiralBullets4End;
    public int SWingStance1SpecialB3stance1_laserRingRightLeft120_1Start1;
    public int SWingStance1SpecialB3stance1_laserRingRightLeft120_2Shot1;
    public int SWingStance1SpecialB3stance1_laserRingRightLeft120_3End1;
    /// <summary>
    /// AlternateShots Front sets exist for stances 1, 2 and 3, and a Frenzy set for stance2;
    /// stance2's Front carries trailing 3 and its Frenzy trailing 2.
    /// </summary>
    public int SWingStance1AlternateShotsFrontstance1_alternateShots1Start;
    public int SWingStance1AlternateShotsFrontstance1_alternateShots2Shot;
    public int SWingStance1AlternateShotsFrontstance1_alternateShots3End;
    public int SWingStance2ShootLeftstance2_straightSwipeInLeft1Start;
    public int SWingStance2ShootLeftstance2_straightSwipeInLeft2Swipe;
    public int SWingStance2ShootLeftstance2_straightSwipeInLeft3End;
    public int SWingStance2ShootRightstance2_straightSwipeInRight1Start;
    public int SWingStance2ShootRightstance2_straightSwipeInRight2Swipe;
    public int SWingStance2ShootRightstance2_straightSwipeInRight3End;
    /// <summary>
    /// BigShockWave uses the AtkB segment, as does SpecialC2 at the end of the Wing run, so one
    /// segment appears under two stems.
    /// </summary>
    public int SWingStance2BigShockWavestance2_AtkB;
    public int SWingStance2Rainfallstance2_rainfall;
    public int SWingStance2WaveDashLeftstance2_dash2Left1Start;
    public int SWingStance2WaveDashLeftstance2_dash2Left2Idle;
    public int SWingStance2WaveDashLeftstance2_dash2Left3End;
    public int SWingStance2WaveDashRightstance2_dash3Right1Start;
    public int SWingStance2WaveDashRightstance2_dash3Right2Idle;
    public int SWingStance2WaveDashRightstance2_dash3Right3End;
    public int SWingStance2SwipeSlashComboAstance2_StrongsideComboA;
    /// <summary>
    /// Stance2 LaserRingLR and LaserRingRL are single fields, and the CCLaserRingLR and
    /// CCMLaserRingRL variants add _2, while stance3's LaserRing sets have three steps each.
    /// </summary>
    public int SWingStance2LaserRingLRstance2_laserRingLeftRight120;
    public int SWingStance2LaserRingRLstance2_laserRingRightLeft120;
    public int SWingStance2ShootBothSidesstance2_armSpread360_1Start;
    public int SWingStance2ShootBothSidesstance2_armSpread360_2Idle;
    public int SWingStance2ShootBothSidesstance2_armSpread360_3End;
    /// <summary>
    /// Stance2 WingSlap is the single WingsSlashv1 field, while stance1 WingSlap is three steps
    /// whose end segment reads wingsSlap3End, with an s that its start and idle lack.
    /// </summary>
    public int SWingStance2WingSlapstance2_WingsSlashv1;
    public int SWingStance2CCLaserRingLRstance2_laserRingLeftRight120_2;
    public int SWingStance2CCMLaserRingRLstance2_laserRingRightLeft120_2;
    public int SWingStance2AlternateShotFrontstance2_alternateShots1Start3;
    public int SWingStance2AlternateShotFrontstance2_alternateShots2Shot3;
    public int SWingStance2AlternateShotFrontstance2_alternateShots3End3;
    public int SWingStance2AlternateShotFrenzystance2_alternateShots1Start2;
    public int SWingStance2AlternateShotFrenzystance2_alternateShots2Shot2;
    public int SWingStance2AlternateShotFrenzystance2_alternateShots3End2;
    /// <summary>
    /// The stance3 Pylon, Taunt and BigshockWave sets share fury_ segments numbered 1 to 11: Pylon1
    /// has 1Start and 2Loop, Pylon2 3Start and 4Loop, Pylon3 5Loop, Pylon4 6Loop, Taunt 7Start and
    /// 8Taunt, and BigshockWave 9Start to 11End.
    /// </summary>
    public int SWingStance3Pylon1stance3_fury_1Start;
    public int SWingStance3Pylon1stance3_fury_2Loop;
    public int SWingStance3AlternateShotsFrontstance3_alternateShots1Start;
    public int SWingStance3AlternateShotsFrontstance3_alternateShots2Shot;
    public int SWingStance3AlternateShotsFrontstance3_alternateShots3End;
    public int SWingStance3ArmSpread360stance3_armSpread360_1Start;
    public int SWingStance3ArmSpread360stance3_armSpread360_2Shot;
    public int SWingStance3ArmSpread360stance3_armSpread360_3End;
    public int SWingStance3BigshockWavestance3_fury_9Start;
    public int SWingStance3BigshockWavestance3_fury_10Shot;
    public int SWingStance3BigshockWavestance3_fury_11End;
    public int SWingStance3LaserRingLRstance3_laserRingLeftRight1Start;
    public int SWingStance3LaserRingLRstance3_laserRingLeftRight2Idle;
    public int SWingStance3LaserRingLRstance3_laserRingLeftRight3End;
    public int SWingStance3LaserRingRLstance3_laserRingRightLeft1Start;
    public int SWingStance3LaserRingRLstance3_laserRingRightLeft2Idle;
    public int SWingStance3LaserRingRLstance3_laserRingRightLeft3End;
    public int SWingStance3Rainfallstance3_rainfall;
    public int SWingStance3ShootForthstance3_simpleChargedDble1Start;
    public int SWingStance3ShootForthstance3_simpleChargedDble3Shot;
    public int SWingStance3ShootLeftstance3_straightSwipeInLeft1Start;
    public int SWingStance3ShootLeftstance3_straightSwipeInLeft2Swipe;
    public int SWingStance3ShootLeftstance3_straightSwipeInLeft3End;
    public int SWingStance3ShootRightstance3_straightSwipeInRight1Start;
    public int SWingStance3ShootRightstance3_straightSwipeInRight2Swipe;
    public int SWingStance3ShootRightstance3_straightSwipeInRight3End;
    public int SWingStance3ShootSidesstance3_simpleFireDble30_1Start;
    public int SWingStance3ShootSidesstance3_simpleFireDble30_2Idle;
    public int SWingStance3ShootSidesstance3_simpleFireDble30_3Shot;
    public int SWingStance3ShootSidesstance3_simpleFireDble30_4End;
    public int SWingStance2AimShotsstance2_aimCircle1Start;
    public int SWingStance2AimShotsstance2_aimCircle2Idle;
    public int SWingStance2AimShotsstance2_aimCircle3End;
    public int SWingStance3Pylon2stance3_fury_3Start;
    public int SWingStance3Pylon2stance3_fury_4Loop;
    public int SWingStance3Pylon3stance3_fury_5Loop;
    public int SWingStance3Pylon4stance3_fury_6Loop;
    public int SWingStance1WingSlapstance1_wingSlap1start;
    public int SWingStance1WingSlapstance1_wingSlap2Idle;
    public int SWingStance1WingSlapstance1_wingsSlap3End;
    /// <summary>
    /// FillArena puts an underscore before each step word, FillArena_Start, _Shot and _End, rather
    /// than a digit.
    /// </summary>
    public int SWingStance1FillArenastance1_FillArena_Start;
    public int SWingStance1FillArenastance1_FillArena_Shot;
    public int SWingStance1FillArenastance1_FillArena_End;
    /// <summary>
    /// SWingStraightShoots2 has a single LaserShotsCombo1Start2 field, while SWingStraightShoots3
    /// has Start, Loop and End without a trailing digit.
    /// </summary>
    public int SWingStraightShoots2stance2_LaserShotsCombo1Start2;
    /// <summary>
    /// Stance1 LaserRight and LaserLeft use laserRingLeftRight120 and laserRingRightLeft120
    /// segments, and of the two only LaserRight's start carries a trailing 1.
    /// </summary>
    public int SWingStance1LaserRightstance1_laserRingLeftRight120_1Start1;
    public int SWingStance1LaserRightstance1_laserRingLeftRight120_2Shot;
    public int SWingStance1LaserRightstance1_laserRingLeftRight120_3End;
    public int SWingStance1LaserLeftstance1_laserRingRightLeft120_1Start;
    public int SWingStance1LaserLeftstance1_laserRingRightLeft120_2Shot;
    public int SWingStance1LaserLeftstance1_laserRingRightLeft120_3End;
    /// <summary>
    /// DiveLaser, DiveNoParr and DiveParry are three-step dive sets; DiveNoParr and DiveParry share
    /// spiralDive segments, with a trailing 2 on NoParr's.
    /// </summary>
    public int SWingStance1DiveLaserstance1_diveSpreadShot1Start;
    public int SWingStance1DiveLaserstance1_diveSpreadShot2Idle;
    public int SWingStance1DiveLaserstance1_diveSpreadShot3End;
    public int SWingStance1DiveNoParrstance1_spiralDive1Start2;
    public int SWingStance1DiveNoParrstance1_spiralDive2Idle2;
    public int SWingStance1DiveNoParrstance1_spiralDive3End2;
    public int SWingStance1DiveParrystance1_spiralDive1Start;
    public int SWingStance1DiveParrystance1_spiralDive2Idle;
    public int SWingStance1DiveParrystance1_spiralDive3End;
    public int SWingStraightShoots3stance2_LaserShotsCombo1Start;
    public int SWingStraightShoots3stance2_LaserShotsCombo2Loop;
    public int SWingStraightShoots3stance2_LaserShotsCombo3End;
    public int SWingStance3Tauntstance3_fury_7Start;
    public int SWingStance3Tauntstance3_fury_8Taunt;
    public int SWingStance2CrossbowComboAstance2_comboA;
    public int SWingStance2CrossbowComboBstance2_comboB;
    public int SWingStance2ParryCounterAtkstance2_parry4HitCounterAtk;
    /// <summary>
    /// Stance2 OutOfCornerLeft uses OOCLeft steps, while OutOfCornerRight uses outOfCornerRight1 to
    /// 3 with no step words; each is three fields.
    /// </summary>
    public int SWingStance2OutOfCornerLeftstance2_OOCLeft1Start;
    public int SWingStance2OutOfCornerLeftstance2_OOCLeft2Idle;
    public int SWingStance2OutOfCornerLeftstance2_OOCLeft3End;
    public int SWingStance2OutOfCornerRightstance2_outOfCornerRight1;
    public int SWingStance2OutOfCornerRightstance2_outOfCornerRight2;
    public int SWingStance2OutOfCornerRightstance2_outOfCornerRight3;
    public int SWingStance1SpecialC2stance1_AtkB;
    /// <summary>
    /// The SLaw fields run from here to SLawStance1GunShotStrafe. Many carry Tutorial in the stem,
    /// and some stance3 stems take stance1 segments, as WideHugeSlashFront does.
    /// </summary>
    public int SLawStance1BasicGapCloserBackwardstance1_gapBasicBackward1Start;
    public int SLawStance1BasicGapCloserBackwardstance1_gapBasicBackward2Idle;
    public int SLawStance1BasicGapCloserBackwardstance1_gapBasicBackward3End;
    public int SLawStance1BasicGapCloserForwardstance1_gapBasicForward1Start;
    public int SLawStance1BasicGapCloserForwardstance1_gapBasicForward2Idle;
    public int SLawIdleShortstance1_idleShort;
    /// <summary>
    /// Tutorial guard fields split into TutorialGuard (guardTutorial2Idle) and TutorialEndGuard
    /// (guardTutorial3End); likewise the gunShotTutorial4End segment sits under
    /// TutorialEndGunShotBasic, apart from TutorialGunShotBasic's start and idle.
    /// </summary>
    public int SLawTutorialEndGuardstance1_guardTutorial3End;
    public int SLawTutorialEndGunShotBasicstance1_gunShotTutorial4End;
    /// <summary>
    /// TutorialGunCharge has 1Start and 3Shot and no step numbered 2.
    /// </summary>
    public int SLawTutorialGunChargestance1_gunChargeTutorial1Start;
    public int SLawTutorialGunChargestance1_gunChargeTutorial3Shot;
    /// <summary>
    /// TutorialDashLeftShoot and TutorialDashRightShoot use dash2Left and dash3Right, with the same
    /// left-2, right-3 numbering as elsewhere, and three steps each.
    /// </summary>
    public int SLawTutorialDashLeftShootstance1_dash2LeftTutorial1Start;
    public int SLawTutorialDashLeftShootstance1_dash2LeftTutorial2Idle;
    public int SLawTutorialDashLeftShootstance1_dash2LeftTutorial3End;
    public int SLawTutorialDashRightShootstance1_dash3RightTutorial1Start;
    public int SLawTutorialDashRightShootstance1_dash3RightTutorial2Idle;
    public int SLawTutorialDashRightShootstance1_dash3RightTutorial3End;
    /// <summary>
    /// TutorialReadyToParry has Start and Idle, and the idleWaitTutorial3End segment belongs to the
    /// separate TutorialEndReadyToParry stem.
    /// </summary>
    public int SLawTutorialReadyToParrystance1_idleWaitTutorial1Start;
    public int SLawTutorialReadyToParrystance1_idleWaitTutorial2Idle;
    public int SLawTutorialEndReadyToParrystance1_idleWaitTutorial3End;
    public int SLawGuardDefensestance1_guard2Idle;
    public int SLawGuardEndstance1_guard3End;
    public int SLawStance1ParrySimplestance1_parry1Start;
    public int SLawStance1ParrySimplestance1_parry2Idle;
    public int SLawStance1ParrySimplestance1_parry3End;
    public int SLawTutorialGuardstance1_guardTutorial2Idle;
    public int SLawTutorialParryCounterAtkstance1_TutoParryCounterAtk;
    /// <summary>
    /// AngularWave exists for stances 1, 2 and 3 and as a Tutorial form, each a single field.
    /// </summary>
    public int SLawStance2AngularWavestance2_angularWave;
    public int SLawStance3AngularWavestance3_angularWave;
    public int SLawStance2SwipeSlashComboBstance2_swipeSlashComboB;
    public int SLawTutorialAngularWavestance1_TutorialAngularWave;
    /// <summary>
    /// SLawdashContact has a lowercase d after SLaw and two steps, dashContactStart and
    /// dashContactIdle.
    /// </summary>
    public int SLawdashContactstance1_dashContactStart;
    public int SLawdashContactstance1_dashContactIdle;
    public int SLawBasicIdlestance1_idle;
    /// <summary>
    /// The Teleport destinations In, CCMNear, Near, North, Out, Center and OOC are three steps
    /// each; In and Out reuse dash1Forward and dash4Backward segments, and the others name Teleport
    /// in their segments.
    /// </summary>
    public int SLawTeleportInstance1_dash1Forward1Start;
    public int SLawTeleportInstance1_dash1Forward2Idle;
    public int SLawTeleportInstance1_dash1Forward3End;
    public int SLawTeleportCCMNearstance1_TeleportNearCCMStart;
    public int SLawTeleportCCMNearstance1_TeleportNearCCMIdle;
    public int SLawTeleportCCMNearstance1_TeleportNearCCMEnd;
    /// <summary>
    /// ReflectBullet has idle and end steps only.
    /// </summary>
    public int SLawReflectBulletstance1_ReflectBullet2Idle;
    public int SLawReflectBulletstance1_ReflectBullet3End;
    /// <summary>
    /// WideHugeSlashFront and WideSlashFront are stance3 stems with stance1 segments ending 18m and
    /// 9m, and the two Tutorial swipe slashes use related segments with Tutorial added.
    /// </summary>
    public int SLawStance3WideHugeSlashFrontstance1_wideSlashFrontStick18m;
    public int SLawTutorialSwipeSlash2stance1_wideSlashFrontStickTutorial;
    public int SLawTutorialSwipeSlash1stance1_wideSlashTutorial;
    public int SLawTeleportNearstance1_TeleportNearStart;
    public int SLawTeleportNearstance1_TeleportNearIdle;
    public int SLawTeleportNearstance1_TeleportNearEnd;
    public int SLawTeleportNorthstance1_TeleportInX1Start;
    public int SLawTeleportNorthstance1_TeleportInX2Idle;
    public int SLawTeleportNorthstance1_TeleportInX3End;
    public int SLawTeleportOutstance1_dash4Backward1Start;
    public int SLawTeleportOutstance1_dash4Backward2Idle;
    public int SLawTeleportOutstance1_dash4Backward3End;
    public int SLawTeleportCenterstance1_TeleportCenterStart;
    public int SLawTeleportCenterstance1_TeleportCenterIdle;
    public int SLawTeleportCenterstance1_TeleportCenterEnd;
    /// <summary>
    /// Stance2 ChargedSlash has five steps, ChargedAtk1Start, 2Load, 3Pose, 3Unleash and 4Atk, with
    /// Pose and Unleash sharing the 3.
    /// </summary>
    public int SLawStance2ChargedSlashstance1_ChargedAtk1Start;
    public int SLawStance2ChargedSlashstance1_ChargedAtk2Load;
    public int SLawStance2ChargedSlashstance1_ChargedAtk3Pose;
    public int SLawStance2ChargedSlashstance1_ChargedAtk3Unleash;
    public int SLawStance2ChargedSlashstance1_ChargedAtk4Atk;
    public int SLawStance1QuickDashLeftstance1_dashQuick2Left;
    public int SLawStance1QuickDashRightstance1_dashQuick3Right;
    public int SLawStance1QuickDashBackstance1_dashQuick4Backward;
    public int SLawTutorialLimitWavestance1_circleShootTutorial1Start;
    public int SLawTutorialLimitWavestance1_circleShootTutorial2Idle;
    public int SLawTutorialLimitWavestance1_circleShootTutorial3End;
    /// <summary>
    /// TauntStart is three beginFight steps; the other Law taunts (Up, Down and Ko, numbered 1 to 3
    /// to match their stance segments) are single fields.
    /// </summary>
    public int SLawTauntStartstance1_beginFight1Start;
    public int SLawTauntStartstance1_beginFight2Idle;
    public int SLawTauntStartstance1_beginFight3End;
    public int SLawIdleCCMstance1_idleCCM;
    public int SLawTauntUp2stance2_tauntUp2;
    public int SLawTutorialIdlestance1_idleTutorial;
    public int SLawStance1ComboAstance1_ComboA;
    /// <summary>
    /// Boomerang and Yoyo each have three steps whose middle step is written _idle, with an
    /// underscore and lowercase i, as in Boomerang1Start, Boomerang_idle, Boomerang2End.
    /// </summary>
    public int SLawStance2Boomerangstance2_Boomerang1Start;
    public int SLawStance2Boomerangstance2_Boomerang_idle;
    public int SLawStance2Boomerangstance2_Boomerang2End;
    public int SLawStance2GunShotSwipeBackForthstance2_gunShotswipe1Start;
    public int SLawStance2GunShotSwipeBackForthstance2_gunShotswipe2Idle;
    public int SLawStance2GunShotSwipeBackForthstance2_gunShotswipe3End;
    public int SLawStance2Yoyostance2_Yoyo1Start;
    public int SLawStance2Yoyostance2_Yoyo_idle;
    public int SLawStance2Yoyostance2_Yoyo2End;
    public int SLawStance1AngularWavestance1_angularWave;
    public int SLawStance3WideSlashFrontstance1_wideSlashFrontStick9m;
    /// <summary>
    /// DashAttackHit and DashAttackGrab share dash1Forward4Atk, the second with a trailing 2, and
    /// TutorialDashAttack puts Tutorial in front of the same segment.
    /// </summary>
    public int SLawStance1DashAttackHitstance1_dash1Forward4Atk;
    public int SLawStance1ShootDashLeftstance1_dashLeftStart;
    public int SLawStance1ShootDashLeftstance1_dashLeftIdle;
    public int SLawStance1ShootDashLeftstance1_dashLeftEnd;
    public int SLawStance1ShootDashRightstance1_dashRightStart;
    public int SLawStance1ShootDashRightstance1_dashRightIdle;
    public int SLawStance1ShootDashRightstance1_dashRightEnd;
    public int SLawParryCounterAttackstance1_Parry4CounterAtkEnd;
    public int SLawTauntDown1stance1_tauntDown1;
    public int SLawTauntDown2stance2_tauntDown2;
    public int SLawTauntDown3stance3_tauntDown3;
    public int SLawTauntKo1stance1_tauntKo1;
    public int SLawTauntKo2stance2_tauntKo2;
    public int SLawTauntKo3stance3_tauntKo3;
    public int SLawTauntUp1stance1_tauntUp1;
    public int SLawTauntUp3stance3_tauntUp3;
    public int SLawGapCloserTeleportstance1_GapCloserTeleport1Start;
    public int SLawGapCloserTeleportstance1_GapCloserTeleport2Idle;
    public int SLawGapCloserTeleportstance1_GapCloserTeleport3End;
    /// <summary>
    /// The stance2 SwipeSlashCombo fields A to D each have a SwipeSlash2 twin with stance1 segments
    /// ending in 2. After B, the declaration order is B2, A, A2, C, C2, D, D2.
    /// </summary>
    public int SLawStance3WideSlashRLstance3_wideSlashRtoL;
    public int SLawStance2SwipeSlash2ComboBstance1_swipeSlashComboB2;
    public int SLawStance2SwipeSlashComboAstance2_swipeSlashComboA;
    public int SLawStance2SwipeSlash2ComboAstance1_swipeSlashComboA2;
    public int SLawStance2SwipeSlashComboCstance2_swipeSlashComboC;
    public int SLawStance2SwipeSlash2ComboCstance1_swipeSlashComboC2;
    public int SLawStance2SwipeSlashComboDstance2_swipeSlashComboD;
    public int SLawStance2SwipeSlash2ComboDstance1_swipeSlashComboD2;
    public int SLawStance1DashGapCloserBackwardstance1_dashGapBackward1Start;
    public int SLawStance1DashGapCloserBackwardstance1_dashGapBackward2Idle;
    public int SLawStance1DashAttackGrabstance1_dash1Forward4Atk2;
    public int SLawTeleportOOCstance1_TeleportOOCStart;
    public int SLawTeleportOOCstance1_TeleportOOCIdle;
    public int SLawTeleportOOCstance1_TeleportOOCEnd;
    public int SLawTauntfuryCCMstance1_tauntA2;
    public int SLawStance1ComboBstance1_ComboB;
    public int SLawStance1DashGapCloserForwardstance1_dashGapStart;
    public int SLawStance1DashGapCloserForwardstance1_dashGapIdle;
    public int SLawStance1ComboFstance1_ComboF;
    /// <summary>
    /// The Fury stem has five fields, fury1Start, circleShoot1Start, circleShoot2Idle2,
    /// circleShoot2Idle and circleShoot3End, with the 2-suffixed idle declared first.
    /// </summary>
    public int SLawFurystance1_fury1Start;
    public int SLawFurystance1_circleShoot1Start;
    public int SLawFurystance1_circleShoot2Idle2;
    public int SLawFurystance1_circleShoot2Idle;
    public int SLawFurystance1_circleShoot3End;
    public int SLawTutorialComboBstance1_TutorialComboB;
    public int SLawTutorialDashAttackstance1_Tutorialdash1Forward4Atk;
    public int SLawIdleKeepDistancestance1_idleKeepDistance;
    public int SLawTutorialGunShotBasicstance1_gunShotTutorial1Start;
    public int SLawTutorialGunShotBasicstance1_gunShotTutorial2idle;
    /// <summary>
    /// Stance1 GunShotBasic has 1Start, 3Shot and 4End with no 2, and GunShotStrafe uses Start,
    /// 2idle and End, mixing digits with plain words.
    /// </summary>
    public int SLawStance1GunShotBasicstance1_gunShot1Start;
    public int SLawStance1GunShotBasicstance1_gunShot3Shot;
    public int SLawStance1GunShotBasicstance1_gunShot4End;
    public int SLawStance1GunShotStrafestance1_gunShotStrafeStart;
    public int SLawStance1GunShotStrafestance1_gunShotStrafe2idle;
    public int SLawStance1GunShotStrafestance1_gunShotStrafeEnd;
    /// <summary>
    /// The SWise fields start here and end with the JumpOn group; nearly all are stance2, and
    /// stance1 appears only for taunts and idles.
    /// </summary>
    public int SWiseStance2QuickDashForwardstance2_quickDash1Forward;
    public int SWiseStance2DashLeftstance2_Dash2Left1Start;
    public int SWiseStance2DashLeftstance2_Dash2Left2Idle;
    public int SWiseStance2DashLeftstance2_Dash2Left3End;
    public int SWiseStance2DashRightstance2_Dash3Right1Start;
    public int SWiseStance2DashRightstance2_Dash3Right2Idle;
    public int SWiseStance2DashRightstance2_Dash3Right3End;
    /// <summary>
    /// GapCloserDashTeleport Backward and Forward each have 1Start and 3End only, with no step 2
    /// under these stems.
    /// </summary>
    public int SWiseStance2GapCloserDashTeleportBackwardstance2_DashTeleport4Backward1Start;
    public int SWiseStance2GapCloserDashTeleportBackwardstance2_DashTeleport4Backward3End;
    public int SWiseStance2GapCloserDashTeleportForwardstance2_DashTeleport1Forward1Start;
    public int SWiseStance2GapCloserDashTeleportForwardstance2_DashTeleport1Forward3End;
    /// <summary>
    /// SWiseGetOutOfCorner drops Stance from its stem and uses Dash3Right and Dash2Left segments
    /// ending in 2, which the stance2 DashRight and DashLeft sets above lack.
    /// </summary>
    public int SWiseGetOutOfCornerRightstance2_Dash3Right1Start2;
    public int SWiseGetOutOfCornerRightstance2_Dash3Right2Idle2;
    public int SWiseGetOutOfCornerRightstance2_Dash3Right3End2;
    public int SWiseGetOutOfCornerLeftstance2_Dash2Left1Start2;
    public int SWiseGetOutOfCornerLeftstance2_Dash2Left2Idle2;
    public int SWiseGetOutOfCornerLeftstance2_Dash2Left3End2;
    /// <summary>
    /// The TelekinesisShot letters are declared B, C and A here, and E, K, N, O and L further on;
    /// each is a single field whose stem letter matches its segment letter.
    /// </summary>
    public int SWiseStance2TelekinesisShotBstance2_TelekinesisShotB;
    public int SWiseStance2TelekinesisShotCstance2_TelekinesisShotC;
    public int SWiseStance2TelekinesisShotAstance2_TelekinesisShotA;
    public int SWiseStance2GapCloserBackwardBasicstance2_gapBasic4Backward1Start;
    public int SWiseStance2GapCloserBackwardBasicstance2_gapBasic4Backward2Idle;
    /// <summary>
    /// WeakenedFinal is three weakened steps, each with a trailing 2.
    /// </summary>
    public int SWiseStance2WeakenedFinalstance2_weakened1Start2;
    public int SWiseStance2WeakenedFinalstance2_weakened2Idle2;
    public int SWiseStance2WeakenedFinalstance2_weakened3End2;
    public int SWiseStance2ParrySimplestance2_parry1Start;
    public int SWiseStance2ParrySimplestance2_parry2Idle;
    public int SWiseStance2ParrySimplestance2_parry3End;
    public int SWiseStance2GuardIdlestance2_guard2Idle;
    public int SWiseStance2GuardEndstance2_guard3End;
    public int SWiseStance2DashContactstance2_Dash1Forward1Start;
    public int SWiseStance2DashContactstance2_Dash1Forward2Idle;
    /// <summary>
    /// WideSlashCombo's segment is waveComboC, ComboWaveA's is waveComboA, and ComboShockWave's is
    /// comboB, so the words of a stem do not predict its segment.
    /// </summary>
    public int SWiseStance2WideSlashCombostance2_waveComboC;
    public int SWiseStance2TeleportTKstance2_TeleportTKStart;
    public int SWiseStance2TeleportTKstance2_TeleportTKIdle;
    public int SWiseStance2TeleportTKstance2_TeleportTKEnd;
    public int SWiseStance2TelekinesisShotEstance2_TelekinesisShotE;
    public int SWiseStance2DestroyPillarTauntstance2_tauntDestroyPillar;
    /// <summary>
    /// ComboTeleportChain has one field, comboTeleport1Start; ComboTeleportCCM has 1Start2 and
    /// 3End2; ComboTeleportFinal has comboTeleport3End.
    /// </summary>
    public int SWiseStance2ComboTeleportChainstance2_comboTeleport1Start;
    public int SWiseStance2TelekinesisShotKstance2_TelekinesisShotK;
    public int SWiseStance2PillarIdlestance2_IdlePillar;
    public int SWiseStance2GapCloserForwardBasicstance2_gapBasic1Forward1Start;
    public int SWiseStance2GapCloserForwardBasicstance2_gapBasic1Forward2Idle;
    public int SWiseStance2BasicIdlestance2_Idle;
    public int SWiseStance2TeleportCenterstance2_TeleportCenterStart;
    public int SWiseStance2TeleportCenterstance2_TeleportCenterIdle;
    public int SWiseStance2TeleportCenterstance2_TeleportCenterEnd;
    public int SWiseStance2CCMIdlestance2_Idle2;
    public int SWiseStance2DashBackwardstance2_Dash4Backward1Start;
    public int SWiseStance2DashBackwardstance2_Dash4Backward2Idle;
    public int SWiseStance2DashBackwardstance2_Dash4Backward3End;
    public int SWiseStance2TauntUpstance2_tauntUp;
    public int SWiseStance2TauntGroundstance2_tauntGround;
    public int SWiseStance2TauntDeathstance2_tauntDeath;
    /// <summary>
    /// The MCDeadJumpOff and JumpOffPillar segments spell Pilar with one l, and the JumpOn stems at
    /// the end of the Wise run use Pilar, Pillar and pilllar; each must be copied exactly.
    /// </summary>
    public int SWiseMCDeadJumpOffstance2_MCDeadJumpOffPilar;
    public int SWiseJumpOffPillarstance2_JumpOffPilar;
    public int SWiseStance2QuickDashLeftstance2_quickDash2Left;
    public int SWiseStance2QuickDashRightstance2_quickDash3Right;
    public int SWiseStance2QuickDashBackwardstance2_quickDash4Backward;
    public int SWiseStance1AltTauntstance1_Alttaunt;
    public int SWiseStance1TauntDeathstance1_tauntDeath;
    public int SWiseStance1TauntGroundstance1_tauntGround;
    public int SWiseStance1TauntUpstance1_tauntUp;
    /// <summary>
    /// AntiStaling1 and AntiStaling2 carry the segments idle2 and idle3, Stance1dle_Hard (spelled
    /// dle) carries idle4, and BasicIdle carries idle.
    /// </summary>
    public int SWiseStance1AntiStaling2stance1_idle3;
    public int SWiseStance1BasicIdlestance1_idle;
    public int SWiseStance1dle_Hardstance1_idle4;
    public int SWiseStance2TelekinesisShotNstance2_TelekinesisShotN;
    public int SWiseStance2TelekinesisShotOstance2_TelekinesisShotO;
    public int SWiseStance2TelekinesisShotLstance2_TelekinesisShotL;
    public int SWiseStance2ComboAstance2_comboA;
    public int SWiseStance2DashAttackAstance2_dashAtk;
    public int SWiseStance2SwipeSlashComboAstance2_swipeSlashComboA;
    public int SWiseStance2ComboWaveAstance2_waveComboA;
    public int SWiseStance2PillarTauntstance2_tauntPillar;
    public int SWiseStance2ComboShockWavestance2_comboB;
    public int SWiseGapTeleportstance2_Dash1Forward1Start2;
    public int SWiseGapTeleportstance2_Dash1Forward2Idle2;
    public int SWiseGapTeleportstance2_Dash1Forward3End2;
    public int SWiseStance2SwipeSlashComboBstance2_swipeSlashComboB;
    public int SWiseStance2ComboTeleportCCMstance2_comboTeleport1Start2;
    public int SWiseStance2ComboTeleportCCMstance2_comboTeleport3End2;
    /// <summary>
    /// FuryPart1 has four fields, fury1Start followed by fury2Idle, fury2Idle3 and fury2Idle2;
    /// FuryPart2 has fury3Start; FuryPart3 has fury4Idle and fury4Idle2.
    /// </summary>
    public int SWiseStance2FuryPart3stance2_fury4Idle;
    public int SWiseStance2FuryPart3stance2_fury4Idle2;
    public int SWiseStance2TeleportOOCstance2_TeleportOOCStart;
    public int SWiseStance2TeleportOOCstance2_TeleportOOCIdle;
    public int SWiseStance2TeleportOOCstance2_TeleportOOCEnd;
    public int SWiseStance1AntiStaling1stance1_idle2;
    public int SWiseStance2ComboCstance2_comboC;
    public int SWiseStance2SwipeSlashComboCstance2_swipeSlashComboC;
    public int SWiseStance2ComboTeleportFinalstance2_comboTeleport3End;
    public int SWiseStance2ParryCounterAttackstance2_parry4CounterAtkDble;
    public int SWiseStance2FuryPart1stance2_fury1Start;
    public int SWiseStance2FuryPart1stance2_fury2Idle;
    public int SWiseStance2FuryPart1stance2_fury2Idle3;
    public int SWiseStance2FuryPart1stance2_fury2Idle2;
    public int SWiseStance2FuryPart2stance2_fury3Start;
    /// <summary>
    /// The four JumpOn fields end the Wise run: the two Nerfed stems carry JumpOnPilar3 and 4, and
    /// the other two carry JumpOnPilar and JumpOnPilar2.
    /// </summary>
    public int SWiseJumpOnPilarNerfedstance2_JumpOnPilar3;
    public int SWiseJumpOnpilllar2Nerfedstance2_JumpOnPilar4;
    public int SWiseJumpOnPillarstance2_JumpOnPilar;
    public int SWiseJumpOnPilllar2stance2_JumpOnPilar2;
    /// <summary>
    /// The SMaze fields run from here to the RifleNerfedFury set, 319 declarations, the longest
    /// unbroken run of one prefix in the class.
    /// </summary>
    public int SMazeStance1Guardstance1_guard2Idle;
    public int SMazeStance1Guardstance1_guard3End;
    /// <summary>
    /// ArmSwipeLoopLRRL appears for both stances with Start, Shot and End, while ArmSwipeLR and
    /// ArmSwipeRL are single fields for each stance.
    /// </summary>
    public int SMazeStance1ArmSwipeLoopLRRLstance1_armSwipeLoopLRRL1Start;
    public int SMazeStance1ArmSwipeLoopLRRLstance1_armSwipeLoopLRRL2Shot;
    public int SMazeStance1ArmSwipeLoopLRRLstance1_armSwipeLoopLRRL3End;
    public int SMazeStance1ArmSwipeLRstance1_armSwipeLR;
    /// <summary>
    /// The SnipeTaunt sets Leg, Support, KoSupport, DownSupport, HiddenKoSupport and
    /// HiddenKoSnipeSupport have three steps each, while SnipeTauntUp has only 1Start and 3End.
    /// </summary>
    public int SMazeStance1SnipeTauntLegstance1_snipeTauntLeg1Start;
    public int SMazeStance1SnipeTauntLegstance1_snipeTauntLeg2Idle;
    public int SMazeStance1SnipeTauntLegstance1_snipeTauntLeg3End;
    public int SMazeStance2ArmAimAtLoopstance2_armAimAtLoop1Start;
    public int SMazeStance2ArmAimAtLoopstance2_armAimAtLoop2Shot;
    public int SMazeStance2ArmAimAtLoopstance2_armAimAtLoop3End;
    public int SMazeStance2ArmGunShotSimplestance2_armGunShotSimple;
    public int SMazeStance2ArmSwipeLRstance2_armSwipeLR;
    public int SMazeStance2DashBackwardstance2_dash4Backward1Start;
    public int SMazeStance2DashBackwardstance2_dash4Backward2Idle;
    public int SMazeStance2DashBackwardstance2_dash4Backward3End;
    /// <summary>
    /// The stem and segment here both read CCMSwipeShop160, while the field after it reads
    /// CCMSwipeShot60; each identifier must be written exactly as declared.
    /// </summary>
    public int SMazeStance2CCMComboCstance2_CCMComboC;
    public int SMazeStance2CCMComboDBackToShotstance2_CCMComboBackToShot;
    public int SMazeStance2CCMSwipeShop160stance2_CCMSwipeShop160;
    public int SMazeStance2CCMSwipeShot60stance2_CCMSwipeShot60;
    public int SMazeStance1SnipeGunShotChargedstance1_snipeGunShotCharged;
    /// <summary>
    /// SnipeAimAtLoop has 1Start, 2Idle and 4End, SnipeStandingShot only 3Shot and 4End, and
    /// SnipeCrouchShot 1Start, 3Shot and 4End.
    /// </summary>
    public int SMazeStance1SnipeAimAtLoopstance1_snipeAimAtLoop1Start;
    public int SMazeStance1SnipeAimAtLoopstance1_snipeAimAtLoop2Idle;
    public int SMazeStance1SnipeAimAtLoopstance1_snipeAimAtLoop4End;
    public int SMazeStance2ArmFreeMoveSimpleShotstance2_armFreeMoveSimpleShot;
    public int SMazeStance1SnipeStandingShotstance1_snipeStandingShot3Shot;
    public int SMazeStance1SnipeStandingShotstance1_snipeStandingShot4End;
    public int SMazeStance1ArmFreeMoveSimpleShotstance1_armFreeMoveSimpleShot;
    public int SMazeStance1SnipeCrouchShotstance1_snipeCrouchShot1Start;
    public int SMazeStance1SnipeCrouchShotstance1_snipeCrouchShot3Shot;
    public int SMazeStance1SnipeCrouchShotstance1_snipeCrouchShot4End;
    public int SMazeStance1ArmSwipeRLstance1_armSwipeRL;
    public int SMazeStance2ArmGunShotChargedstance2_armGunShotCharged;
    public int SMazeStance2ArmSwipeRLstance2_armSwipeRL;
    public int SMazeStance1DashBackwardstance1_dash4Backward1Start;
    public int SMazeStance1DashBackwardstance1_dash4Backward2Idle;
    /// <summary>
    /// The Camo dash names put Camo in both stem and segment with varying case and position, such
    /// as Camodash4Backward, CamoquickDash2Left, dashLongCamoRight and dash1Forward1StartCamo.
    /// </summary>
    public int SMazeStance1CamoDashBackwardstance1_Camodash4Backward1Start;
    public int SMazeStance1CamoDashBackwardstance1_Camodash4Backward2Idle;
    public int SMazeStance1CamoDashQuickLeftstance1_CamoquickDash2Left;
    public int SMazeStance1CamoDashQuickRightstance1_CamoquickDash3Right;
    public int SMazeStance23ShotCCMstance2_CCMThreeShotsCombo;
    public int SMazeStance1ParrySimplestance1_parry1Start;
    public int SMazeStance1ParrySimplestance1_parry2Idle;
    public int SMazeStance1ParrySimplestance1_parry3End;
    /// <summary>
    /// The RaiseWalls sets (Flee, Cover, DeadEnd, Trap, InerTrap) have only Start and End, except
    /// stance1 RaiseWallsFlee, which adds 2Idle.
    /// </summary>
    public int SMazeStance1RaiseWallsFleestance1_raiseWallsFlee1Start;
    public int SMazeStance1RaiseWallsFleestance1_raiseWallsFlee2Idle;
    public int SMazeStance1RaiseWallsFleestance1_raiseWallsFlee3End;
    public int SMazeStance1RaiseWallsCoverstance1_raiseWallsCover1Start;
    public int SMazeStance1RaiseWallsCoverstance1_raiseWallsCover3End;
    public int SMazeStance1RaiseWallsDeadEndstance1_raiseWallsDeadEnd1Start;
    public int SMazeStance1RaiseWallsDeadEndstance1_raiseWallsDeadEnd3End;
    /// <summary>
    /// SMazeStance1ParryReflect carries stance2 DeflectParry segments; the stem and segment stance
    /// numbers also disagree for RaiseLD4 to 6 and FuryTaunt below.
    /// </summary>
    public int SMazeStance1ParryReflectstance2_DeflectParry1start;
    public int SMazeStance1ParryReflectstance2_DeflectParry2Idle;
    public int SMazeStance1ParryReflectstance2_DeflectParry3End;
    public int SMazeStance2SwipeLaserLRCCMstance2_armSwipeLRCCM;
    public int SMazeStance2Camo3ShotCCMstance2_CamoCCMThreeShotsCombo;
    /// <summary>
    /// The SummonRobots sets for both stances have 1Start and 3End only.
    /// </summary>
    public int SMazeStance1SummonRobots1stance1_summonRobots1Start;
    public int SMazeStance1SummonRobots1stance1_summonRobots3End;
    public int SMazeStance1LongCamoDashRightstance1_dashLongCamoRight1Start;
    public int SMazeStance1LongCamoDashRightstance1_dashLongCamoRight2Idle;
    public int SMazeStance1LongCamoDashRightstance1_dashLongCamoRight3End;
    public int SMazeStance1LongCamoDashLeftstance1_dashLongCamoLeft1Start;
    public int SMazeStance1LongCamoDashLeftstance1_dashLongCamoLeft2Idle;
    public int SMazeStance1LongCamoDashLeftstance1_dashLongCamoLeft3End;
    public int SMazeStance2RaiseWallsCoverstance2_raiseWallsCover1Start;
    public int SMazeStance2RaiseWallsCoverstance2_raiseWallsCover3End;
    /// <summary>
    /// The 360 names include 360ShotWave, 360ShotAngular1, 360Angular1 to 3, 360BigShockWave1 and
    /// 2, 360LoopWave, and the PatternLD01, 03 and 05 sets built on 360Angular segments;
    /// 360Angular2 is declared after 360Angular3.
    /// </summary>
    public int SMazeStance2360ShotWavestance2_armGun3601Start2;
    public int SMazeStance2360ShotWavestance2_armGun3602Idle2;
    public int SMazeStance2360ShotWavestance2_armGun3603End2;
    public int SMazeStance2RaiseWallsTrapstance2_raiseWallsTrap1Start;
    public int SMazeStance2RaiseWallsTrapstance2_raiseWallsTrap3End;
    public int SMazeStance2360ShotAngular1stance2_armGun3601Start;
    public int SMazeStance2360ShotAngular1stance2_armGun3602Idle;
    public int SMazeStance2360ShotAngular1stance2_armGun3603End;
    public int SMazeStance1StaticIdlestance1_staticidle;
    public int SMazeStance2360Angular1stance2_360Angular1Start1;
    public int SMazeStance2360Angular1stance2_360Angular2Idle1;
    public int SMazeStance2360Angular1stance2_360Angular3End1;
    public int SMazeStance2360Angular3stance2_360Angular1Start3;
    public int SMazeStance2360Angular3stance2_360Angular2Idle3;
    public int SMazeStance2360Angular3stance2_360Angular3End3;
    public int SMazeStance2360Angular2stance2_360Angular1Start2;
    public int SMazeStance2360Angular2stance2_360Angular2Idle2;
    public int SMazeStance2360Angular2stance2_360Angular3End2;
    public int SMazeStance1CamoDashContactstance1_dash1Forward1StartCamo;
    public int SMazeStance1CamoDashContactstance1_dash1Forward2IdleCamo;
    public int SMazeStance2RaiseWallInerTrapstance2_raiseWallsInerTrapStart;
    public int SMazeStance2RaiseWallInerTrapstance2_raiseWallsInerTrapEnd;
    public int SMazeStance2RaiseWallsDeadEndstance2_raiseWallsDeadEnd1Start;
    public int SMazeStance2RaiseWallsDeadEndstance2_raiseWallsDeadEnd3End;
    /// <summary>
    /// RaiseLD6, 5 and 4 are declared in descending order, each with 1Start and 3End.
    /// </summary>
    public int SMazeStance2RaiseLD6stance1_raiseLD61Start;
    public int SMazeStance2RaiseLD6stance1_raiseLD63End;
    public int SMazeStance2RaiseLD5stance1_raiseLD51Start;
    public int SMazeStance2RaiseLD5stance1_raiseLD53End;
    public int SMazeStance2RaiseLD4stance1_raiseLD41Start;
    public int SMazeStance2RaiseLD4stance1_raiseLD43End;
    /// <summary>
    /// 360BigShockWave1 and 2 have Start and Idle with trailing 1 and 2 and no End step.
    /// </summary>
    public int SMazeStance2360BigShockWave1stance2_360BigShockWave1Start1;
    public int SMazeStance2360BigShockWave1stance2_360BigShockWave2Idle1;
    public int SMazeStance2ParryCounterAttackstance2_parry4CounterAtk;
    public int SMazeStance23ShotArenastance2_ArenaThreeShotsCombo;
    public int SMazeStance1RaiseWallsTrapstance1_raiseWallsTrap1Start;
    public int SMazeStance1RaiseWallsTrapstance1_raiseWallsTrap3End;
    public int SMazeStance2360BigShockWave2stance2_360BigShockWave1Start2;
    public int SMazeStance2360BigShockWave2stance2_360BigShockWave2Idle2;
    /// <summary>
    /// 360LoopWave holds five fields, 1Start, 2Idle, 1Start2, 2Idle2 and 3End: two starts and two
    /// idles under one stem with a single end.
    /// </summary>
    public int SMazeStance2360LoopWavestance2_360LoopWave1Start;
    public int SMazeStance2360LoopWavestance2_360LoopWave2Idle;
    public int SMazeStance2360LoopWavestance2_360LoopWave1Start2;
    public int SMazeStance2360LoopWavestance2_360LoopWave2Idle2;
    public int SMazeStance2360LoopWavestance2_360LoopWave3End;
    public int SMazeStance2SwipeBulletRLCCMstance2_armSwipeRLCCM;
    public int SMazeStance1CamoComboAstance1_CamoCCMComboA;
    public int SMazeStance2CamoCCMComboBstance2_CamoCCMComboB;
    public int SMazeStance2CCMComboBstance2_CCMComboB;
    /// <summary>
    /// The PatternLD03 fields append _PatternLD03 to their 360Angular segments, as PatternLD01 and
    /// PatternLD05 do with their own numbers.
    /// </summary>
    public int SMazeStance2PatternLD03stance2_360Angular1Start_PatternLD03;
    public int SMazeStance2PatternLD03stance2_360Angular2Idle_PatternLD03;
    public int SMazeStance2PatternLD03stance2_360Angular3End_PatternLD03;
    public int SMazeStance1CamoGapCloserBasicForwardstance1_CamogapBasic1Forward1Start;
    public int SMazeStance1CamoGapCloserBasicForwardstance1_CamogapBasic1Forward2Idle;
    public int SMazeStance1CamoGapCloserBasicForwardstance1_CamogapBasic1Forward3End;
    public int SMazeStance2GapCloserBasicBackwardstance2_gapBasic4Backward1Start;
    public int SMazeStance2GapCloserBasicBackwardstance2_gapBasic4Backward2Idle;
    public int SMazeStance2GapCloserBasicBackwardstance2_gapBasic4Backward3End;
    public int SMazeStance2GapCloserCamoBackwardstance2_gapCamo4Backward1Start;
    public int SMazeStance2GapCloserCamoBackwardstance2_gapCamo4Backward2Idle;
    public int SMazeStance2GapCloserCamoBackwardstance2_gapCamo4Backward3End;
    public int SMazeStance2GapCloserBasicForwardstance2_gapBasic1Forward1Start;
    public int SMazeStance2GapCloserBasicForwardstance2_gapBasic1Forward2Idle;
    public int SMazeStance2GapCloserBasicForwardstance2_gapBasic1Forward3End;
    public int SMazeStance2GapCloserCamoForwardstance2_gapCamo1Forward1Start;
    public int SMazeStance2GapCloserCamoForwardstance2_gapCamo1Forward2Idle;
    public int SMazeStance2GapCloserCamoForwardstance2_gapCamo1Forward3End;
    public int SMazeStance2DashCamoForwardGapCloserstance2_dash1CamoForwardGapCloser;
    public int SMazeStance1HidingIdlestance1_hidingIdle;
    public int SMazeStance1HidingTauntstance1_hidingTaunt;
    public int SMazeStance1SnipeTauntSupportstance1_snipeTauntSupport1Start;
    public int SMazeStance1SnipeTauntSupportstance1_snipeTauntSupport2Idle;
    public int SMazeStance1SnipeTauntSupportstance1_snipeTauntSupport3End;
    public int SMazeStance1CamoGapCloserBasicBackwardstance1_CamogapBasic4Backward1Start;
    public int SMazeStance1CamoGapCloserBasicBackwardstance1_CamogapBasic4Backward2Idle;
    public int SMazeStance1CamoGapCloserBasicBackwardstance1_CamogapBasic4Backward3End;
    public int SMazeStance1BasicIdlestance1_idle;
    public int SMazeStance1Camo3ShotsArenastance1_CamoCCMThreeShotsCombo;
    public int SMazeStance2ChargedShotDefensestance2_armGunChargedDefense1Start;
    public int SMazeStance2ChargedShotDefensestance2_armGunChargedDefense3Shot;
    public int SMazeStance2ChargedShotDefensestance2_armGunChargedDefense4End;
    public int SMazeStance2DoubleParryCounterAttackstance2_parry5CounterAtkDble;
    public int SMazeStance1CamoOnstance1_camoOn;
    public int SMazeStance2ArmSwipeLoopLRRLstance2_armSwipeLoopLRRL1Start;
    public int SMazeStance2ArmSwipeLoopLRRLstance2_armSwipeLoopLRRL2Shot;
    public int SMazeStance2ArmSwipeLoopLRRLstance2_armSwipeLoopLRRL3End;
    public int SMazeStance1GapCloserBasicBackwardstance1_gapBasic4Backward1Start;
    public int SMazeStance1GapCloserBasicBackwardstance1_gapBasic4Backward2Idle;
    /// <summary>
    /// VanishDash, FadeDash and FadePhase reuse the dash2Left, dash3Right, dash4Backward and
    /// dash1Forward segments. VanishDash adds a trailing 3, FadeDash a trailing 2, and FadePhase a
    /// 4 on Left and Right but a 3 on Backward.
    /// </summary>
    public int SMazeVanishDashLeftstance2_dash2Left1Start3;
    public int SMazeVanishDashLeftstance2_dash2Left2Idle3;
    public int SMazeVanishDashLeftstance2_dash2Left3End3;
    public int SMazeVanishDashRightstance2_dash3Right1Start3;
    public int SMazeVanishDashRightstance2_dash3Right2Idle3;
    public int SMazeVanishDashRightstance2_dash3Right3End3;
    /// <summary>
    /// FuryTaunt has a stance2 stem and the segment stance1_furyWarn, which shares wording with the
    /// SFather FuryWarn fields but nothing else.
    /// </summary>
    public int SMazeStance2FuryTauntstance1_furyWarn;
    public int SMazeStance2ArmTauntstance2_armTaunt1Start;
    public int SMazeStance2ArmTauntstance2_armTaunt3End;
    public int SMazeStance2FadeDashRightstance2_dash3Right1Start2;
    public int SMazeStance2FadeDashRightstance2_dash3Right2Idle2;
    public int SMazeStance2FadeDashRightstance2_dash3Right3End2;
    public int SMazeStance2FadeDashLeftstance2_dash2Left1Start2;
    public int SMazeStance2FadeDashLeftstance2_dash2Left2Idle2;
    public int SMazeStance2FadeDashLeftstance2_dash2Left3End2;
    public int SMazeStance2FadeDashBackwardstance2_dash4Backward1Start2;
    public int SMazeStance2FadeDashBackwardstance2_dash4Backward2Idle2;
    public int SMazeStance2FadeDashBackwardstance2_dash4Backward3End2;
    public int SMazeStance2FadeDashForwardstance2_dash1Forward1Start2;
    public int SMazeStance2FadeDashForwardstance2_dash1Forward2Idle2;
    public int SMazeStance2FadeDashForwardstance2_dash1Forward3End2;
    public int SMazeStance2DashQuickRightstance2_quickDash3Right;
    public int SMazeStance2DashQuickLeftstance2_quickDash2Left;
    public int SMazeStance2ArmDownTauntstance2_armTauntDown1Start;
    public int SMazeStance2ArmDownTauntstance2_armTauntDown3End;
    public int SMazeStance2ArmKoTauntstance2_armTauntKo1Start;
    public int SMazeStance2ArmKoTauntstance2_armTauntKo3End;
    public int SMazeStance1SnipeTauntKoSupportstance1_snipeTauntSupportKo1Start;
    public int SMazeStance1SnipeTauntKoSupportstance1_snipeTauntSupportKo2Idle;
    public int SMazeStance1SnipeTauntKoSupportstance1_snipeTauntSupportKo3End;
    public int SMazeStance1SnipeTauntDownSupportstance1_snipeTauntSupportDown1Start;
    public int SMazeStance1SnipeTauntDownSupportstance1_snipeTauntSupportDown2Idle;
    public int SMazeStance1SnipeTauntDownSupportstance1_snipeTauntSupportDown3End;
    public int SMazeStance2SummonRobotsstance2_summonRobots1Start;
    public int SMazeStance2SummonRobotsstance2_summonRobots3End;
    public int SMazeStance1SnipeTauntHiddenKoSupportstance1_snipeTauntSupportHiddenKo1Start;
    public int SMazeStance1SnipeTauntHiddenKoSupportstance1_snipeTauntSupportHiddenKo2Idle;
    public int SMazeStance1SnipeTauntHiddenKoSupportstance1_snipeTauntSupportHiddenKo3End;
    public int SMazeStance1HidingDownTauntstance1_hidingDownTaunt;
    public int SMazeStance1SnipeTauntHiddenKoSnipeSupportstance1_snipeTauntSupportHiddenKoSnipe1Start;
    public int SMazeStance1SnipeTauntHiddenKoSnipeSupportstance1_snipeTauntSupportHiddenKoSnipe2Idle;
    public int SMazeStance1SnipeTauntHiddenKoSnipeSupportstance1_snipeTauntSupportHiddenKoSnipe3End;
    public int SMazeStance2DisappearIdlestance2_idleDisappear;
    public int SMazeStance1DashGapCloserstance1_dash1Forward2Idle;
    public int SMazeStance1DashGapCloserstance1_dash1Forward3End;
    public int SMazeStance1CCMIdlestance1_idle2;
    public int SMazeStance2FadePhaseLeftstance2_dash2Left1Start4;
    public int SMazeStance2FadePhaseLeftstance2_dash2Left2Idle4;
    public int SMazeStance2FadePhaseLeftstance2_dash2Left3End4;
    public int SMazeStance2FadePhaseRightstance2_dash3Right1Start4;
    public int SMazeStance2FadePhaseRightstance2_dash3Right2Idle4;
    public int SMazeStance2FadePhaseRightstance2_dash3Right3End4;
    public int SMazeStance2FadePhaseBackwardstance2_dash4Backward1Start3;
    public int SMazeStance2FadePhaseBackwardstance2_dash4Backward2Idle3;
    public int SMazeStance2FadePhaseBackwardstance2_dash4Backward3End3;
    public int SMazeStance1GapCloserBasicForwardstance1_gapBasic1Forward1Start;
    public int SMazeStance1GapCloserBasicForwardstance1_gapBasic1Forward2Idle;
    public int SMazeStance1MoveDashRightstance1_dash3Right1Start2;
    public int SMazeStance1MoveDashRightstance1_dash3Right2Idle2;
    public int SMazeStance1MoveDashRightstance1_dash3Right3End2;
    public int SMazeStance1MoveDashLeftstance1_dash2Left1Start2;
    public int SMazeStance1MoveDashLeftstance1_dash2Left2Idle2;
    public int SMazeStance1MoveDashLeftstance1_dash2Left3End2;
    /// <summary>
    /// CCMFuryTaunt carries CamoOnFinal, and CamoGrab has two fields with different stance
    /// segments: camoOn2 under stance1 and idle2 under stance2.
    /// </summary>
    public int SMazeStance2CCMFuryTauntstance1_CamoOnFinal;
    public int SMazeStance2CamoGrabstance1_camoOn2;
    public int SMazeStance2CamoGrabstance2_idle2;
    public int SMazeStance1DashQuickBackwardstance1_quickDash4Backward;
    public int SMazeStance1DashQuickLeftstance1_quickDash2Left;
    public int SMazeStance1DashQuickRightstance1_quickDash3Right;
    public int SMazeForwardOOCstance2_dash1Forward1Start;
    public int SMazeForwardOOCstance2_dash1Forward2Idle;
    public int SMazeForwardOOCstance2_dash1Forward3End;
    public int SMazeStance1DashLeftstance1_dash2Left1Start;
    public int SMazeStance1DashLeftstance1_dash2Left2Idle;
    public int SMazeStance1DashLeftstance1_dash2Left3End;
    public int SMazeStance1DashRightstance1_dash3Right1Start;
    public int SMazeStance1DashRightstance1_dash3Right2Idle;
    public int SMazeStance1DashRightstance1_dash3Right3End;
    /// <summary>
    /// SnipeShotFrenzy puts its step number in the stem (1Start to 4FinalShot) and takes
    /// snipeGunShotSimple segments with trailing 3, except the last, whose segment
    /// Stance1_SniperFinal3Shot is capitalised.
    /// </summary>
    public int SMazeStance1SnipeShotFrenzy1Startstance1_snipeGunShotSimple1Start3;
    public int SMazeStance1SnipeShotFrenzy2Idlestance1_snipeGunShotSimple2Idle3;
    public int SMazeStance1SnipeShotFrenzy3Shotstance1_snipeGunShotSimple3Shot3;
    public int SMazeStance1SnipeShotFrenzy4FinalShotStance1_SniperFinal3Shot;
    public int SMazeStance1CamoComboEstance1_CamoCCMComboE;
    public int SMazeStance1CamoDashAttackstance1_Camodash1Forward4Atk;
    public int SMazeStance1CamoDashDblAttackstance1_dash1CamoForward5AtkDble;
    public int SMazeStance2PatternLD01stance2_360Angular1Start_PatternLD01;
    public int SMazeStance2PatternLD01stance2_360Angular2Idle_PatternLD01;
    public int SMazeStance2PatternLD01stance2_360Angular3End_PatternLD01;
    public int SMazeStance2RaiseWallsFleestance2_raiseWallsFlee1Start;
    public int SMazeStance2RaiseWallsFleestance2_raiseWallsFlee3End;
    public int SMazeStance2DashLeftstance2_dash2Left1Start;
    public int SMazeStance2DashLeftstance2_dash2Left2Idle;
    public int SMazeStance2DashLeftstance2_dash2Left3End;
    public int SMazeStance2DashRightstance2_dash3Right1Start;
    public int SMazeStance2DashRightstance2_dash3Right2Idle;
    public int SMazeStance2DashRightstance2_dash3Right3End;
    public int SMazeStance2PatternLD05stance2_360Angular1Start_PatternLD05;
    public int SMazeStance2PatternLD05stance2_360Angular2Idle_PatternLD05;
    public int SMazeStance2PatternLD05stance2_360Angular3End_PatternLD05;
    /// <summary>
    /// The twelve FurySnipe fields are spread over eight stems: 1, 2, 3Aim, 3Shoot and 3FinalShoot,
    /// plus START, END1 and END2, with START and END in uppercase.
    /// </summary>
    public int SMazeStance2FurySnipe1stance2_snipeGunShotFury2Idle;
    public int SMazeStance2FurySnipe1stance2_snipeGunShotFury3Shot;
    public int SMazeStance2FurySnipe2stance2_snipeGunShotFury2Idle2;
    public int SMazeStance2FurySnipe2stance2_snipeGunShotFury3Shot2;
    public int SMazeStance2FurySnipe3FinalShootStance2_SniperFinal3Shot;
    public int SMazeStance2FurySnipe3Shootstance2_snipeGunShotFury3Shot3;
    public int SMazeStance2FurySnipe3Shootstance2_snipeGunShotFury4End3;
    public int SMazeStance2FurySnipeEND1stance2_snipeGunShotFury4End;
    public int SMazeStance2FurySnipeEND2stance2_snipeGunShotFury4End2;
    public int SMazeStance2FurySnipeSTARTstance2_snipeGunShotFury1Start;
    /// <summary>
    /// RifleFury 1, 2 and 3 use RifleShot segments with trailing 1, 2 and 3, and only RifleFury1
    /// has a Start step; RifleNerfedFury1 and 2 at the end of the Maze run continue with 4 and 5.
    /// </summary>
    public int SMazeStance2RifleFury3stance1_RifleShot2Idle3;
    public int SMazeStance2RifleFury3stance1_RifleShot3Shot3;
    public int SMazeStance2FurySnipe3Aimstance2_snipeGunShotFury1Start3;
    public int SMazeStance2FurySnipe3Aimstance2_snipeGunShotFury2Idle3;
    public int SMazeStance2GunRifleShootstance2_armGunSimpleShot1Start;
    public int SMazeStance2GunRifleShootstance2_armGunSimpleShot3Shot;
    public int SMazeStance2GunRifleShootstance2_armGunSimpleShotShot4End;
    /// <summary>
    /// 360ShotCluster, 360ShotOut and 360ShotIn for stance1 reuse armGun360 steps with trailing 3,
    /// none and 2.
    /// </summary>
    public int SMazeStance1360ShotClusterstance1_armGun3601Start3;
    public int SMazeStance1360ShotClusterstance1_armGun3602Idle3;
    public int SMazeStance1360ShotClusterstance1_armGun3603End3;
    public int SMazeStance1SnipeTauntUpstance1_snipeTauntUp1Start;
    public int SMazeStance1SnipeTauntUpstance1_snipeTauntUp3End;
    public int SMazeStance13ShotsArenastance1_CCMThreeShotsCombo;
    public int SMazeStance2RifleFury2stance1_RifleShot2Idle2;
    public int SMazeStance2RifleFury2stance1_RifleShot3Shot2;
    public int SMazeStance2RifleFury1stance1_RifleShot1Start1;
    public int SMazeStance2RifleFury1stance1_RifleShot2Idle1;
    public int SMazeStance2RifleFury1stance1_RifleShot3Shot1;
    public int SMazeStance1GunStandingShootstance1_armGunStandingShot1Start;
    public int SMazeStance1GunStandingShootstance1_armGunStandingShot3Shot;
    public int SMazeStance1GunStandingShootstance1_armGunStandingShot4End;
    public int SMazeStance2GunStandingShootstance2_armGunStandingShot1Start;
    public int SMazeStance2GunStandingShootstance2_armGunStandingShot3Shot;
    public int SMazeStance2GunStandingShootstance2_armGunStandingShot4End;
    public int SMazeStance1360ShotOutstance1_armGun3601Start;
    public int SMazeStance1360ShotOutstance1_armGun3602Idle;
    public int SMazeStance1360ShotOutstance1_armGun3603End;
    public int SMazeStance1360ShotInstance1_armGun3601Start2;
    public int SMazeStance1360ShotInstance1_armGun3602Idle2;
    public int SMazeStance1360ShotInstance1_armGun3603End2;
    public int SMazeStance1SnipeShotSimple2stance1_snipeGunShotSimple1Start2;
    public int SMazeStance1SnipeShotSimple2stance1_snipeGunShotSimple2Idle2;
    public int SMazeStance1SnipeShotSimple2stance1_snipeGunShotSimple3Shot2;
    public int SMazeStance1SnipeShotSimple2stance1_snipeGunShotSimple4End2;
    /// <summary>
    /// Stance1 ComboA and ComboE carry CCMComboA and CCMComboE segments without CCM in their stems,
    /// while their Camo forms carry CamoCCM segments.
    /// </summary>
    public int SMazeStance1ComboAstance1_CCMComboA;
    public int SMazeStance1ComboEstance1_CCMComboE;
    public int SMazeStance1DashAttackstance1_dash1Forward4Atk;
    public int SMazeStance1DashDblAttackstance1_dash1Forward5AtkDble;
    public int SMazeStance2ComboFstance2_CCMComboF;
    public int SMazeStance1ParryCounterDbleAttackstance1_parry5CounterAtkDble;
    public int SMazeStance1ParryCounterAttackstance1_parry4CounterAtk;
    /// <summary>
    /// The SMazeRightOutOfCorner segments spell RighttOutOfCorner with a double t, and references
    /// must copy that.
    /// </summary>
    public int SMazeLeftOutOfCornerstance1_LeftOutOfCorner1Start;
    public int SMazeLeftOutOfCornerstance1_LeftOutOfCorner2Idle;
    public int SMazeLeftOutOfCornerstance1_LeftOutOfCorner3End;
    public int SMazeRightOutOfCornerstance1_RighttOutOfCorner1Start;
    public int SMazeRightOutOfCornerstance1_RighttOutOfCorner2Idle;
    public int SMazeRightOutOfCornerstance1_RighttOutOfCorner3End;
    public int SMazeStance1SnipeShotSimple1stance1_snipeGunShotSimple1Start;
    public int SMazeStance1SnipeShotSimple1stance1_snipeGunShotSimple2Idle;
    public int SMazeStance1SnipeShotSimple1stance1_snipeGunShotSimple3Shot;
    public int SMazeStance1SnipeShotSimple1stance1_snipeGunShotSimple4End;
    public int SMazeStance2CamoOnstance2_camoOn;
    public int SMazeStance2RifleNerfedFury1stance1_RifleShot1Start4;
    public int SMazeStance2RifleNerfedFury1stance1_RifleShot2Idle4;
    public int SMazeStance2RifleNerfedFury1stance1_RifleShot3Shot4;
    public int SMazeStance2RifleNerfedFury2stance1_RifleShot2Idle5;
    public int SMazeStance2RifleNerfedFury2stance1_RifleShot3Shot5;
    /// <summary>
    /// The SHorn fields come in two runs: this one to SHornStance1SoundWave, and a second that
    /// starts at SHornTurretDefensePlaceholder near the end, where the SHornTurret names begin.
    /// </summary>
    public int SHornParrySimplestance1_parry1Start;
    public int SHornParrySimplestance1_parry2Idle;
    public int SHornParrySimplestance1_parry3End;
    public int SHornStance1SimpleDashBackwardstance1_dash4Backward1Start;
    public int SHornStance1SimpleDashBackwardstance1_dash4Backward2Idle;
    public int SHornStance1SimpleDashBackwardstance1_dash4Backward3End;
    public int SHornStance1QuickDashForwardstance1_quickDash1Forward;
    public int SHornStance1QuickDashBackwardstance1_quickDash4Backward;
    public int SHornStance1SimpleDashLeftstance1_dash2Left1Start;
    public int SHornStance1SimpleDashLeftstance1_dash2Left2Idle;
    public int SHornStance1SimpleDashLeftstance1_dash2Left3End;
    public int SHornStance1SimpleDashRightstance1_dash3Right1Start;
    public int SHornStance1SimpleDashRightstance1_dash3Right2Idle;
    public int SHornStance1SimpleDashRightstance1_dash3Right3End;
    /// <summary>
    /// ParryReflectBullet has idle and end steps with trailing 2 and no start step of its own.
    /// </summary>
    public int SHornParryReflectBulletstance1_parry2Idle2;
    public int SHornParryReflectBulletstance1_parry3End2;
    public int SHornGapDashCloserForwardstance1_dash1Forward2Idle;
    public int SHornStance1ComboBstance1_comboB;
    public int SHornStance1ComboAstance1_comboA;
    public int SHornStance1Shockwavestance1_simpleShockwave;
    public int SHornBasicCCMIdlestance1_idle_CCM;
    public int SHornGuardSimplestance1_guard1Start;
    public int SHornGuardSimplestance1_guard2Idle;
    public int SHornGuardSimplestance1_guard3End;
    public int SHornTauntBegstance1_tauntDenial_CCM;
    public int SHornStance1RunShockwavestance1_simpleShockwave2;
    /// <summary>
    /// ShootSimple, RunShootCluster, RunShootMonopole and ShootCircular share three-step simpleShot
    /// segments (Start, Shot, End) with trailing none, 2, 3 and 4.
    /// </summary>
    public int SHornStance1ShootSimplestance1_simpleShot1Start;
    public int SHornStance1ShootSimplestance1_simpleShot2Shot;
    public int SHornStance1ShootSimplestance1_simpleShot3End;
    public int SHornStance1RunShootClusterstance1_simpleShot1Start2;
    public int SHornStance1RunShootClusterstance1_simpleShot2Shot2;
    public int SHornStance1RunShootClusterstance1_simpleShot3End2;
    public int SHornStance1RunAngularWavestance1_swipeWave1Start2;
    public int SHornStance1RunAngularWavestance1_swipeWave2Swipe2;
    public int SHornStance1RunAngularWavestance1_swipeWave3End2;
    /// <summary>
    /// RunChainShot's steps are 1Start, 3Loop and 4End2, and only the end carries a trailing 2.
    /// </summary>
    public int SHornStance1RunChainShotstance1_multipleShots1Start;
    public int SHornStance1RunChainShotstance1_multipleShots3Loop;
    public int SHornStance1RunChainShotstance1_multipleShots4End2;
    public int SHornStance1RunShootMonopolestance1_simpleShot1Start3;
    public int SHornStance1RunShootMonopolestance1_simpleShot2Shot3;
    public int SHornStance1RunShootMonopolestance1_simpleShot3End3;
    public int SHornBasicIdlestance1_idle;
    public int SHornGapCloserBasicBackwardstance1_gapBasicBackward1Start;
    public int SHornGapCloserBasicBackwardstance1_gapBasicBackward2Idle;
    public int SHornGapCloserBasicBackwardstance1_gapBasicBackward3End;
    public int SHornStance1ParryCounterAttackstance1_parry4CounterAtkEnd;
    public int SHornStance1ShootCircularstance1_simpleShot1Start4;
    public int SHornStance1ShootCircularstance1_simpleShot2Shot4;
    public int SHornStance1ShootCircularstance1_simpleShot3End4;
    public int SHornStance1SoundWavestance1_swipeWave1Start;
    public int SHornStance1SoundWavestance1_swipeWave2Swipe;
    public int SHornStance1SoundWavestance1_swipeWave3End;
    /// <summary>
    /// The SScale fields run from here to SScaleStance1FuryFanShot, 251 declarations, many of them
    /// clone, dive and fury sets.
    /// </summary>
    public int SScaleSimpleParrystance1_parry1Start;
    public int SScaleSimpleParrystance1_parry2Idle;
    public int SScaleSimpleParrystance1_parry3End;
    public int SScaleGapCloserLeftBasicstance1_gapBasic2Left1Start;
    public int SScaleGapCloserLeftBasicstance1_gapBasic2Left2Idle;
    public int SScaleGapCloserLeftBasicstance1_gapBasic2Left3End;
    public int SScaleGapCloserRightBasicstance1_gapBasic3Right1Start;
    public int SScaleGapCloserRightBasicstance1_gapBasic3Right2Idle;
    public int SScaleGapCloserRightBasicstance1_gapBasic3Right3End;
    public int SScaleStance1DashForwardstance1_dash1Forward1Start;
    public int SScaleStance1DashForwardstance1_dash1Forward2Idle;
    public int SScaleStance1DashForwardstance1_dash1Forward3End;
    public int SScaleStance1DashLeftstance1_dash2Left1Start;
    public int SScaleStance1DashLeftstance1_dash2Left2Idle;
    public int SScaleStance1DashLeftstance1_dash2Left3End;
    public int SScaleStance1DashRightstance1_dash3Right1Start;
    public int SScaleStance1DashRightstance1_dash3Right2Idle;
    public int SScaleStance1DashRightstance1_dash3Right3End;
    public int SScaleDashContactstance1_DashContact1Start;
    public int SScaleDashContactstance1_DashContact2Idle;
    /// <summary>
    /// SimpleShotCCM1, CloneSimpleShot1, FuryAngularWave and FuryTrailShot1 each use four
    /// simpleShot steps, Start, Load, Shot and End, with trailing 5, 3, 8 and 7.
    /// </summary>
    public int SScaleStance1SimpleShotCCM1stance1_simpleShot1Start5;
    public int SScaleStance1SimpleShotCCM1stance1_simpleShot2Load5;
    public int SScaleStance1SimpleShotCCM1stance1_simpleShot3Shot5;
    public int SScaleStance1SimpleShotCCM1stance1_simpleShot4End5;
    /// <summary>
    /// CloneSwimSouth carries a trailing 2 and CloneSwimNorth a trailing 1 on their swim1Forward
    /// steps, and South is declared first.
    /// </summary>
    public int SScaleStance1CloneSwimSouthstance1_swim1Forward1Start2;
    public int SScaleStance1CloneSwimSouthstance1_swim1Forward2Idle2;
    public int SScaleStance1CloneSwimSouthstance1_swim1Forward3End2;
    public int SScaleStance1DashBackwardstance1_dash4Backward1Start;
    public int SScaleStance1DashBackwardstance1_dash4Backward2Idle;
    public int SScaleStance1DashBackwardstance1_dash4Backward3End;
    public int SScaleStance1CloneSwimNorthstance1_swim1Forward1Start1;
    public int SScaleStance1CloneSwimNorthstance1_swim1Forward2Idle1;
    public int SScaleStance1CloneSwimNorthstance1_swim1Forward3End1;
    public int SScaleStance1FuryAngularWavestance1_simpleShot1Start8;
    public int SScaleStance1FuryAngularWavestance1_simpleShot2Load8;
    public int SScaleStance1FuryAngularWavestance1_simpleShot3Shot8;
    public int SScaleStance1FuryAngularWavestance1_simpleShot4End8;
    public int SScaleStance1360ShotFury1stance1_360Shot1Start3;
    public int SScaleStance1360ShotFury1stance1_360Shot2Idle3;
    public int SScaleStance1360ShotFury1stance1_360Shot3End3;
    public int SScaleGapCloserBackwardBasicstance1_gapBasic4Backward1Start;
    public int SScaleGapCloserBackwardBasicstance1_gapBasic4Backward2Idle;
    public int SScaleGapCloserBackwardBasicstance1_gapBasic4Backward3End;
    public int SScaleStance1Guardstance1_guard2Idle;
    public int SScaleStance1EndGuardstance1_guard3End;
    /// <summary>
    /// BreakInCamp and BreakInChase share BreakDive2Idle3, with Camp adding Bis. BreakIn1 to 4
    /// below have 1Start, and 1 and 2 also have 2Idle, with trailing none, 2, 3 and 4.
    /// </summary>
    public int SScaleStance1BreakInCampstance1_BreakDive2Idle3Bis;
    public int SScaleStance1BreakInChasestance1_BreakDive2Idle3;
    public int SScaleStance1CloneSimpleShot1stance1_simpleShot1Start3;
    public int SScaleStance1CloneSimpleShot1stance1_simpleShot2Load3;
    public int SScaleStance1CloneSimpleShot1stance1_simpleShot3Shot3;
    public int SScaleStance1CloneSimpleShot1stance1_simpleShot4End3;
    /// <summary>
    /// Each FuryClonePattern set has five steps, Summon, WaitClones, PlayPattern, WaitPattern and
    /// DestroyClones, whose trailing digit matches the stem's pattern number. Pattern 6 comes first
    /// with 6, then 5, 7, 2, 4, 3 and 1, thirty-five fields in all.
    /// </summary>
    public int SScaleFuryClonePattern6DashAttack2stance1_FuryClonePattern1Summon6;
    public int SScaleFuryClonePattern6DashAttack2stance1_FuryClonePattern2WaitClones6;
    public int SScaleFuryClonePattern6DashAttack2stance1_FuryClonePattern3PlayPattern6;
    public int SScaleFuryClonePattern6DashAttack2stance1_FuryClonePattern4WaitPattern6;
    public int SScaleFuryClonePattern6DashAttack2stance1_FuryClonePattern5DestroyClones6;
    public int SScaleFuryClonePattern5DashAttack1stance1_FuryClonePattern1Summon5;
    public int SScaleFuryClonePattern5DashAttack1stance1_FuryClonePattern2WaitClones5;
    public int SScaleFuryClonePattern5DashAttack1stance1_FuryClonePattern3PlayPattern5;
    public int SScaleFuryClonePattern5DashAttack1stance1_FuryClonePattern4WaitPattern5;
    public int SScaleFuryClonePattern5DashAttack1stance1_FuryClonePattern5DestroyClones5;
    public int SScaleFuryClonePattern7DashAttack3stance1_FuryClonePattern1Summon7;
    public int SScaleFuryClonePattern7DashAttack3stance1_FuryClonePattern2WaitClones7;
    public int SScaleFuryClonePattern7DashAttack3stance1_FuryClonePattern3PlayPattern7;
    public int SScaleFuryClonePattern7DashAttack3stance1_FuryClonePattern4WaitPattern7;
    public int SScaleFuryClonePattern7DashAttack3stance1_FuryClonePattern5DestroyClones7;
    public int SScaleStance1CloneDashAtkFurystance1_dashAtkCloneFury;
    public int SScaleDashCloneContactstance1_CloneDashContactFury1Start;
    public int SScaleDashCloneContactstance1_CloneDashContactFury2Idle;
    public int SScaleFuryClonePattern2SwimeNorth1stance1_FuryClonePattern1Summon2;
    public int SScaleFuryClonePattern2SwimeNorth1stance1_FuryClonePattern2WaitClones2;
    public int SScaleFuryClonePattern2SwimeNorth1stance1_FuryClonePattern3PlayPattern2;
    public int SScaleFuryClonePattern2SwimeNorth1stance1_FuryClonePattern4WaitPattern2;
    public int SScaleFuryClonePattern2SwimeNorth1stance1_FuryClonePattern5DestroyClones2;
    public int SScaleFuryClonePattern4DiveShockWave1stance1_FuryClonePattern1Summon4;
    public int SScaleFuryClonePattern4DiveShockWave1stance1_FuryClonePattern2WaitClones4;
    public int SScaleFuryClonePattern4DiveShockWave1stance1_FuryClonePattern3PlayPattern4;
    public int SScaleFuryClonePattern4DiveShockWave1stance1_FuryClonePattern4WaitPattern4;
    public int SScaleFuryClonePattern4DiveShockWave1stance1_FuryClonePattern5DestroyClones4;
    public int SScaleFuryClonePattern3TrailShotWstance1_FuryClonePattern1Summon3;
    public int SScaleFuryClonePattern3TrailShotWstance1_FuryClonePattern2WaitClones3;
    public int SScaleFuryClonePattern3TrailShotWstance1_FuryClonePattern3PlayPattern3;
    public int SScaleFuryClonePattern3TrailShotWstance1_FuryClonePattern4WaitPattern3;
    public int SScaleFuryClonePattern3TrailShotWstance1_FuryClonePattern5DestroyClones3;
    public int SScaleStance1FuryTrailShot1stance1_simpleShot1Start7;
    public int SScaleStance1FuryTrailShot1stance1_simpleShot2Load7;
    public int SScaleStance1FuryTrailShot1stance1_simpleShot3Shot7;
    public int SScaleStance1FuryTrailShot1stance1_simpleShot4End7;
    public int SScaleGapCloserForwardBasicstance1_gapBasic1Forward1Start;
    public int SScaleGapCloserForwardBasicstance1_gapBasic1Forward2Idle;
    /// <summary>
    /// AimTrailShot, CloneTrailBoomerangShotL and R, ClusterTrailShotL and R, ClusterSpreadShot,
    /// CloneTrailStraightShot, CloneCircularTrailShotL and CloneFuryTrailShot all use three armShot
    /// steps (Start, Loop, End). Their trailing digits are 2, 8, 7, 4, 3, 6, 1, 5 and 9: nine sets
    /// on one segment root.
    /// </summary>
    public int SScaleStance1AimTrailShotstance1_armShot1Start2;
    public int SScaleStance1AimTrailShotstance1_armShot2Loop2;
    public int SScaleStance1AimTrailShotstance1_armShot3End2;
    public int SScaleArenaIdlestance1_idleArena;
    public int SScaleBasicIdlestance1_idle;
    public int SScaleStance1Mockstance1_Mock;
    public int SScaleStance1CloneTrailBoomerangShotLstance1_armShot1Start8;
    public int SScaleStance1CloneTrailBoomerangShotLstance1_armShot2Loop8;
    public int SScaleStance1CloneTrailBoomerangShotLstance1_armShot3End8;
    public int SScaleStance1CloneTrailBoomerangShotRstance1_armShot1Start7;
    public int SScaleStance1CloneTrailBoomerangShotRstance1_armShot2Loop7;
    public int SScaleStance1CloneTrailBoomerangShotRstance1_armShot3End7;
    public int SScaleCloneIdlestance1_idleCloneFury;
    /// <summary>
    /// FuryStart1EnteringWater holds two fields under one stem, and the second carries
    /// FuryStart2UnderWater.
    /// </summary>
    public int SScaleFuryEnd3OutOfWaterstance1_FuryEnd3OutOfWater;
    public int SScaleFuryStart1EnteringWaterstance1_FuryStart1EnteringWater;
    public int SScaleFuryStart1EnteringWaterstance1_FuryStart2UnderWater;
    public int SScaleIdleDeathFromGroundstance1_idleGroundToDeath;
    public int SScaleIdleGroundstance1_idleGround;
    public int SScaleStance1BreakIn1stance1_BreakDive1Start;
    public int SScaleStance1BreakIn1stance1_BreakDive2Idle;
    public int SScaleStance1BreakIn2stance1_BreakDive1Start2;
    public int SScaleStance1BreakIn2stance1_BreakDive2Idle2;
    public int SScaleStance1BreakIn3stance1_BreakDive1Start3;
    public int SScaleStance1BreakIn4stance1_BreakDive1Start4;
    public int SScaleStance1CloneEndHideUnderWaterstance1_hideUnderWaterClone3End1;
    public int SScaleStance1DiveShockWave4stance1_jumpOutShockwave2;
    public int SScaleStance1DiveTeleportBreakOutstance1_BreakDive3End;
    public int SScaleStance1NoTpDiveComboAstance1_diveComboA2;
    public int SScaleStance1NoTpDiveComboBstance1_diveComboB2;
    public int SScaleStance1SummonClone1stance1_SummonClone1Start;
    public int SScaleStance1SummonClone1stance1_SummonClone2Idle;
    public int SScaleStance1SummonClone1stance1_SummonClone3End;
    public int SScaleStance1DiveShockwaveCCM1stance1_DiveShockwaveCCM1Start1;
    public int SScaleStance1DiveShockwaveCCM1stance1_DiveShockwaveCCM2Idle1;
    public int SScaleStance1DiveTeleportEndGrabstance1_diveTeleportGrab3End;
    public int SScaleCCMIdlestance1_idle2;
    public int SScaleStance1WeakenedFurystance1_weakenedFury1Start;
    public int SScaleStance1WeakenedFurystance1_weakenedFury2Idle;
    public int SScaleStance1WeakenedFurystance1_weakenedFury3End;
    public int SScaleStance1DiveTeleportClosestance1_diveTeleportClose1Start;
    public int SScaleStance1DiveTeleportClosestance1_diveTeleportClose2Idle;
    public int SScaleStance1DiveTeleportGrabstance1_diveTeleportGrab1Start;
    public int SScaleStance1DiveTeleportGrabstance1_diveTeleportGrab2Idle;
    public int SScaleDiveGapCloserstance1_diveGapCloser1Start;
    public int SScaleDiveGapCloserstance1_diveGapCloser2Idle;
    public int SScaleDiveGapCloserstance1_diveGapCloser3End;
    public int SScaleStance1DiveTeleportCenterstance1_diveTeleportCenter1Start;
    public int SScaleStance1DiveTeleportCenterstance1_diveTeleportCenter2Idle;
    public int SScaleDiveFuryGapCloserstance1_diveGapCloserFury1Start;
    public int SScaleDiveFuryGapCloserstance1_diveGapCloserFury2Idle;
    public int SScaleDiveFuryGapCloserstance1_diveGapCloserFury3End;
    public int SScaleStance1QuickDashBackwardstance1_quickDash4Backward;
    public int SScaleStance1QuickDashLeftstance1_quickDash2Left;
    public int SScaleStance1QuickDashRightstance1_quickDash3Right;
    public int SScaleStance1TauntUpstance1_tauntUp;
    public int SScaleStance1TauntGroundstance1_tauntGround;
    public int SScaleStance1TauntDeathstance1_tauntDeath;
    public int SScaleStance1TauntPoisonedstance1_tauntPoisoned;
    public int SScaleStance1TauntWelcomestance1_tauntWelcome;
    public int SScaleStance1DiveTeleportDefensestance1_diveTeleportDefense1Start;
    public int SScaleStance1DiveTeleportDefensestance1_diveTeleportDefense2Idle;
    public int SScaleStance1DiveTeleportDefensestance1_diveTeleportDefense3End;
    public int SScaleStance1TrailShotFanstance1_simpleShot1Start;
    public int SScaleStance1TrailShotFanstance1_simpleShot3Shot;
    public int SScaleStance1TrailShotFanstance1_simpleShot4End;
    /// <summary>
    /// 360TrailShots spreads its Start, Idle and End over separate stems (Start4, Idle4, End4);
    /// 360TrailBoomerang does the same and has two Idle fields, 360Shot2Idle2 and 360Shot2Idle.
    /// </summary>
    public int SScaleStance1360TrailShotsStartstance1_360Shot1Start4;
    public int SScaleStance1360TrailShotsEndstance1_360Shot3End4;
    public int SScaleStance1SwipeSlashAstance1_swipeSlashA;
    public int SScaleStance1SwipeSlashDstance1_swipeSlashD;
    public int SScaleStance1ClusterTrailShotLstance1_armShot1Start4;
    public int SScaleStance1ClusterTrailShotLstance1_armShot2Loop4;
    public int SScaleStance1ClusterTrailShotLstance1_armShot3End4;
    public int SScaleStance1ClusterTrailShotRstance1_armShot1Start3;
    public int SScaleStance1ClusterTrailShotRstance1_armShot2Loop3;
    public int SScaleStance1ClusterTrailShotRstance1_armShot3End3;
    public int SScaleStance1360TrailBoomerangStartstance1_360Shot1Start2;
    public int SScaleStance1360TrailBoomerangIdlestance1_360Shot2Idle2;
    public int SScaleStance1360TrailBoomerangIdlestance1_360Shot2Idle;
    public int SScaleStance1SwipeSlashBstance1_swipeSlashB;
    public int SScaleStance1SwipeSlashCstance1_swipeSlashC;
    public int SScaleStance1WaveDashLeftstance1_quickDash2Left2;
    public int SScaleStance1WaveDashRightstance1_quickDash3Right2;
    public int SScaleStance1DiveTeleportFarstance1_diveTeleport1Start;
    public int SScaleStance1DiveTeleportFarstance1_diveTeleport2Idle;
    public int SScaleStance1DiveTeleportFarstance1_diveTeleport3End;
    public int SScaleStance1DiveShockWave3stance1_jumpOutShockwave1;
    public int SScaleStance1ClusterSpreadShotstance1_armShot1Start6;
    public int SScaleStance1ClusterSpreadShotstance1_armShot2Loop6;
    public int SScaleStance1ClusterSpreadShotstance1_armShot3End6;
    public int SScaleStance1CloneTrailStraightShotstance1_armShot1Start1;
    public int SScaleStance1CloneTrailStraightShotstance1_armShot2Loop1;
    public int SScaleStance1CloneTrailStraightShotstance1_armShot3End1;
    public int SScaleStance1DiveShockwaveClone1stance1_DiveShockwaveClone1Start1;
    public int SScaleStance1DiveShockwaveClone1stance1_DiveShockwaveClone3End1;
    public int SScaleFuryClonePattern1TrailShotSstance1_FuryClonePattern1Summon1;
    public int SScaleFuryClonePattern1TrailShotSstance1_FuryClonePattern2WaitClones1;
    public int SScaleFuryClonePattern1TrailShotSstance1_FuryClonePattern3PlayPattern1;
    public int SScaleFuryClonePattern1TrailShotSstance1_FuryClonePattern4WaitPattern1;
    public int SScaleFuryClonePattern1TrailShotSstance1_FuryClonePattern5DestroyClones1;
    public int SScaleStance1CircularShotFanstance1_simpleShot1Start2;
    public int SScaleStance1CircularShotFanstance1_simpleShot3Shot2;
    public int SScaleStance1CircularShotFanstance1_simpleShot4End2;
    public int SScaleStance1CloneCircularTrailShotLstance1_armShot1Start5;
    public int SScaleStance1CloneCircularTrailShotLstance1_armShot2Loop5;
    public int SScaleStance1CloneCircularTrailShotLstance1_armShot3End5;
    public int SScaleStance1360TrailBoomerangEndstance1_360Shot3End2;
    public int SScaleStance1EndHideUnderWaterstance1_HideUnderWater2Hidden;
    public int SScaleStance1EndHideUnderWaterstance1_furyTaunt2;
    public int SScaleFuryCloneDiveDisappearstance1_diveTeleport1Start2;
    public int SScaleCloneFuryTrailShotstance1_armShot1Start9;
    public int SScaleCloneFuryTrailShotstance1_armShot2Loop9;
    public int SScaleCloneFuryTrailShotstance1_armShot3End9;
    public int SScaleFuryEndHideUnderWaterstance1_hideUnderWater3End2;
    public int SScaleStance1CloneFuryShockWavestance1_jumpOutShockwave3;
    public int SScaleStance1DiveTeleportOOCstance1_diveTeleportOOC1Start;
    public int SScaleStance1DiveTeleportOOCstance1_diveTeleportOOC2Idle;
    public int SScaleStance1DiveTeleportOOCstance1_diveTeleportOOC3End;
    /// <summary>
    /// ComboA to ComboD, DiveComboA and B, ComboSwipeA and B, and NoTpDiveComboA and B are single
    /// fields; ComboD's segment is dashAtkDouble, not comboD.
    /// </summary>
    public int SScaleStance1ComboBstance1_comboB;
    public int SScaleStance1DiveComboAstance1_diveComboA;
    public int SScaleStance1DashAtkstance1_dashAtk;
    public int SScaleStance1ComboCstance1_comboC;
    public int SScaleStance1DiveComboBstance1_diveComboB;
    public int SScaleStance1ComboSwipeAstance1_comboSwipeA;
    public int SScaleStance1ComboSwipeBstance1_comboSwipeB;
    public int SScaleStance1ComboDstance1_dashAtkDouble;
    public int SScaleStance1ComboAstance1_comboA;
    public int SScaleStance1ParryCounterAtkstance1_parry4CounterAtk;
    public int SScaleStance1DiveBack1stance1_hideUnderWater4Down1;
    public int SScaleTauntFurystance1_furyTaunt1;
    /// <summary>
    /// The SuperClonePattern Boomerang, Circular, Straight and Shockwave sets have seven steps
    /// each: Dive1Start, UnderWater, UnderWaterIdle, UnderWaterIdleBis, Dive2Out, Dive3Idle and
    /// Dive4End. Their trailing digits are 4, 1, 2 and 3, which do not follow declaration order,
    /// and the Shockwave stem drops Stance1.
    /// </summary>
    public int SScaleStance1SuperClonePatternBoomerangstance1_SynchronizedCloneDive1Start4;
    public int SScaleStance1SuperClonePatternBoomerangstance1_SynchronizedCloneUnderWater4;
    public int SScaleStance1SuperClonePatternBoomerangstance1_SynchronizedCloneUnderWaterIdle4;
    public int SScaleStance1SuperClonePatternBoomerangstance1_SynchronizedCloneUnderWaterIdle4Bis;
    public int SScaleStance1SuperClonePatternBoomerangstance1_SynchronizedCloneDive2Out4;
    public int SScaleStance1SuperClonePatternBoomerangstance1_SynchronizedCloneDive3Idle4;
    public int SScaleStance1SuperClonePatternBoomerangstance1_SynchronizedCloneDive4End4;
    public int SScaleStance1SuperClonePatternCircularstance1_SynchronizedCloneDive1Start1;
    public int SScaleStance1SuperClonePatternCircularstance1_SynchronizedCloneUnderWater1;
    public int SScaleStance1SuperClonePatternCircularstance1_SynchronizedCloneUnderWaterIdle1;
    public int SScaleStance1SuperClonePatternCircularstance1_SynchronizedCloneUnderWaterIdle1Bis;
    public int SScaleStance1SuperClonePatternCircularstance1_SynchronizedCloneDive2Out1;
    public int SScaleStance1SuperClonePatternCircularstance1_SynchronizedCloneDive3Idle1;
    public int SScaleStance1SuperClonePatternCircularstance1_SynchronizedCloneDive4End1;
    public int SScaleStance1SuperClonePatternStraightstance1_SynchronizedCloneDive1Start2;
    public int SScaleStance1SuperClonePatternStraightstance1_SynchronizedCloneUnderWater2;
    public int SScaleStance1SuperClonePatternStraightstance1_SynchronizedCloneUnderWaterIdle2;
    public int SScaleStance1SuperClonePatternStraightstance1_SynchronizedCloneUnderWaterIdle2Bis;
    public int SScaleStance1SuperClonePatternStraightstance1_SynchronizedCloneDive2Out2;
    public int SScaleStance1SuperClonePatternStraightstance1_SynchronizedCloneDive3Idle2;
    public int SScaleStance1SuperClonePatternStraightstance1_SynchronizedCloneDive4End2;
    public int SScaleSuperClonePatternShockwavestance1_SynchronizedCloneDive1Start3;
    public int SScaleSuperClonePatternShockwavestance1_SynchronizedCloneUnderWater3;
    public int SScaleSuperClonePatternShockwavestance1_SynchronizedCloneUnderWaterIdle3;
    public int SScaleSuperClonePatternShockwavestance1_SynchronizedCloneUnderWaterIdle3Bis;
    public int SScaleSuperClonePatternShockwavestance1_SynchronizedCloneDive2Out3;
    public int SScaleSuperClonePatternShockwavestance1_SynchronizedCloneDive3Idle3;
    public int SScaleSuperClonePatternShockwavestance1_SynchronizedCloneDive4End3;
    public int SScaleStance1360TrailShotsIdlestance1_360Shot2Idle4;
    public int SScaleStance1FuryFanShotstance1_simpleShot1Start6;
    public int SScaleStance1FuryFanShotstance1_simpleShot2Load6;
    public int SScaleStance1FuryFanShotstance1_simpleShot4End6;
    /// <summary>
    /// SMothershipPlaceholderDefense stands alone here, and the remaining Mothership fields resume
    /// after the SChallenger run.
    /// </summary>
    public int SMothershipPlaceholderDefensestance1_phDefense;
    /// <summary>
    /// The SChallenger fields run to stance2 ParryCounterAttackC, and ParryCounterAttack A, B and C
    /// exist for both stances.
    /// </summary>
    public int SChallengerStance1GuardDefensestance1_guard1Start;
    public int SChallengerStance1GuardDefensestance1_guard2Idle;
    public int SChallengerStance1GuardDefensestance1_guard3End;
    public int SChallengerStance1PlaceholderAttackstance1_placeholderAttack;
    public int SChallengerStance1ParrySimplestance1_parry1Start;
    public int SChallengerStance1ParrySimplestance1_parry2Idle;
    public int SChallengerStance1ParrySimplestance1_parry3End;
    public int SChallengerStance2ParrySimplestance2_parry1Start;
    public int SChallengerStance2ParrySimplestance2_parry2Idle;
    public int SChallengerStance2ParrySimplestance2_parry3End;
    public int SChallengerStance2ChargedBackDashstance2_dash4Backward1Start2;
    public int SChallengerStance2ChargedBackDashstance2_dash4Backward2Idle2;
    public int SChallengerStance2ChargedBackDashstance2_dash4Backward3End2;
    public int SChallengerStance2Cutstance2_swipeSlashB;
    public int SChallengerStance2GapCloserBackwardstance2_dash4Backward1Start;
    public int SChallengerStance2GapCloserBackwardstance2_dash4Backward2Idle;
    public int SChallengerStance2GapCloserBackwardstance2_dash4Backward3End;
    public int SChallengerStance2IdleBreakstance2_idleBreak;
    /// <summary>
    /// SChallengerStance2BackDash is a lone idle step, dash4Backward2Idle3, with no start or end
    /// under its stem.
    /// </summary>
    public int SChallengerStance2BackDashstance2_dash4Backward2Idle3;
    public int SChallengerStance2GapCloserForwardstance2_dash1Forward1Start;
    public int SChallengerStance2GapCloserForwardstance2_dash1Forward2Idle;
    public int SChallengerStance2GapCloserForwardstance2_dash1Forward3End;
    /// <summary>
    /// ChargedSlash is spread over three stems: ChargedSlash1 holds 1Start and 2Idle, ChargedSlash2
    /// holds 3Feint, and ChargedSlash3 holds 3Bis, 4Unleash, 5Strike and 6End.
    /// </summary>
    public int SChallengerStance2ChargedSlash2stance2_ChargedSlash3Feint;
    public int SChallengerStance1IdleBreakstance1_idleBreak;
    public int SChallengerStance2ChargedSlash1stance2_ChargedSlash1Start;
    public int SChallengerStance2ChargedSlash1stance2_ChargedSlash2Idle;
    public int SChallengerStance2ChargedSlash3stance2_ChargedSlash3Bis;
    public int SChallengerStance2ChargedSlash3stance2_ChargedSlash4Unleash;
    public int SChallengerStance2ChargedSlash3stance2_ChargedSlash5Strike;
    public int SChallengerStance2ChargedSlash3stance2_ChargedSlash6End;
    public int SChallengerStance2QuickDashForwardstance2_dashQuick1Forward;
    public int SChallengerStance2BasicIdlestance2_idle;
    public int SChallengerStance1QuickDashBackwardstance1_dashQuick4Backward;
    public int SChallengerStance1QuickDashLeftstance1_dashQuick2Left;
    public int SChallengerStance1QuickDashRightstance1_dashQuick3Right;
    public int SChallengerStance2QuickDashBackwardstance2_dashQuick4Backward;
    public int SChallengerStance1BasicIdlestance1_idle2;
    public int SChallengerStance2TauntUpstance2_tauntA_Up;
    public int SChallengerStance2TauntGroundstance2_tauntA_Ground;
    public int SChallengerStance2TauntDeathstance2_tauntA_Death;
    public int SChallengerStance1TauntUpstance1_tauntA_Up;
    public int SChallengerStance1TauntDeathstance1_tauntA_Death;
    public int SChallengerStance1TauntGroundstance1_tauntA_Ground;
    public int SChallengerStance1TauntWelcomestance1_tauntA_Welcome;
    public int SChallengerStance1DashForwardOOCstance1_dash1Forward1Start2;
    public int SChallengerStance1DashForwardOOCstance1_dash1Forward2Idle2;
    public int SChallengerStance1DashForwardOOCstance1_dash1Forward3End2;
    public int SChallengerStance2DashForwardOOCstance2_dash1Forward1Start2;
    public int SChallengerStance2DashForwardOOCstance2_dash1Forward2Idle2;
    public int SChallengerStance2DashForwardOOCstance2_dash1Forward3End2;
    public int SChallengerStance1DashAttackstance1_dashAtk;
    public int SChallengerStance1LeftOutOfCornerstance1_dash2Left1Start2;
    public int SChallengerStance1LeftOutOfCornerstance1_dash2Left2Idle2;
    public int SChallengerStance1LeftOutOfCornerstance1_dash2Left3End2;
    public int SChallengerStance1RightOutOfCornerstance1_dash3Right1Start2;
    public int SChallengerStance1RightOutOfCornerstance1_dash3Right2Idle2;
    public int SChallengerStance1RightOutOfCornerstance1_dash3Right3End2;
    public int SChallengerStance1SwipeSlashAstance1_swipeSlashA;
    public int SChallengerStance1SwipeSlashBstance1_swipeSlashB;
    /// <summary>
    /// The feint combos are A, B and C for stance1 and A, B and D for stance2; the stems put Feint
    /// first and the segments put it last, as in FeintComboD with ComboDFeint.
    /// </summary>
    public int SChallengerStance2FeintComboDstance2_ComboDFeint;
    public int SChallengerStance2TauntBackDashUpstance2_tauntA_BackDashUp;
    public int SChallengerStance2Booststance2_Boost1Start;
    public int SChallengerStance2Booststance2_Boost2Idle;
    public int SChallengerStance2Booststance2_Boost3End;
    public int SChallengerStance1ComboAstance1_comboA;
    public int SChallengerStance1ComboBstance1_comboB;
    public int SChallengerStance1ComboCstance1_comboC;
    public int SChallengerStance1FeintComboAstance1_comboAFeint;
    public int SChallengerStance1FeintComboBstance1_comboBFeint;
    public int SChallengerStance1FeintComboCstance1_comboCFeint;
    public int SChallengerStance2ComboAstance2_ComboA;
    public int SChallengerStance2ComboBstance2_ComboB;
    public int SChallengerStance2ComboCancelledstance2_Combo_Cancelled;
    public int SChallengerStance2ComboDstance2_ComboD;
    /// <summary>
    /// ComboShoryuken carries ComboAngularWaveA, Shoryuken AngularWaveA, Hadoken Wave and
    /// SpecialHadoken WavesMultiple, while ComboSpecial's segment is ComboC.
    /// </summary>
    public int SChallengerStance2ComboShoryukenstance2_ComboAngularWaveA;
    public int SChallengerStance2FeintComboAstance2_ComboAFeint;
    public int SChallengerStance2FeintComboBstance2_ComboBFeint;
    public int SChallengerStance2Hadokenstance2_Wave;
    public int SChallengerStance2Shoryukenstance2_AngularWaveA;
    public int SChallengerStance2SpecialHadokenstance2_WavesMultiple;
    public int SChallengerStance2ComboSpecialstance2_ComboC;
    public int SChallengerStance1ParryCounterAttackAstance1_parry4CounterAtkA;
    public int SChallengerStance1ParryCounterAttackBstance1_parry4CounterAtkB;
    public int SChallengerStance1ParryCounterAttackCstance1_parry4CounterAtkC;
    public int SChallengerStance2ParryCounterAttackAstance2_parry4CounterAtkA;
    public int SChallengerStance2ParryCounterAttackBstance2_parry4CounterAtkB;
    public int SChallengerStance2ParryCounterAttackCstance2_parry4CounterAtkC;
    /// <summary>
    /// The rest of SMothership resumes here: drone names start with SMothershipDrone, hand names
    /// with SMothershipMothershipHand, and a few stance idles and taunts sit between them.
    /// </summary>
    public int SMothershipPlaceholderAttackstance1_phAttack;
    public int SMothershipTestPatternstance1_TestStart;
    public int SMothershipTestPatternstance1_TestWait;
    public int SMothershipDroneGapCloserForwardgapCloser1Forward1Start;
    public int SMothershipDroneGapCloserForwardgapCloser1Forward2Idle;
    public int SMothershipDroneBasicIdleidle;
    public int SMothershipStance3IdleBasicstance3_idle;
    public int SMothershipStance2IdleBasicstance2_idle;
    public int SMothershipStance1IdleBasicstance1_BasicIdle1;
    public int SMothershipDroneDroneComboBcomboB;
    /// <summary>
    /// The drone laser swipes come in 120 and 60 variants in LR and RL forms, each with Start,
    /// Laser and End; only the RL_60 set lacks the trailing 1 that the others carry.
    /// </summary>
    public int SMothershipDroneDroneLaser120LRlaserSwipeLR_120_1Start1;
    public int SMothershipDroneDroneLaser120LRlaserSwipeLR_120_2Laser1;
    public int SMothershipDroneDroneLaser120LRlaserSwipeLR_120_3End1;
    public int SMothershipDroneDroneLaser120RLlaserSwipeRL_120_1Start1;
    public int SMothershipDroneDroneLaser120RLlaserSwipeRL_120_2Laser1;
    public int SMothershipDroneDroneLaser120RLlaserSwipeRL_120_3End1;
    public int SMothershipDroneDroneLaser60LRlaserSwipeLR_60_1Start1;
    public int SMothershipDroneDroneLaser60LRlaserSwipeLR_60_2Laser1;
    public int SMothershipDroneDroneLaser60LRlaserSwipeLR_60_3End1;
    public int SMothershipDroneDroneLaser60RLlaserSwipeRL_60_1Start;
    public int SMothershipDroneDroneLaser60RLlaserSwipeRL_60_2Laser;
    public int SMothershipDroneDroneLaser60RLlaserSwipeRL_60_3End;
    public int SMothershipDroneDroneLaserStraightsimpleLaser1Start1;
    public int SMothershipDroneDroneLaserStraightsimpleLaser2Idle1;
    public int SMothershipDroneDroneLaserStraightsimpleLaser3End1;
    public int SMothershipDroneDroneShoot120LRShotsSwipeLR_120_1Start1;
    public int SMothershipDroneDroneShoot120LRShotsSwipeLR_120_2Shots1;
    public int SMothershipDroneDroneShoot120LRShotsSwipeLR_120_3End1;
    public int SMothershipDroneDroneShoot120RLShotsSwipeRL_120_1Start1;
    public int SMothershipDroneDroneShoot120RLShotsSwipeRL_120_2Shots1;
    public int SMothershipDroneDroneShoot120RLShotsSwipeRL_120_3End1;
    /// <summary>
    /// The drone charged shots AngularStay, AngularWave, Cluster, Cone and Spread use chargedShot
    /// Start, Load, Shot and End with trailing 4, 2, 1, 5 and 3, and Cone has no Shot step.
    /// </summary>
    public int SMothershipDroneDroneShootAngularStaychargedShot1Start4;
    public int SMothershipDroneDroneShootAngularStaychargedShot2Load4;
    public int SMothershipDroneDroneShootAngularStaychargedShot3Shot4;
    public int SMothershipDroneDroneShootAngularStaychargedShot4End4;
    public int SMothershipDroneDroneShootAngularWavechargedShot1Start2;
    public int SMothershipDroneDroneShootAngularWavechargedShot2Load2;
    public int SMothershipDroneDroneShootAngularWavechargedShot3Shot2;
    public int SMothershipDroneDroneShootAngularWavechargedShot4End2;
    /// <summary>
    /// The drone simpleShot sets Boomerang, Chain, Frenzy, ShockWave, Aim and Rifle have Start,
    /// Shot and End with trailing 5, 7, 4, 6, 1 and 3.
    /// </summary>
    public int SMothershipDroneDroneShootBoomerangsimpleShot1Start5;
    public int SMothershipDroneDroneShootBoomerangsimpleShot2Shot5;
    public int SMothershipDroneDroneShootBoomerangsimpleShot3End5;
    public int SMothershipDroneDroneShootChainsimpleShot1Start7;
    public int SMothershipDroneDroneShootChainsimpleShot2Shot7;
    public int SMothershipDroneDroneShootChainsimpleShot3End7;
    public int SMothershipDroneDroneShootClusterchargedShot1Start1;
    public int SMothershipDroneDroneShootClusterchargedShot2Load1;
    public int SMothershipDroneDroneShootClusterchargedShot3Shot1;
    public int SMothershipDroneDroneShootClusterchargedShot4End1;
    public int SMothershipDroneDroneShootConechargedShot1Start5;
    public int SMothershipDroneDroneShootConechargedShot2Load5;
    public int SMothershipDroneDroneShootConechargedShot4End5;
    public int SMothershipDroneDroneShootFrenzysimpleShot1Start4;
    public int SMothershipDroneDroneShootFrenzysimpleShot2Shot4;
    public int SMothershipDroneDroneShootFrenzysimpleShot3End4;
    public int SMothershipDroneDroneShootShockWavesimpleShot1Start6;
    public int SMothershipDroneDroneShootShockWavesimpleShot2Shot6;
    public int SMothershipDroneDroneShootShockWavesimpleShot3End6;
    public int SMothershipDroneDroneShootSpreadchargedShot1Start3;
    public int SMothershipDroneDroneShootSpreadchargedShot2Load3;
    public int SMothershipDroneDroneShootSpreadchargedShot3Shot3;
    public int SMothershipDroneDroneShootSpreadchargedShot4End3;
    /// <summary>
    /// The drone pattern names come as Start/Wait pairs: stance1 segments write IdleStart and
    /// IdleWait, stance2 segments idleStart and idleWait, and a trailing digit identifies the pair,
    /// as ComboPattern1 carries 5 and ComboPattern2 carries 10.
    /// </summary>
    public int SMothershipDroneComboPattern1stance1_IdleStart5;
    public int SMothershipDroneComboPattern1stance1_IdleWait5;
    public int SMothershipDroneCircleClusterstance2_idleStart1;
    public int SMothershipDroneCircleClusterstance2_idleWait1;
    public int SMothershipDroneComboPattern2stance1_IdleStart10;
    public int SMothershipDroneComboPattern2stance1_IdleWait10;
    public int SMothershipDroneLaserPattern2stance1_IdleStart6;
    public int SMothershipDroneLaserPattern2stance1_IdleWait6;
    public int SMothershipDroneMixPattern4stance2_idleStart4;
    public int SMothershipDroneMixPattern4stance2_idleWait4;
    public int SMothershipDroneMixPattern6stance2_idleStart6;
    public int SMothershipDroneMixPattern6stance2_idleWait6;
    public int SMothershipDroneMixPattern7stance2_idleStart7;
    public int SMothershipDroneMixPattern7stance2_idleWait7;
    public int SMothershipDroneMixPattern8stance2_idleStart8;
    public int SMothershipDroneMixPattern8stance2_idleWait8;
    public int SMothershipDroneShootAimPattern1stance1_IdleStart2;
    public int SMothershipDroneShootAimPattern1stance1_IdleWait2;
    public int SMothershipDroneShootAimPattern2stance1_IdleStart7;
    public int SMothershipDroneShootAimPattern2stance1_IdleWait7;
    public int SMothershipDroneShootBoomerangPattern1stance1_IdleStart9;
    public int SMothershipDroneShootBoomerangPattern1stance1_IdleWait9;
    public int SMothershipDroneShootChainPattern1stance2_idleStart2;
    public int SMothershipDroneShootChainPattern1stance2_idleWait2;
    public int SMothershipDroneShootConePattern1stance2_idleStart3;
    public int SMothershipDroneShootConePattern1stance2_idleWait3;
    public int SMothershipDroneShootSpecialPattern1stance1_IdleStart3;
    public int SMothershipDroneShootSpecialPattern1stance1_IdleWait3;
    public int SMothershipDroneShootSpecialPattern2stance1_IdleStart8;
    public int SMothershipDroneShootSpecialPattern2stance1_IdleWait8;
    public int SMothershipDroneShootSwipePattern1stance1_IdleStart4;
    public int SMothershipDroneShootSwipePattern1stance1_IdleWait4;
    /// <summary>
    /// Hand sets with Both, Left and Right variants carry trailing 1 or none, 3 and 2. The laser
    /// and wide-shot sets have five steps, Start, Load, Start, Loop and End, while Shockwave and
    /// FingerGun have four, Start, Load, Loop and End.
    /// </summary>
    public int SMothershipMothershipHandLaser120BackForthBothstance2_simplelaserSwipe_BackForth_120_1Start1;
    public int SMothershipMothershipHandLaser120BackForthBothstance2_simplelaserSwipe_BackForth_120_2Load1;
    public int SMothershipMothershipHandLaser120BackForthBothstance2_simplelaserSwipe_BackForth_120_3Start1;
    public int SMothershipMothershipHandLaser120BackForthBothstance2_simplelaserSwipe_BackForth_120_4Loop1;
    public int SMothershipMothershipHandLaser120BackForthBothstance2_simplelaserSwipe_BackForth_120_5End1;
    public int SMothershipDroneMixPattern9stance2_idleStart9;
    public int SMothershipDroneMixPattern9stance2_idleWait9;
    public int SMothershipMothershipHandShockwaveBothstance2_shockwaveAtk_1Start1;
    public int SMothershipMothershipHandShockwaveBothstance2_shockwaveAtk_2Load1;
    public int SMothershipMothershipHandShockwaveBothstance2_shockwaveAtk_3Loop1;
    public int SMothershipMothershipHandShockwaveBothstance2_shockwaveAtk_4End1;
    public int SMothershipMothershipHandShockwaveLeftstance2_shockwaveAtk_1Start3;
    public int SMothershipMothershipHandShockwaveLeftstance2_shockwaveAtk_2Load3;
    public int SMothershipMothershipHandShockwaveLeftstance2_shockwaveAtk_3Loop3;
    public int SMothershipMothershipHandShockwaveLeftstance2_shockwaveAtk_4End3;
    public int SMothershipMothershipHandShockwaveRightstance2_shockwaveAtk_1Start2;
    public int SMothershipMothershipHandShockwaveRightstance2_shockwaveAtk_2Load2;
    public int SMothershipMothershipHandShockwaveRightstance2_shockwaveAtk_3Loop2;
    public int SMothershipMothershipHandShockwaveRightstance2_shockwaveAtk_4End2;
    /// <summary>
    /// Rainfall, ChainShoot, MadnessFire and BlinkFire are split over numbered stems, and each stem
    /// holds only some steps; Rainfall3 is declared before Rainfall2 and Rainfall1.
    /// </summary>
    public int SMothershipMotherShipRainfall3stance3_rainfall_2Shot3;
    public int SMothershipMotherShipRainfall3stance3_rainfall_3End3;
    public int SMothershipMothershipShockwavestance3_shockWave_1Start1;
    public int SMothershipMothershipShockwavestance3_shockWave_2Loop1;
    public int SMothershipMothershipShockwavestance3_shockWave_3End1;
    /// <summary>
    /// Death taunts exist for all three Mothership stances; stance1's stem says TauntDeath and the
    /// other two say DeathTaunt.
    /// </summary>
    public int SMothershipStance1TauntDeathstance1_deathTaunt;
    public int SMothershipStance2DeathTauntstance2_deathTaunt;
    public int SMothershipStance3DeathTauntstance3_deathTaunt;
    public int SMothershipStance3Tauntstance3_taunt;
    public int SMothershipMothershipMadnessFire3stance3_madnessFire_60_2Loop5;
    public int SMothershipMotherShipRainfall2stance3_rainfall_2Shot2;
    public int SMothershipMotherShipRainfall2stance3_rainfall_3End2;
    public int SMothershipMothershipChainShoot3stance3_chainShot_3End3;
    public int SMothershipMothershipChainShoot2stance3_chainShot_2Loop2;
    public int SMothershipMothershipMadnessFire2stance3_madnessFire_60_2Loop6;
    public int SMothershipMothershipMadnessFire1stance3_madnessFire_60_1Start1;
    public int SMothershipMothershipMadnessFire1stance3_madnessFire_60_2Loop1;
    public int SMothershipMothershipChainShoot1stance3_chainShot_1Start1;
    public int SMothershipMothershipChainShoot1stance3_chainShot_2Loop1;
    public int SMothershipMotherShipRainfall1stance3_rainfall_1Start1;
    public int SMothershipMotherShipRainfall1stance3_rainfall_2Shot1;
    public int SMothershipMothershipHandWideBothstance2_simpleShots_IN_1Start1;
    public int SMothershipMothershipHandWideBothstance2_simpleShots_IN_2Load1;
    public int SMothershipMothershipHandWideBothstance2_simpleShots_IN_3Start1;
    public int SMothershipMothershipHandWideBothstance2_simpleShots_IN_4Loop1;
    public int SMothershipMothershipHandWideBothstance2_simpleShots_IN_5End1;
    public int SMothershipMothershipHandWideLeftstance2_simpleShots_IN_1Start3;
    public int SMothershipMothershipHandWideLeftstance2_simpleShots_IN_2Load3;
    public int SMothershipMothershipHandWideLeftstance2_simpleShots_IN_3Start3;
    public int SMothershipMothershipHandWideLeftstance2_simpleShots_IN_4Loop3;
    public int SMothershipMothershipHandWideLeftstance2_simpleShots_IN_5End3;
    public int SMothershipMothershipHandWideRightstance2_simpleShots_IN_1Start2;
    public int SMothershipMothershipHandWideRightstance2_simpleShots_IN_2Load2;
    public int SMothershipMothershipHandWideRightstance2_simpleShots_IN_3Start2;
    public int SMothershipMothershipHandWideRightstance2_simpleShots_IN_4Loop2;
    public int SMothershipMothershipHandWideRightstance2_simpleShots_IN_5End2;
    public int SMothershipMothershipHandFingerGunBothstance2_fingerGun_1Start;
    public int SMothershipMothershipHandFingerGunBothstance2_fingerGun_2Load;
    public int SMothershipMothershipHandFingerGunBothstance2_fingerGun_3Loop;
    public int SMothershipMothershipHandFingerGunBothstance2_fingerGun_4End;
    public int SMothershipMothershipHandFingerGunLeftstance2_fingerGun_1Start3;
    public int SMothershipMothershipHandFingerGunLeftstance2_fingerGun_2Load3;
    public int SMothershipMothershipHandFingerGunLeftstance2_fingerGun_3Loop3;
    public int SMothershipMothershipHandFingerGunLeftstance2_fingerGun_4End3;
    public int SMothershipMothershipHandFingerGunRightstance2_fingerGun_1Start2;
    public int SMothershipMothershipHandFingerGunRightstance2_fingerGun_2Load2;
    public int SMothershipMothershipHandFingerGunRightstance2_fingerGun_3Loop2;
    public int SMothershipMothershipHandFingerGunRightstance2_fingerGun_4End2;
    public int SMothershipDroneLaserPattern1stance1_IdleStart1;
    public int SMothershipDroneLaserPattern1stance1_IdleWait1;
    /// <summary>
    /// LaserBackAndForth 120, 120Slow and 60 come in LR and RL forms, and each RL segment reads
    /// laserBackandForthReverse, with a lowercase a in and.
    /// </summary>
    public int SMothershipDroneDroneLaserBackAndForth120LRlaserBackandForth_120_1Start1;
    public int SMothershipDroneDroneLaserBackAndForth120LRlaserBackandForth_120_2Idle1;
    public int SMothershipDroneDroneLaserBackAndForth120LRlaserBackandForth_120_3End1;
    public int SMothershipDroneDroneLaserBackAndForth120RLlaserBackandForthReverse_120_1Start1;
    public int SMothershipDroneDroneLaserBackAndForth120RLlaserBackandForthReverse_120_2Idle1;
    public int SMothershipDroneDroneLaserBackAndForth120RLlaserBackandForthReverse_120_3End1;
    public int SMothershipDroneDroneShootAimsimpleShot1Start1;
    public int SMothershipDroneDroneShootAimsimpleShot2Shot1;
    public int SMothershipDroneDroneShootAimsimpleShot3End1;
    public int SMothershipDroneDroneShootRiflesimpleShot1Start3;
    public int SMothershipDroneDroneShootRiflesimpleShot2Shot3;
    public int SMothershipDroneDroneShootRiflesimpleShot3End3;
    public int SMothershipMotherShipBlinkFire1stance3_blinkFire_1Start1;
    public int SMothershipMotherShipBlinkFire1stance3_blinkFire_2Load1;
    public int SMothershipMotherShipBlinkFire1stance3_blinkFire_3Loop1;
    public int SMothershipMotherShipBlinkFire2stance3_blinkFire_3Loop2;
    public int SMothershipMotherShipBlinkFire2stance3_blinkFire_4End2;
    public int SMothershipMothershipHandLaser60BackForthBothstance2_simplelaserSwipe_BackForth_60_1Start;
    public int SMothershipMothershipHandLaser60BackForthBothstance2_simplelaserSwipe_BackForth_60_2Load;
    public int SMothershipMothershipHandLaser60BackForthBothstance2_simplelaserSwipe_BackForth_60_3Start;
    public int SMothershipMothershipHandLaser60BackForthBothstance2_simplelaserSwipe_BackForth_60_4Loop;
    public int SMothershipMothershipHandLaser60BackForthBothstance2_simplelaserSwipe_BackForth_60_5End;
    public int SMothershipMothershipHandLaser60BackForthLeftstance2_simplelaserSwipe_BackForth_60_1Start3;
    public int SMothershipMothershipHandLaser60BackForthLeftstance2_simplelaserSwipe_BackForth_60_2Load3;
    public int SMothershipMothershipHandLaser60BackForthLeftstance2_simplelaserSwipe_BackForth_60_3Start3;
    public int SMothershipMothershipHandLaser60BackForthLeftstance2_simplelaserSwipe_BackForth_60_4Loop3;
    public int SMothershipMothershipHandLaser60BackForthLeftstance2_simplelaserSwipe_BackForth_60_5End3;
    public int SMothershipMothershipHandLaser60BackForthRightstance2_simplelaserSwipe_BackForth_60_1Start2;
    public int SMothershipMothershipHandLaser60BackForthRightstance2_simplelaserSwipe_BackForth_60_2Load2;
    public int SMothershipMothershipHandLaser60BackForthRightstance2_simplelaserSwipe_BackForth_60_3Start2;
    public int SMothershipMothershipHandLaser60BackForthRightstance2_simplelaserSwipe_BackForth_60_4Loop2;
    public int SMothershipMothershipHandLaser60BackForthRightstance2_simplelaserSwipe_BackForth_60_5End2;
    public int SMothershipDroneDroneLaserBackAndForth120SlowLRlaserBackandForth_120_1Start2;
    public int SMothershipDroneDroneLaserBackAndForth120SlowLRlaserBackandForth_120_2Idle2;
    public int SMothershipDroneDroneLaserBackAndForth120SlowLRlaserBackandForth_120_3End2;
    public int SMothershipDroneDroneLaserBackAndForth120SlowRLlaserBackandForthReverse_120_1Start2;
    public int SMothershipDroneDroneLaserBackAndForth120SlowRLlaserBackandForthReverse_120_2Idle2;
    public int SMothershipDroneDroneLaserBackAndForth120SlowRLlaserBackandForthReverse_120_3End2;
    public int SMothershipDroneDroneLaserBackAndForth60LRlaserBackandForth_60_1Start1;
    public int SMothershipDroneDroneLaserBackAndForth60LRlaserBackandForth_60_2Idle1;
    public int SMothershipDroneDroneLaserBackAndForth60LRlaserBackandForth_60_3End1;
    public int SMothershipDroneDroneLaserBackAndForth60RLlaserBackandForthReverse_60_1Start1;
    public int SMothershipDroneDroneLaserBackAndForth60RLlaserBackandForthReverse_60_2Idle1;
    public int SMothershipDroneDroneLaserBackAndForth60RLlaserBackandForthReverse_60_3End1;
    /// <summary>
    /// The SHornTurret fields and further SHorn stance1 and CCM names run from here until the
    /// SAvenger fields begin.
    /// </summary>
    public int SHornTurretDefensePlaceholderDefensePlaceholder;
    public int SHornTurretBasicIdle1Idle;
    public int SHornTurretBasicIdle2Idle2;
    public int SHornTurretFaceIdleIdle3;
    /// <summary>
    /// The CCM taunts Why, ShortLeft, Right, Left, Stop, ShortRight and Denial are single fields,
    /// and TauntDenial repeats the tauntDenial_CCM segment of the earlier SHornTauntBeg under a
    /// different stem.
    /// </summary>
    public int SHornGuardBreakCCMstance1_GuardBreak_CCM;
    public int SHornTauntWhystance1_tauntWhy_CCM;
    public int SHornTauntShortLeftstance1_tauntLeft_short_CCM;
    public int SHornTauntRightstance1_tauntRight_CCM;
    public int SHornTauntLeftstance1_tauntLeft_CCM;
    public int SHornTauntStopstance1_tauntStop_CCM;
    public int SHornTauntShortRightstance1_tauntRight_short_CCM;
    public int SHornQuickDashRightCCMstance1_quickDashRight_CCM;
    public int SHornQuickDashLeftCCMstance1_quickDashLeft_CCM;
    public int SHornWelcomeIdlestance1_welcomeIdle;
    public int SHornIdleRunningTauntstance1_idleRunningTaunt;
    public int SHornIdleDeathTauntstance1_idleDeathTaunt;
    public int SHornIdleDeathFinalTauntstance1_idleDeathFinalTaunt;
    public int SHornIdleGroundTauntstance1_idleGroundTaunt;
    public int SHornTauntDenialstance1_tauntDenial_CCM;
    /// <summary>
    /// Special1, 360Arena1 and 360Arena2 use 360Shots steps 1Start, 3Start, 4Loop and 5End, with no
    /// step numbered 2.
    /// </summary>
    public int SHornStance1Special1stance1_360Shots1Start4;
    public int SHornStance1Special1stance1_360Shots3Start4;
    public int SHornStance1Special1stance1_360Shots4Loop4;
    public int SHornStance1Special1stance1_360Shots5End4;
    /// <summary>
    /// The turret shoot sets use Shoot_Start and Shoot_Idle; Circular and Cluster add Shoot_End,
    /// while Aim, BasicShootRun and BasicShootArena stop at Idle.
    /// </summary>
    public int SHornTurretAimShootShoot_Start2;
    public int SHornTurretAimShootShoot_Idle2;
    public int SHornTurretCircularShootShoot_Start3;
    public int SHornTurretCircularShootShoot_Idle3;
    public int SHornTurretCircularShootShoot_End3;
    public int SHornTurretClusterShootShoot_Start4;
    public int SHornTurretClusterShootShoot_Idle4;
    public int SHornTurretClusterShootShoot_End4;
    public int SHornTurretBasicShootRunShoot_Start;
    public int SHornTurretBasicShootRunShoot_Idle;
    public int SHornStance1360Arena2stance1_360Shots1Start2;
    public int SHornStance1360Arena2stance1_360Shots3Start2;
    public int SHornStance1360Arena2stance1_360Shots4Loop2;
    public int SHornStance1360Arena2stance1_360Shots5End2;
    /// <summary>
    /// The forward gap closer uses gapBasic1Forward for its start and end but gapBasicForward2Idle
    /// for its idle.
    /// </summary>
    public int SHornGapCloserBasicForwardstance1_gapBasic1Forward1Start;
    public int SHornGapCloserBasicForwardstance1_gapBasicForward2Idle;
    public int SHornGapCloserBasicForwardstance1_gapBasic1Forward3End;
    public int SHornComboCCMstance1_comboC;
    public int SHornStance1360Arena1stance1_360Shots1Start;
    public int SHornStance1360Arena1stance1_360Shots3Start;
    public int SHornStance1360Arena1stance1_360Shots4Loop;
    public int SHornStance1360Arena1stance1_360Shots5End;
    public int SHornStance1QuickDashLeftstance1_quickDash2Left;
    public int SHornStance1QuickDashRightstance1_quickDash3Right;
    /// <summary>
    /// The turret laser swipes spell out SwipeAttack_LeftToRight_ and _RightToLeft_ with Start,
    /// Attack and End rather than using LR and RL.
    /// </summary>
    public int SHornTurretLaserLRSwipeAttack_LeftToRight_Start;
    public int SHornTurretLaserLRSwipeAttack_LeftToRight_Attack;
    public int SHornTurretLaserLRSwipeAttack_LeftToRight_End;
    public int SHornTurretLaserRLSwipeAttack_RightToLeft_Start;
    public int SHornTurretLaserRLSwipeAttack_RightToLeft_Attack;
    public int SHornTurretLaserRLSwipeAttack_RightToLeft_End;
    public int SHornTurretBasicShootArenaShoot_Start5;
    public int SHornTurretBasicShootArenaShoot_Idle5;
    /// <summary>
    /// The SAvenger fields run from here to the last int in the class, with stances 1, 2 and 3
    /// interleaved.
    /// </summary>
    public int SAvengerStance1DefenseGuardstance1_guard1Start;
    public int SAvengerStance1DefenseGuardstance1_guard2Idle;
    public int SAvengerStance1DefenseGuardstance1_guard3End;
    public int SAvengerPlaceholderAttackstance1_placeholderAttack;
    public int SAvengerStance1ParrySimplestance1_parry1Start;
    public int SAvengerStance1ParrySimplestance1_parry2Idle;
    public int SAvengerStance1ParrySimplestance1_parry3End;
    /// <summary>
    /// TauntA and TauntB carry regen segments, for stance1 and stance2.
    /// </summary>
    public int SAvengerStance1TauntAstance1_regen;
    public int SAvengerStance1IdleCCMstance1_idle2;
    public int SAvengerStance1BasicIdlestance1_idle;
    public int SAvengerStance1LaserComboAstance1_LaserComboA;
    public int SAvengerStance1ForwardOutOfCornerstance1_dash1Forward1Start2;
    public int SAvengerStance1ForwardOutOfCornerstance1_dash1Forward2Idle2;
    public int SAvengerStance1ForwardOutOfCornerstance1_dash1Forward3End2;
    public int SAvengerStance2ForwardOutOfCornerstance2_dash1Forward1Start;
    public int SAvengerStance2ForwardOutOfCornerstance2_dash1Forward2Idle;
    public int SAvengerStance2ForwardOutOfCornerstance2_dash1Forward3End;
    public int SAvengerStance1GapCloserDashForwardstance1_dash1Forward1Start;
    public int SAvengerStance1GapCloserDashForwardstance1_dash1Forward2Idle;
    public int SAvengerStance2GapCloserDashForwardstance2_dash1Forward1Start2;
    public int SAvengerStance2GapCloserDashForwardstance2_dash1Forward2Idle2;
    public int SAvengerStance1GapCloserDashBackwardstance1_dash4Backward1Start;
    public int SAvengerStance1GapCloserDashBackwardstance1_dash4Backward2Idle;
    public int SAvengerStance1GapCloserDashBackwardstance1_dash4Backward3End;
    public int SAvengerStance2GapCloserDashBackwardstance2_dash4Backward1Start;
    public int SAvengerStance2GapCloserDashBackwardstance2_dash4Backward2Idle;
    public int SAvengerStance2GapCloserDashBackwardstance2_dash4Backward3End;
    public int SAvengerStance1GapCloserBasicForwardstance1_gapBasicForward1Start;
    public int SAvengerStance1GapCloserBasicForwardstance1_gapBasicForward2Idle;
    public int SAvengerStance2GapCloserBasicForwardstance2_gapBasicForward1Start;
    public int SAvengerStance2GapCloserBasicForwardstance2_gapBasicForward2Idle;
    public int SAvengerStance2BasicIdlestance2_idle;
    public int SAvengerStance2TauntBstance2_regen;
    public int SAvengerStance2IdleCCMstance2_idle2;
    public int SAvengerStance2DashShootLeft1stance2_dash2Left1Start2;
    public int SAvengerStance2DashShootLeft1stance2_dash2Left2Idle2;
    public int SAvengerStance2DashShootLeft1stance2_dash2Left3End2;
    public int SAvengerStance2ParrySimplestance2_parry1Start;
    public int SAvengerStance2ParrySimplestance2_parry2Idle;
    public int SAvengerStance2ParrySimplestance2_parry3End;
    public int SAvengerStance3BasicIdlestance3_idle;
    /// <summary>
    /// Stance1 DashShoot variants 1, 2 and 3 carry trailing none, 3 and 4, and stance2's
    /// DashShootLeft1 and DashShootRight1 carry 2.
    /// </summary>
    public int SAvengerStance1DashShootRight3stance1_dash3Right1Start4;
    public int SAvengerStance1DashShootRight3stance1_dash3Right2Idle4;
    public int SAvengerStance1DashShootRight3stance1_dash3Right3End4;
    public int SAvengerStance1DashShootLeft3stance1_dash2Left1Start4;
    public int SAvengerStance1DashShootLeft3stance1_dash2Left2Idle4;
    public int SAvengerStance1DashShootLeft3stance1_dash2Left3End4;
    public int SAvengerStance2ParryReflectstance2_hitParry2Medium2;
    public int SAvengerStance3FuryCCM1Startstance3_FuryCCM1Start;
    public int SAvengerStance3DashQuickBackwardstance3_dashQuick4Backward;
    public int SAvengerStance1ComboAstance1_ComboA;
    public int SAvengerStance1SwipeShot1stance1_SwipeShotInOut1Start;
    public int SAvengerStance1SwipeShot1stance1_SwipeShotInOut2Idle;
    public int SAvengerStance1SwipeShot1stance1_SwipeShotInOut3End;
    /// <summary>
    /// BlastShot3End is declared before BlastShot1Start. Its idle steps, BlastShot2IdleA and
    /// BlastShot2IdleB, come much later with segments BlastShot2Idle and BlastShot2Idle3, and
    /// GrenadeShot reuses BlastShot segments with trailing 2.
    /// </summary>
    public int SAvengerStance1BlastShot3Endstance1_BlastShot3End;
    public int SAvengerStance1BlastShot1Startstance1_BlastShot1Start;
    public int SAvengerStance1DashShootLeft1stance1_dash2Left1Start;
    public int SAvengerStance1DashShootLeft1stance1_dash2Left2Idle;
    public int SAvengerStance1DashShootLeft1stance1_dash2Left3End;
    public int SAvengerStance1DashShootRight1stance1_dash3Right1Start;
    public int SAvengerStance1DashShootRight1stance1_dash3Right2Idle;
    public int SAvengerStance1DashShootRight1stance1_dash3Right3End;
    public int SAvengerStance1360Shot1stance1_360Shot1Start;
    public int SAvengerStance1360Shot1stance1_360Shot2Idle;
    public int SAvengerStance1360Shot1stance1_360Shot3End;
    public int SAvengerStance1DashShootLeft2stance1_dash2Left1Start3;
    public int SAvengerStance1DashShootLeft2stance1_dash2Left2Idle3;
    public int SAvengerStance1DashShootLeft2stance1_dash2Left3End3;
    public int SAvengerStance1DashShootRight2stance1_dash3Right1Start3;
    public int SAvengerStance1DashShootRight2stance1_dash3Right2Idle3;
    public int SAvengerStance1DashShootRight2stance1_dash3Right3End3;
    /// <summary>
    /// 360LaserLeft and 360LaserRight have four fields each, 1Start, 2Shot, 2Idle and 3End, two of
    /// which share the 2; the stance3 FuryArena1 set on 360LaserLR has the same shape.
    /// </summary>
    public int SAvengerStance1360LaserLeftstance1_360LaserLeft1Start;
    public int SAvengerStance1360LaserLeftstance1_360LaserLeft2Shot;
    public int SAvengerStance1360LaserLeftstance1_360LaserLeft2Idle;
    public int SAvengerStance1360LaserLeftstance1_360LaserLeft3End;
    /// <summary>
    /// SwipeShot3's end step uses LaserSwipe3End while its start and idle use SwipeShotIn;
    /// SwipeShot1 and 2 keep one segment root throughout.
    /// </summary>
    public int SAvengerStance1SwipeShot3stance1_SwipeShotIn1Start;
    public int SAvengerStance1SwipeShot3stance1_SwipeShotIn2Idle;
    public int SAvengerStance1SwipeShot3stance1_LaserSwipe3End;
    /// <summary>
    /// 360Grenade2 is declared before 360Grenade1, and their GrenadeShot360 steps carry trailing 2
    /// and none; 180Grenade later uses GrenadeShot180.
    /// </summary>
    public int SAvengerStance1360Grenade2stance1_GrenadeShot3601Start2;
    public int SAvengerStance1360Grenade2stance1_GrenadeShot3602Idle2;
    public int SAvengerStance1360Grenade2stance1_GrenadeShot3603End2;
    public int SAvengerStance2AngularWaveAstance2_AngularWave1Start;
    public int SAvengerStance2AngularWaveAstance2_AngularWave2Idle;
    public int SAvengerStance2AngularWaveAstance2_AngularWave3End;
    public int SAvengerStance2OverLoad1stance2_Overload;
    /// <summary>
    /// ShockWave1, JumpCloser1 and JumpCloser2 share Jump segments with trailing none, 3 and 2.
    /// </summary>
    public int SAvengerStance2ShockWave1stance2_Jump1Start;
    public int SAvengerStance2ShockWave1stance2_Jump2Idle;
    public int SAvengerStance2ShockWave1stance2_Jump3End;
    public int SAvengerStance1360LaserRightstance1_360LaserRight1Start;
    public int SAvengerStance1360LaserRightstance1_360LaserRight2Shot;
    public int SAvengerStance1360LaserRightstance1_360LaserRight2Idle;
    public int SAvengerStance1360LaserRightstance1_360LaserRight3End;
    public int SAvengerStance2JumpCloser1stance2_Jump1Start3;
    public int SAvengerStance2JumpCloser1stance2_Jump2Idle3;
    public int SAvengerStance2JumpCloser1stance2_Jump3End3;
    public int SAvengerStance2OverLoad2stance2_Overload2;
    public int SAvengerStance2JumpCloser2stance2_Jump1Start2;
    public int SAvengerStance2JumpCloser2stance2_Jump2Idle2;
    public int SAvengerStance2JumpCloser2stance2_Jump3End2;
    public int SAvengerStance2Guard2stance2_guard3End;
    public int SAvengerStance3FuryArena1stance3_360LaserLR1Start;
    public int SAvengerStance3FuryArena1stance3_360LaserLR2Shot;
    public int SAvengerStance3FuryArena1stance3_360LaserLR2Idle;
    public int SAvengerStance3FuryArena1stance3_360LaserLR3End;
    /// <summary>
    /// FuryArena 3, 4 and 2 are declared in that order, with trailing 2, 3 and none on their
    /// FuryArena steps, while FuryArena1 uses 360LaserLR.
    /// </summary>
    public int SAvengerStance3FuryArena3stance3_FuryArena1Start2;
    public int SAvengerStance3FuryArena3stance3_FuryArena2Idle2;
    public int SAvengerStance3FuryArena3stance3_FuryArena3End2;
    public int SAvengerStance3FuryArena4stance3_FuryArena1Start3;
    public int SAvengerStance3FuryArena4stance3_FuryArena2Idle3;
    public int SAvengerStance3FuryArena4stance3_FuryArena3End3;
    public int SAvengerStance3FuryArena2stance3_FuryArena1Start;
    public int SAvengerStance3FuryArena2stance3_FuryArena2Idle;
    public int SAvengerStance3FuryArena2stance3_FuryArena3End;
    public int SAvengerStance2Guard1stance2_guard2Idle;
    public int SAvengerStance3TeleportCenterstance3_TeleportCenter;
    public int SAvengerStance1GrenadeShotstance1_BlastShot1Start2;
    public int SAvengerStance1GrenadeShotstance1_BlastShot2Idle2;
    public int SAvengerStance1GrenadeShotstance1_BlastShot3End2;
    public int SAvengerStance1LaserShotstance1_LaserShot1Start;
    public int SAvengerStance1LaserShotstance1_LaserShot2Idle;
    public int SAvengerStance1LaserShotstance1_LaserShot3End;
    public int SAvengerStance1SwipeShot2stance1_SwipeShotInAlternate1Start;
    public int SAvengerStance1SwipeShot2stance1_SwipeShotInAlternate2Idle;
    public int SAvengerStance1SwipeShot2stance1_SwipeShotInAlternate3End;
    public int SAvengerStance1DashGrabstance1_dashGrab1Start;
    public int SAvengerStance1DashGrabstance1_dashGrab2Idle;
    public int SAvengerStance1DashGrabstance1_dashGrab3End;
    public int SAvengerStance1ParryCounterAttackBstance1_Parry4CounterAtkA;
    public int SAvengerStance1360Grenade1stance1_GrenadeShot3601Start;
    public int SAvengerStance1360Grenade1stance1_GrenadeShot3602Idle;
    public int SAvengerStance1360Grenade1stance1_GrenadeShot3603End;
    public int SAvengerStance1ShotGun360stance1_360LaserLeft1Start2;
    public int SAvengerStance1ShotGun360stance1_360LaserLeft2Idle2;
    public int SAvengerStance1ShotGun360stance1_360LaserLeft3End2;
    public int SAvengerStance2AngularComboCstance2_AngularComboC;
    public int SAvengerStance2DashAttackBstance2_DashAtkB;
    public int SAvengerStance2DashAttackCstance2_DashAtkC;
    public int SAvengerStance2SwipeComboCstance2_SwipeComboC;
    public int SAvengerStance2ParryCounterAttackDstance2_Parry4CounterAtkD;
    /// <summary>
    /// The ChainCrush fields are scattered: 1Start here, ChainCrushSwipe and 3End later, two 2Idle
    /// fields under ChainCrush2idle1, and a three-step CCM set with trailing 3.
    /// </summary>
    public int SAvengerStance2ChainCrush1Start1stance2_ChainCrush1Start;
    public int SAvengerStance1BlastShot2IdleAstance1_BlastShot2Idle;
    public int SAvengerStance1BlastShot2IdleBstance1_BlastShot2Idle3;
    public int SAvengerStance1DashQuickBackwardstance1_dashQuick4Backward;
    public int SAvengerStance1DashQuickLeftstance1_dashQuick2Left;
    public int SAvengerStance1DashQuickRightstance1_dashQuick3Right;
    public int SAvengerStance2DashQuickBackwardstance2_dashQuick4Backward;
    public int SAvengerStance2DashQuickLeftstance2_dashQuick2Left;
    public int SAvengerStance2DashQuickRightstance2_dashQuick3Right;
    public int SAvengerStance2AngularComboBstance2_AngularComboB;
    public int SAvengerStance2AngularComboAstance2_AngularComboA;
    public int SAvengerStance1ShotgunComboBstance1_ShotgunComboB;
    public int SAvengerStance2TauntDeathstance2_tauntDeath;
    public int SAvengerStance1TauntDeathstance1_tauntDeath;
    public int SAvengerStance3TauntDeathstance3_tauntDeath;
    public int SAvengerStance2TauntDownstance2_tauntDown;
    public int SAvengerStance2TauntUpstance2_tauntUp;
    public int SAvengerStance1TauntUpstance1_tauntUp;
    public int SAvengerStance1TauntDownstance1_tauntDown;
    public int SAvengerStance1TauntWelcomestance1_tauntWelcome;
    public int SAvengerStance1SwipeSlashAstance1_SwipeSlashA;
    public int SAvengerStance2SwipeComboAstance2_SwipeComboA;
    public int SAvengerStance2SwipeSlashBstance2_SwipeSlashB;
    public int SAvengerStance2ChainSwipeCCMstance2_ShockWave;
    public int SAvengerStance1ShotgunComboAstance1_ShotgunComboA;
    public int SAvengerStance1DashAttackAstance1_DashAtkA;
    public int SAvengerStance1LeftOutOfCornerstance1_dash2Left1Start2;
    public int SAvengerStance1LeftOutOfCornerstance1_dash2Left2Idle2;
    public int SAvengerStance1LeftOutOfCornerstance1_dash2Left3End2;
    public int SAvengerStance1RightOutOfCornerstance1_dash3Right1Start2;
    public int SAvengerStance1RightOutOfCornerstance1_dash3Right2Idle2;
    public int SAvengerStance1RightOutOfCornerstance1_dash3Right3End2;
    public int SAvengerStance2RightOutOfCornerstance2_dash3Right1Start;
    public int SAvengerStance2RightOutOfCornerstance2_dash3Right2Idle;
    public int SAvengerStance2RightOutOfCornerstance2_dash3Right3End;
    public int SAvengerStance2LeftOutOfCornerstance2_dash2Left1Start;
    public int SAvengerStance2LeftOutOfCornerstance2_dash2Left2Idle;
    public int SAvengerStance2LeftOutOfCornerstance2_dash2Left3End;
    public int SAvengerStance2ChainSwipe2stance2_ChainCrushSwipe;
    public int SAvengerStance2ChainCrush3End1stance2_ChainCrush3End;
    /// <summary>
    /// FuryCCM2 combo A to E carry the segments ComboA, ComboB, ComboBurst, ComboSwipe and
    /// ComboFinal, and FuryCCM1Start and FuryCCM3End sit under their own stems.
    /// </summary>
    public int SAvengerStance3FuryCCM2ComboAstance3_FuryCCM2ComboA;
    public int SAvengerStance3FuryCCM2ComboBstance3_FuryCCM2ComboB;
    public int SAvengerStance3FuryCCM2ComboCstance3_FuryCCM2ComboBurst;
    public int SAvengerStance3FuryCCM2ComboDstance3_FuryCCM2ComboSwipe;
    public int SAvengerStance3FuryCCM2ComboEstance3_FuryCCM2ComboFinal;
    public int SAvengerStance1LaserSwipestance1_SwipeShotOut1Start;
    public int SAvengerStance1LaserSwipestance1_SwipeShotOut2Idle;
    public int SAvengerStance1LaserSwipestance1_SwipeShotOut3End;
    public int SAvengerStance1180Grenadestance1_GrenadeShot1801Start;
    public int SAvengerStance1180Grenadestance1_GrenadeShot1802Idle;
    public int SAvengerStance1180Grenadestance1_GrenadeShot1803End;
    public int SAvengerStance2ChainCrush2idle1stance2_ChainCrush2Idle;
    public int SAvengerStance2ChainCrush2idle1stance2_ChainCrush2Idle2;
    public int SAvengerStance2ChainCrushCCMstance2_ChainCrush1Start3;
    public int SAvengerStance2ChainCrushCCMstance2_ChainCrush2Idle3;
    public int SAvengerStance2ChainCrushCCMstance2_ChainCrush3End3;
    public int SAvengerStance3FuryCCM3Endstance3_FuryCCM3End;
    public int SAvengerStance2ParryCounterAttackCstance2_Parry4CounterAtkC;
    public int SAvengerStance1ParryCounterAttackAstance1_Parry4CounterAtkB;
    public int SAvengerStance2DashShootRight1stance2_dash3Right1Start2;
    public int SAvengerStance2DashShootRight1stance2_dash3Right2Idle2;
    /// <summary>
    /// This is the last int field. Like the rest it holds 0 until written, and renaming or removing
    /// any of these fields breaks references to it at compile time, not at runtime.
    /// </summary>
    public int SAvengerStance2DashShootRight1stance2_dash3Right3End2;

    /// <summary>
    /// hashDict is static, so one table serves the whole HashManager type, apart from any
    /// instance's int fields. With no initializer it is null until assigned, and using it before
    /// then throws NullReferenceException. Its int keys accept field values directly; if two fields
    /// both hold 42, only one string can stand for 42, because Add throws ArgumentException on a
    /// repeated key while the indexer setter replaces the earlier string. Reading a missing key
    /// through the indexer throws KeyNotFoundException, while TryGetValue returns false instead.
    /// </summary>
    public static Dictionary<int, string> hashDict;
}
