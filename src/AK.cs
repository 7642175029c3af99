/// <summary>
/// Holds unsigned 32-bit identifiers as public static uint fields inside nested classes and has no
/// methods, so its only run-time work is setting those fields the first time a nested class is
/// touched. Callers reach a number by its full path, such as AK.EVENTS.PLAY or
/// AK.STATES.GAMESTATES.STATE.PAUSE, and pass it on to code outside this class. EVENTS,
/// GAME_PARAMETERS, BANKS, BUSSES and AUX_BUSSES are flat lists. STATES and SWITCHES hold one class
/// per group, and each such group pairs a GROUP number with an inner STATE or SWITCH class, so one
/// setting is described by two numbers taken from the same group. State and switch names that
/// repeat across groups also repeat the same number, so such a value only identifies something
/// together with its GROUP.
/// </summary>
public class AK
{
	/// <summary>
	/// Every entry is a plain static field, not a const, so its value is read when the code runs.
	/// It cannot be a case label in a switch statement, an attribute argument or a default
	/// parameter value. A PLAY_ entry and a STOP_ entry with the same suffix are two unrelated
	/// numbers, for example PLAY_LAW_MUSIC_ARENA 300707566 and STOP_LAW_MUSIC_ARENA 940981532, so
	/// neither can be worked out from the other.
	/// </summary>
	public class EVENTS
	{
		/// <summary>
		/// Numbers at or above 2147483648 do not fit in int. An unchecked cast of 4070592082 gives
		/// 4070592082 − 4294967296 = −224375214, and a checked cast throws OverflowException.
		/// Comparing this field with an int converts both sides to long, so an int holding
		/// −224375214 does not compare equal to it. Storage typed as uint or long keeps such values
		/// intact.
		/// </summary>
		public static uint MC_RANGED_IMPACT = 4070592082U;
		/// <summary>
		/// PAUSE_ALL here and RESUME_ALL near the end of this class are separate numbers,
		/// 3864097025 and 3679762312, not one value with a flag. Both sit above int.MaxValue, so as
		/// unchecked ints they read −430870271 and −615204984.
		/// </summary>
		public static uint PAUSE_ALL = 3864097025U;
		/// <summary>
		/// PAUSE_CUTSCENES 3345048811 and STOP_CUTSCENES 2014376323 differ from each other and from
		/// the STATES.CUTSCENES group number 3765803840. A cutscene-related value therefore has to
		/// come from the field that names the exact entry wanted.
		/// </summary>
		public static uint PAUSE_CUTSCENES = 3345048811U;
		/// <summary>
		/// At 1256202815 this value is below 2147483647 and survives a cast to int unchanged; only
		/// fields from 2147483648 upward turn negative. The short name is an entry of its own, with
		/// no numeric link to the longer names that begin with PLAY_.
		/// </summary>
		public static uint PLAY = 1256202815U;
		public static uint PLAY_AMB_FATHER_DOME_BIRD = 2787109551U;
		public static uint PLAY_AMB_RINGPASS = 1697311080U;
		/// <summary>
		/// The LOOP, OFF and STOP entries for 02 and the same three for 03 are six unrelated
		/// numbers. Changing 02 to 03 in the loop's name gives 1848011015 instead of 3677587542,
		/// which nothing could compute from the first.
		/// </summary>
		public static uint PLAY_AMB_SHELL_02_ROTATING_LOOP = 3677587542U;
		public static uint PLAY_AMB_SHELL_02_ROTATING_OFF = 646717083U;
		public static uint PLAY_AMB_SHELL_02_ROTATING_STOP = 1813715452U;
		public static uint PLAY_AMB_SHELL_03_ROTATING_LOOP = 1848011015U;
		public static uint PLAY_AMB_SHELL_03_ROTATING_OFF = 2747431796U;
		public static uint PLAY_AMB_SHELL_03_ROTATING_STOP = 287519917U;
		public static uint PLAY_ARMORFOLEY_V1 = 1209224604U;
		public static uint PLAY_ATTACKHEAVY = 2391757467U;
		public static uint PLAY_ATTACKLIGHT = 325099330U;
		public static uint PLAY_BEEFY_LASER = 1069755945U;
		public static uint PLAY_BIG_CAST = 75022554U;
		/// <summary>
		/// Numbered suffixes do not promise an order in the values. LASER1 to LASER3 happen to run
		/// 3386071005, 3386071006, 3386071007, yet PLAY_ENDING1_01 to _04 further down go
		/// 2008509690, 2008509689, 2008509688 and then 2008509695. A number must therefore be read
		/// from its own field, never derived from a neighbour.
		/// </summary>
		public static uint PLAY_BIG_LASER1 = 3386071005U;
		public static uint PLAY_BIG_LASER2 = 3386071006U;
		public static uint PLAY_BIG_LASER3 = 3386071007U;
		public static uint PLAY_BLADE_IMPACT = 994079653U;
		/// <summary>
		/// The _CUTSCENE form is its own entry: 3368227016 against 994079653 for the plain one. As
		/// an unchecked int it becomes 3368227016 − 4294967296 = −926740280.
		/// </summary>
		public static uint PLAY_BLADE_IMPACT_CUTSCENE = 3368227016U;
		public static uint PLAY_BLUEPATTERN = 3315002292U;
		public static uint PLAY_BODYFALL = 1500695173U;
		public static uint PLAY_BODYFALL_01 = 3067032225U;
		public static uint PLAY_BODYFALL_HEAVY = 2290296501U;
		public static uint PLAY_BODYFALL_HEAVY_01 = 75423569U;
		public static uint PLAY_BODYFALL_LIGHT = 1917401820U;
		public static uint PLAY_BODYFALL_LIGHT_01 = 311378818U;
		public static uint PLAY_BOMB_TIMER = 1279468652U;
		public static uint PLAY_BREATHINGHEAVY = 3421300261U;
		public static uint PLAY_BREATHINGLIGHT = 3872424108U;
		public static uint PLAY_BULLET_SPAWN = 3133388638U;
		public static uint PLAY_BULLET_TRAP_CAST_OFF = 3171956368U;
		public static uint PLAY_BULLET_TRAP_CAST_ON = 861052666U;
		/// <summary>
		/// CHALLENGER_ARENA has both a PLAY_ and a STOP_ entry (174149005 and 508548295). Many
		/// other PLAY_ names, such as PLAY_CHALLENGER_FIGHT01, have no STOP_ field with the same
		/// suffix, so pairing by name works only where both fields are present.
		/// </summary>
		public static uint PLAY_CHALLENGER_ARENA = 174149005U;
		public static uint PLAY_CHALLENGER_BIG_CHARGE_UP = 1542424331U;
		public static uint PLAY_CHALLENGER_BONUS04 = 675947881U;
		public static uint PLAY_CHALLENGER_BONUS04_A = 2249132829U;
		public static uint PLAY_CHALLENGER_BONUS04_B = 2249132830U;
		public static uint PLAY_CHALLENGER_BONUS04_C = 2249132831U;
		/// <summary>
		/// The letter suffixes of BONUS04 run 2249132829, 2249132830, 2249132831 for A to C but
		/// drop to 2249132824 for D. The next letter does not mean the next number.
		/// </summary>
		public static uint PLAY_CHALLENGER_BONUS04_D = 2249132824U;
		public static uint PLAY_CHALLENGER_BRIDGE_BIG_LAND = 59483444U;
		public static uint PLAY_CHALLENGER_BRIDGE_CHALLENGER_SWORD_SHEATH = 2571565657U;
		public static uint PLAY_CHALLENGER_BRIDGE_JUMP = 3855717482U;
		public static uint PLAY_CHALLENGER_BRIDGE_JUMP_2 = 2877542689U;
		public static uint PLAY_CHALLENGER_BRIDGE_LAND_2 = 51242506U;
		public static uint PLAY_CHALLENGER_BRIDGE_WEAPON_SPIN = 3964835917U;
		public static uint PLAY_CHALLENGER_BRIDGE_WEAPON_SPIN_2 = 437221002U;
		public static uint PLAY_CHALLENGER_CHARGE = 2879376732U;
		public static uint PLAY_CHALLENGER_DODGE = 2465268013U;
		public static uint PLAY_CHALLENGER_EFFORTHEAVY = 3562675295U;
		public static uint PLAY_CHALLENGER_EFFORTLIGHT = 3060026958U;
		public static uint PLAY_CHALLENGER_ENVIRONMENT = 1784471139U;
		public static uint PLAY_CHALLENGER_EXTRA = 548272362U;
		public static uint PLAY_CHALLENGER_EXTRATAUNTS01 = 2988851144U;
		public static uint PLAY_CHALLENGER_EXTRATAUNTS02 = 2988851147U;
		public static uint PLAY_CHALLENGER_EXTRATAUNTS03 = 2988851146U;
		public static uint PLAY_CHALLENGER_EXTRATAUNTS04 = 2988851149U;
		public static uint PLAY_CHALLENGER_EXTRATAUNTS05 = 2988851148U;
		public static uint PLAY_CHALLENGER_EXTRATAUNTS06_A = 716587719U;
		public static uint PLAY_CHALLENGER_FIGHT01 = 114347043U;
		public static uint PLAY_CHALLENGER_FIGHT02_A = 2217395532U;
		public static uint PLAY_CHALLENGER_FIGHT02_B = 2217395535U;
		public static uint PLAY_CHALLENGER_FIGHT03 = 114347041U;
		public static uint PLAY_CHALLENGER_FURY = 2912878500U;
		public static uint PLAY_CHALLENGER_GO = 2442351042U;
		public static uint PLAY_CHALLENGER_GRAB_FAIL_GET_HIT = 1812166854U;
		public static uint PLAY_CHALLENGER_GRAB_SUCCESS_LEAPTO_SWORD_CLASH = 31316448U;
		public static uint PLAY_CHALLENGER_GRAB_SUCCESS_SWORD_ESCAPE = 2755509310U;
		public static uint PLAY_CHALLENGER_GRAB_SUCCESS2_SWORD_ESCAPE_1 = 1498265384U;
		public static uint PLAY_CHALLENGER_GRAB_SUCCESS2_SWORD_ESCAPE_2 = 1498265387U;
		public static uint PLAY_CHALLENGER_GRAB_SUCCESS2_SWORD_ESCAPE_SUCCESS = 1107312900U;
		public static uint PLAY_CHALLENGER_HURTHEAVY = 689501844U;
		public static uint PLAY_CHALLENGER_HURTLIGHT = 1885751665U;
		public static uint PLAY_CHALLENGER_INTRO_MASTER = 323592455U;
		public static uint PLAY_CHALLENGER_JUMP = 2468048652U;
		public static uint PLAY_CHALLENGER_LAUGH = 1575289771U;
		public static uint PLAY_CHALLENGER_OAR1 = 2976466331U;
		public static uint PLAY_CHALLENGER_OAR2 = 2976466328U;
		public static uint PLAY_CHALLENGER_OUTRO_MASTER = 2582847650U;
		public static uint PLAY_CHALLENGER_OUTRO01_A = 1105928160U;
		public static uint PLAY_CHALLENGER_OUTRO01_B = 1105928163U;
		public static uint PLAY_CHALLENGER_OUTRO02 = 736421423U;
		public static uint PLAY_CHALLENGER_OUTRO03_A = 2179989774U;
		public static uint PLAY_CHALLENGER_OUTRO03_B = 2179989773U;
		public static uint PLAY_CHALLENGER_OUTRO04 = 736421417U;
		public static uint PLAY_CHALLENGER_OUTRO05 = 736421416U;
		public static uint PLAY_CHALLENGER_OUTRO06 = 736421419U;
		public static uint PLAY_CHALLENGER_PATH = 1309483925U;
		public static uint PLAY_CHALLENGER_PATH01_A = 2488589296U;
		public static uint PLAY_CHALLENGER_PATH01_B = 2488589299U;
		public static uint PLAY_CHALLENGER_PATH01_C = 2488589298U;
		public static uint PLAY_CHALLENGER_PATH02_A = 2489030455U;
		public static uint PLAY_CHALLENGER_PATH02_B = 2489030452U;
		public static uint PLAY_CHALLENGER_PATH03_A = 3562650910U;
		public static uint PLAY_CHALLENGER_PATH03_B = 3562650909U;
		public static uint PLAY_CHALLENGER_PATH03_C = 3562650908U;
		public static uint PLAY_CHALLENGER_PATH04_A = 2488044717U;
		public static uint PLAY_CHALLENGER_PATH04_B = 2488044718U;
		public static uint PLAY_CHALLENGER_PATH05_A = 2487897684U;
		public static uint PLAY_CHALLENGER_PATH05_B = 2487897687U;
		public static uint PLAY_CHALLENGER_PATH06_A = 2488442011U;
		public static uint PLAY_CHALLENGER_PATH06_B = 2488442008U;
		public static uint PLAY_CHALLENGER_PHASE_CHANGE1_LEAP_UP = 2981322530U;
		public static uint PLAY_CHALLENGER_POST_PATH = 646158592U;
		public static uint PLAY_CHALLENGER_SHORTTAUNTS01 = 2373865868U;
		public static uint PLAY_CHALLENGER_SHORTTAUNTS02 = 2373865871U;
		public static uint PLAY_CHALLENGER_SHORTTAUNTS03 = 2373865870U;
		public static uint PLAY_CHALLENGER_SHORTTAUNTS04 = 2373865865U;
		public static uint PLAY_CHALLENGER_SHORTTAUNTS05 = 2373865864U;
		public static uint PLAY_CHALLENGER_SHORTTAUNTS06 = 2373865867U;
		public static uint PLAY_CHALLENGER_SWORD1 = 3559065920U;
		public static uint PLAY_CHALLENGER_SWORD2 = 3559065923U;
		public static uint PLAY_CHALLENGER_TRANSITION1 = 1206375674U;
		public static uint PLAY_CHALLENGER_TRANSITION2 = 1206375673U;
		public static uint PLAY_CHALLENGER_WAITING = 1504788973U;
		public static uint PLAY_CHOICE_UI_HOLD = 3353819720U;
		public static uint PLAY_CHOICE_UI_SELECT = 3351576607U;
		public static uint PLAY_CLAWS_CUTSCENE = 3554087713U;
		public static uint PLAY_CLAWS_HIT = 2209796672U;
		public static uint PLAY_CLUSTER_MEDIUM_BULLET_CAST = 1337254041U;
		public static uint PLAY_CLUSTER_MEDIUM_BULLET_DESTROY = 1091856178U;
		public static uint PLAY_CLUSTER_MEDIUM_BULLET_IMPACT = 300294226U;
		public static uint PLAY_CLUSTER_MEDIUM_BULLET_VANISH = 1493283001U;
		public static uint PLAY_CROSSBOW_SHOT = 2015038357U;
		public static uint PLAY_CUTSCENE_LAW_INTRO_CHARGESTICK = 2309019917U;
		public static uint PLAY_CUTSCENE_LAW_INTRO_SHIELD = 3734387764U;
		public static uint PLAY_CUTSCENE_LAW_INTRO_ZOOMBACK = 1027374431U;
		public static uint PLAY_CUTSCENE_LAW_OUTRO_EXECUTE = 2680162651U;
		public static uint PLAY_CUTSCENE_LAW_OUTRO_HAND = 3453270525U;
		public static uint PLAY_CUTSCENE_LAW_OUTRO_SWORDOUT = 830532683U;
		public static uint PLAY_CYBERBAIT_ALARM_LOOP = 2314811612U;
		public static uint PLAY_CYBERBAIT_ATTACK = 3707581484U;
		public static uint PLAY_CYBERBAITS_ACTIVATION = 3924745539U;
		public static uint PLAY_CYBERBAITS_DESACTIVATION = 3163890485U;
		public static uint PLAY_DESTROY_EARTH = 910862653U;
		public static uint PLAY_DIVEIN_CAST = 1661301673U;
		public static uint PLAY_DOME_AMBIANCE = 1427845794U;
		public static uint PLAY_DROID_CHARGE = 3762199063U;
		public static uint PLAY_DROID_CHATTER = 3779611638U;
		public static uint PLAY_DROID_SCANNER = 483934115U;
		public static uint PLAY_DRONE_DESTROY = 228784831U;
		public static uint PLAY_ENDING1_01 = 2008509690U;
		public static uint PLAY_ENDING1_02 = 2008509689U;
		public static uint PLAY_ENDING1_03 = 2008509688U;
		public static uint PLAY_ENDING1_04 = 2008509695U;
		public static uint PLAY_ENDING1_05 = 2008509694U;
		public static uint PLAY_ENDING1_06 = 2008509693U;
		public static uint PLAY_ENDING1_OUTRO_01 = 4270415586U;
		public static uint PLAY_ENDING1_OUTRO_02 = 4270415585U;
		public static uint PLAY_ENDING2_00 = 1196491738U;
		public static uint PLAY_ENDING2_01 = 1196491739U;
		/// <summary>
		/// The double underscore is part of the name. PLAY_ENDING2_01__A, __B and __C exist but
		/// PLAY_ENDING2_01_A does not, so writing it with one underscore is a compile error rather
		/// than a lookup of some other value.
		/// </summary>
		public static uint PLAY_ENDING2_01__A = 64604446U;
		public static uint PLAY_ENDING2_01__B = 64604445U;
		public static uint PLAY_ENDING2_01__C = 64604444U;
		public static uint PLAY_ENDING2_OUTRO_01 = 2157295331U;
		public static uint PLAY_EPILOGUE_TOWER01 = 561489685U;
		public static uint PLAY_EPILOGUE_TOWER02 = 561489686U;
		public static uint PLAY_EPILOGUE_VOICE01_A = 3528601028U;
		public static uint PLAY_EPILOGUE_VOICE01_B = 3528601031U;
		public static uint PLAY_EPILOGUE_VOICE01_C = 3528601030U;
		public static uint PLAY_EPILOGUE_VOICE02 = 753910123U;
		public static uint PLAY_EPILOGUE_VOICE03 = 753910122U;
		public static uint PLAY_EPILOGUE_VOICE04 = 753910125U;
		public static uint PLAY_FATHER_ANGULAR_PROJ_GENERIC = 552538573U;
		/// <summary>
		/// The three short ARMOR_FOLEY numbers count down (5876434, 5876433, 5876432), while the
		/// five LONG ones below count up from 2379025713 to 2379025717. The direction of a numbered
		/// run cannot be assumed either.
		/// </summary>
		public static uint PLAY_FATHER_ARMOR_FOLEY_01 = 5876434U;
		public static uint PLAY_FATHER_ARMOR_FOLEY_02 = 5876433U;
		public static uint PLAY_FATHER_ARMOR_FOLEY_03 = 5876432U;
		public static uint PLAY_FATHER_ARMOR_FOLEY_LONG_01 = 2379025713U;
		public static uint PLAY_FATHER_ARMOR_FOLEY_LONG_02 = 2379025714U;
		public static uint PLAY_FATHER_ARMOR_FOLEY_LONG_03 = 2379025715U;
		public static uint PLAY_FATHER_ARMOR_FOLEY_LONG_04 = 2379025716U;
		public static uint PLAY_FATHER_ARMOR_FOLEY_LONG_05 = 2379025717U;
		public static uint PLAY_FATHER_ARMORFOLEY = 1753159157U;
		public static uint PLAY_FATHER_ARMORFOLEY_02 = 1079307154U;
		public static uint PLAY_FATHER_ATTACK_HEAVY = 3306231603U;
		public static uint PLAY_FATHER_ATTACK_LIGHT = 6172074U;
		public static uint PLAY_FATHER_BONUS = 3458871368U;
		public static uint PLAY_FATHER_BREATH_LIGHT = 2212385648U;
		public static uint PLAY_FATHER_BREATHINGHEAVY = 2070380376U;
		public static uint PLAY_FATHER_CHANGEPHASE_S1_STANDUP_DIRT = 2903058619U;
		public static uint PLAY_FATHER_CHANGESTANCE_ARMORMOVEMENT = 1496744284U;
		public static uint PLAY_FATHER_CHANGESTANCE_ARMORSTEP_01 = 1493134773U;
		public static uint PLAY_FATHER_CHANGESTANCE_ARMORSTEP_02 = 1493134774U;
		public static uint PLAY_FATHER_CHANGESTANCE_ARMORSTEP_03 = 1493134775U;
		public static uint PLAY_FATHER_CHANGESTANCE_ARMORSTEP_04 = 1493134768U;
		public static uint PLAY_FATHER_CHANGESTANCE_FATHERPUNCH_01 = 352990390U;
		public static uint PLAY_FATHER_CHANGESTANCE_FATHERPUNCH_02 = 352990389U;
		public static uint PLAY_FATHER_CHANGESTANCE_FATHERPUNCH_03 = 352990388U;
		public static uint PLAY_FATHER_CHANGESTANCE_FATHERPUNCH_04 = 352990387U;
		public static uint PLAY_FATHER_CHANGESTANCE_GRABSWORD = 830454715U;
		public static uint PLAY_FATHER_CHANGESTANCE_HEADMOVEMENT = 2603481731U;
		public static uint PLAY_FATHER_CHANGESTANCE_HELMETWHOOSH = 3785406351U;
		public static uint PLAY_FATHER_CHANGESTANCE_KNEEDOWN = 2307202707U;
		public static uint PLAY_FATHER_CHANGESTANCE_SHIELDIMPACT = 2004170255U;
		public static uint PLAY_FATHER_CHANGESTANCE_SHIELDWHOOSH = 2199821775U;
		public static uint PLAY_FATHER_CHANGESTANCE_SWORDSTABEARTH = 3715339823U;
		public static uint PLAY_FATHER_CHANGESTANCE_SWORDUNSTAB = 2668643336U;
		public static uint PLAY_FATHER_CHARGE = 1199873335U;
		public static uint PLAY_FATHER_DEAD_A = 84559013U;
		public static uint PLAY_FATHER_DEAD_B = 84559014U;
		public static uint PLAY_FATHER_DEAD_C = 84559015U;
		public static uint PLAY_FATHER_DODGE = 4059716044U;
		public static uint PLAY_FATHER_EFFORT_HEAVY = 1023552865U;
		public static uint PLAY_FATHER_EFFORT_LIGHT = 3410177296U;
		public static uint PLAY_FATHER_ENERGY_AOE_LOOP_01 = 586037106U;
		public static uint PLAY_FATHER_ENERGY_WAVE_LONG_01 = 3697712852U;
		/// <summary>
		/// Code must use this exact spelling, ENVIRONEMENT, which the STOP_ entry with the same
		/// suffix shares. Any other spelling fails to compile.
		/// </summary>
		public static uint PLAY_FATHER_ENVIRONEMENT = 501176835U;
		public static uint PLAY_FATHER_EXTRATAUNTS1_A = 1994263781U;
		public static uint PLAY_FATHER_EXTRATAUNTS1_B = 1994263782U;
		public static uint PLAY_FATHER_EXTRATAUNTS1_C = 1994263783U;
		public static uint PLAY_FATHER_EXTRATAUNTS3_A = 920790163U;
		public static uint PLAY_FATHER_EXTRATAUNTS4 = 1668196708U;
		public static uint PLAY_FATHER_EXTRATAUNTS5 = 1668196709U;
		public static uint PLAY_FATHER_EXTRATAUNTS6 = 1668196710U;
		public static uint PLAY_FATHER_EXTRATAUNTS7 = 1668196711U;
		public static uint PLAY_FATHER_FIGHT = 3547186639U;
		public static uint PLAY_FATHER_FIGHT01_A = 2702968726U;
		public static uint PLAY_FATHER_FIGHT01_B = 2702968725U;
		public static uint PLAY_FATHER_FIGHT02 = 1575543077U;
		public static uint PLAY_FATHER_FIGHT03_A = 3776442344U;
		public static uint PLAY_FATHER_FIGHT03_B = 3776442347U;
		public static uint PLAY_FATHER_FIGHT03_C = 3776442346U;
		public static uint PLAY_FATHER_FURY = 1814172183U;
		public static uint PLAY_FATHER_GO = 1582451221U;
		public static uint PLAY_FATHER_GRAB_PUNCH_01 = 2872739818U;
		public static uint PLAY_FATHER_HITSLASH = 1472257313U;
		public static uint PLAY_FATHER_HURT_HEAVY = 4245867748U;
		public static uint PLAY_FATHER_HURT_LIGHT = 1259679585U;
		public static uint PLAY_FATHER_INTRO_MASTER = 3385719020U;
		public static uint PLAY_FATHER_JUMP = 1539781707U;
		public static uint PLAY_FATHER_LAUGH = 1858451446U;
		public static uint PLAY_FATHER_MASTERAOE_CAST = 332795636U;
		public static uint PLAY_FATHER_MC_DRAW_WEAPON = 2598364915U;
		public static uint PLAY_FATHER_OUTRO_MASTER = 3163890701U;
		public static uint PLAY_FATHER_PATH = 341158806U;
		public static uint PLAY_FATHER_PATH02 = 3054814052U;
		public static uint PLAY_FATHER_PATH03_A = 3110842497U;
		public static uint PLAY_FATHER_PATH03_B = 3110842498U;
		public static uint PLAY_FATHER_PATH03A_A = 2743254814U;
		public static uint PLAY_FATHER_PATH03A_B = 2743254813U;
		public static uint PLAY_FATHER_PATH03A_C = 2743254812U;
		public static uint PLAY_FATHER_PATH03A_D = 2743254811U;
		public static uint PLAY_FATHER_PATH03A_E = 2743254810U;
		public static uint PLAY_FATHER_PATH03B_A = 2743107721U;
		public static uint PLAY_FATHER_PATH03B_B = 2743107722U;
		public static uint PLAY_FATHER_PATH03B_C = 2743107723U;
		public static uint PLAY_FATHER_PATH03C = 128948124U;
		public static uint PLAY_FATHER_PATH03D_A = 1669045915U;
		public static uint PLAY_FATHER_PATH03D_B = 1669045912U;
		public static uint PLAY_FATHER_PATH04 = 3054814050U;
		public static uint PLAY_FATHER_PATH05 = 3054814051U;
		public static uint PLAY_FATHER_PATH06 = 3054814048U;
		public static uint PLAY_FATHER_PATH07 = 3054814049U;
		public static uint PLAY_FATHER_POST_FIGHT_PATH = 2314561240U;
		public static uint PLAY_FATHER_PROJECTILE_01 = 2716240656U;
		public static uint PLAY_FATHER_PROJECTILE_02 = 2716240659U;
		public static uint PLAY_FATHER_PROJECTILE_LASER_01 = 2716357224U;
		/// <summary>
		/// PUNCH_1 to PUNCH_4 ascend from 426839377 to 426839380, while CHANGESTANCE_FATHERPUNCH_01
		/// to _04 above descend from 352990390 to 352990387. The two sets have different names and
		/// unrelated numbers.
		/// </summary>
		public static uint PLAY_FATHER_PUNCH_1 = 426839377U;
		public static uint PLAY_FATHER_PUNCH_2 = 426839378U;
		public static uint PLAY_FATHER_PUNCH_3 = 426839379U;
		public static uint PLAY_FATHER_PUNCH_4 = 426839380U;
		public static uint PLAY_FATHER_SHIELD_ACTIVATION = 271673459U;
		public static uint PLAY_FATHER_SHIELD_IMPACT = 2847099321U;
		public static uint PLAY_FATHER_SHOCKWAVE_CAST_V1 = 3952336082U;
		public static uint PLAY_FATHER_SHOCKWAVE_CAST_V1_OLD = 2906098180U;
		public static uint PLAY_FATHER_SHORTTAUNTS01 = 1981280789U;
		public static uint PLAY_FATHER_SHORTTAUNTS02 = 1981280790U;
		public static uint PLAY_FATHER_SHORTTAUNTS03 = 1981280791U;
		public static uint PLAY_FATHER_SHORTTAUNTS04 = 1981280784U;
		public static uint PLAY_FATHER_SHORTTAUNTS05 = 1981280785U;
		/// <summary>
		/// STANCE1 2622488448 and STANCE2 2622488451 here are not the numbers of
		/// STATES.FATHERSTANCE.STATE.STANCE1 and STANCE2 (39725866 and 39725865). An event number
		/// cannot stand in for the state of the same name.
		/// </summary>
		public static uint PLAY_FATHER_STANCE1 = 2622488448U;
		public static uint PLAY_FATHER_STANCE1BIS = 3188265486U;
		public static uint PLAY_FATHER_STANCE2 = 2622488451U;
		public static uint PLAY_FATHER_SWORD_BEAM_CHARGE_01 = 3251230431U;
		public static uint PLAY_FATHER_SWORD_BEAM_SHOT_01 = 605190427U;
		public static uint PLAY_FATHER_SWORD_FALL_DEATH_01 = 340640729U;
		public static uint PLAY_FATHER_SWORD_IMPACT = 151860263U;
		public static uint PLAY_FATHER_SWORD_LAST_SHEATH_01 = 1967451075U;
		public static uint PLAY_FATHER_SWORD_LAST_SHEATH_02 = 1967451072U;
		public static uint PLAY_FATHER_SWORD_LASTHIT = 2948080928U;
		public static uint PLAY_FATHER_SWORD_SPECIAL_WHOOSH = 3114662555U;
		public static uint PLAY_FATHER_SWORD_TAKE_01 = 2492798090U;
		public static uint PLAY_FATHER_WAITING_A = 3558902080U;
		public static uint PLAY_FATHER_WAITING_B = 3558902083U;
		public static uint PLAY_FATHER_WALK_CUTSCENE = 528877767U;
		public static uint PLAY_FATHER_WALK_RUNSTEP = 3310660532U;
		public static uint PLAY_FATHER_WALK_STEP = 152112297U;
		public static uint PLAY_FEET_LIBERATION_01 = 1985197760U;
		public static uint PLAY_FINALHIT_SLIDEGROUND_01 = 728748028U;
		public static uint PLAY_FLAGSTONE_ACTIVATION = 3265908186U;
		public static uint PLAY_FLAGSTONE_DESACTIVATION = 3062963554U;
		public static uint PLAY_FOLEY_MC = 2969972310U;
		public static uint PLAY_FOOTSTEP_MC_WALK_DIRT = 3804674811U;
		/// <summary>
		/// The footstep events are distinct from the numbers under SWITCHES.FOOTSTEP.
		/// PLAY_FOOTSTEP_WALK is 2256727140 while the WALK switch is 2108779966, so one cannot be
		/// passed where the other is expected.
		/// </summary>
		public static uint PLAY_FOOTSTEP_WALK = 2256727140U;
		public static uint PLAY_FOOTSTEP_WALK_CUTSCENE = 2349450191U;
		public static uint PLAY_FOOTSTEP_WALK_CUTSCENE_DIRT = 2138155081U;
		public static uint PLAY_FOOTSTEP_WALK_DIRT = 791849932U;
		public static uint PLAY_FOOTSTEPRUN = 3085342747U;
		public static uint PLAY_FOOTSTEPS_KID = 2985052310U;
		public static uint PLAY_FREEWORLD_DAUGHTER_MASTER = 4128819408U;
		public static uint PLAY_FREEWORLD_DOOR_OPEN_01 = 3904969124U;
		public static uint PLAY_FREEWORLD_ENVIRONMENT = 2075020118U;
		public static uint PLAY_FREEWORLD_TAKEOFF_MASTER = 2023707406U;
		public static uint PLAY_FREEZE_TIME_CAST = 797559573U;
		public static uint PLAY_GAME_INTRO_MASTER = 2503764300U;
		public static uint PLAY_GAMEINTRO_PATH01_A = 444978521U;
		public static uint PLAY_GAMEINTRO_PATH01_B = 444978522U;
		public static uint PLAY_GAMEINTRO_PATH02_A = 3666325358U;
		public static uint PLAY_GAMEINTRO_PATH02_B = 3666325357U;
		public static uint PLAY_GAMEINTRO_PATH03_A = 3666472391U;
		public static uint PLAY_GAMEINTRO_PATH03_B = 3666472388U;
		public static uint PLAY_GAMEINTRO_PATH04 = 3531158216U;
		public static uint PLAY_GAMEINTRO_PATH05_A = 444286909U;
		public static uint PLAY_GAMEINTRO_PATH05_B = 444286910U;
		public static uint PLAY_GAMEINTRO_PATH06_A = 444433938U;
		public static uint PLAY_GAMEINTRO_PATH06_B = 444433937U;
		public static uint PLAY_GAMEINTRO_PATH07_A = 3665883947U;
		public static uint PLAY_GAMEINTRO_PATH07_B = 3665883944U;
		public static uint PLAY_GAMEINTRO_PATH08 = 3531158212U;
		public static uint PLAY_GAMEINTRO_PATH09 = 3531158213U;
		public static uint PLAY_GAMEINTRO_PATH10 = 3547935935U;
		public static uint PLAY_GAMEINTRO_PATH11 = 3547935934U;
		public static uint PLAY_GAMEINTRO_PATH12_A = 1213412201U;
		public static uint PLAY_GAMEINTRO_PATH12_B = 1213412202U;
		public static uint PLAY_GARDEN_AMBIENCE = 1551358484U;
		public static uint PLAY_GENERIC_GROUNDWAVE_PREPA = 2457604737U;
		public static uint PLAY_GRAB_ARM = 2075199155U;
		public static uint PLAY_GRAB_ARM_LIGHT = 2150727746U;
		public static uint PLAY_GRAB_FAIL_UI = 2432359556U;
		public static uint PLAY_GRAB_SUCCESS_UI = 2625241453U;
		public static uint PLAY_GROUND_WAVE = 2055361969U;
		public static uint PLAY_GROUND_WAVE_CAST = 1753071593U;
		public static uint PLAY_GROUND_WAVE_CAST_01 = 148147221U;
		public static uint PLAY_GROUND_WAVE_IMPACT = 3155427682U;
		/// <summary>
		/// Three different numbers carry GUN_CHARGE in their names: PLAY_GUN_CHARGE 3288625535,
		/// STOP_GUN_CHARGE 2514937773 and GAME_PARAMETERS.GUN_CHARGE 1228982696. Which one is meant
		/// depends on the class it is taken from, not on the suffix.
		/// </summary>
		public static uint PLAY_GUN_CHARGE = 3288625535U;
		public static uint PLAY_GUN_CHARGE_MAX = 742257944U;
		public static uint PLAY_GUN_SHOT_GRABFATHER = 639124050U;
		public static uint PLAY_GUNSHOT_CAST = 253023030U;
		public static uint PLAY_GUNSHOT_CHARGED_CAST = 3686781985U;
		public static uint PLAY_GUNSHOT_CHARGED_VANISH = 2975090033U;
		public static uint PLAY_GUNSHOT_POWER = 3986160886U;
		public static uint PLAY_GUNSHOT_VANISH = 2978507538U;
		public static uint PLAY_HAND_BEND_01 = 2530862857U;
		public static uint PLAY_HEAD_IMPACT = 3119274117U;
		public static uint PLAY_HEAD_IMPACT_01 = 2360724641U;
		public static uint PLAY_HEAD_KICK = 2178344621U;
		public static uint PLAY_HEADBEAM = 1646541925U;
		public static uint PLAY_HEADCHARGE = 3719747524U;
		public static uint PLAY_HEADCHARGE_WHEELS = 2459005451U;
		/// <summary>
		/// HEADSHOT_01 to _07 step down by one from 2330545590 to 2330545584, then _08 and _09 jump
		/// to 2330545599 and 2330545598. Adding a counter to the first value would land on the
		/// wrong numbers from _08 on.
		/// </summary>
		public static uint PLAY_HEADSHOT_01 = 2330545590U;
		public static uint PLAY_HEADSHOT_02 = 2330545589U;
		public static uint PLAY_HEADSHOT_03 = 2330545588U;
		public static uint PLAY_HEADSHOT_04 = 2330545587U;
		public static uint PLAY_HEADSHOT_05 = 2330545586U;
		public static uint PLAY_HEADSHOT_06 = 2330545585U;
		public static uint PLAY_HEADSHOT_07 = 2330545584U;
		public static uint PLAY_HEADSHOT_08 = 2330545599U;
		public static uint PLAY_HEADSHOT_09 = 2330545598U;
		public static uint PLAY_HEADSHOT_CHARGE = 2741946323U;
		public static uint PLAY_HEAL = 2639148008U;
		public static uint PLAY_HORN_ARENA = 2344802225U;
		public static uint PLAY_HORN_ATTACKHEAVY = 876259437U;
		public static uint PLAY_HORN_ATTACKLIGHT = 2448461188U;
		public static uint PLAY_HORN_BREATHINGHEAVY = 3715560059U;
		public static uint PLAY_HORN_BREATHINGLIGHT = 2073359138U;
		public static uint PLAY_HORN_CHARGE = 1955440008U;
		public static uint PLAY_HORN_DODGE = 1175994489U;
		public static uint PLAY_HORN_EFFORTHEAVY = 2602598027U;
		public static uint PLAY_HORN_EFFORTLIGHT = 977180818U;
		public static uint PLAY_HORN_ENVIRONMENT = 2687123119U;
		public static uint PLAY_HORN_EXTRATAUNTS1_A = 268890510U;
		public static uint PLAY_HORN_EXTRATAUNTS2 = 3663807149U;
		public static uint PLAY_HORN_EXTRATAUNTS3 = 3663807148U;
		public static uint PLAY_HORN_EXTRATAUNTS4 = 3663807147U;
		public static uint PLAY_HORN_EXTRATAUNTS5 = 3663807146U;
		public static uint PLAY_HORN_FIGHT01 = 3678019215U;
		public static uint PLAY_HORN_FIGHT02 = 3678019212U;
		public static uint PLAY_HORN_FIGHT03 = 3678019213U;
		public static uint PLAY_HORN_FIGHT04 = 3678019210U;
		public static uint PLAY_HORN_FIGHT05 = 3678019211U;
		public static uint PLAY_HORN_GO = 1732083054U;
		public static uint PLAY_HORN_HURTHEAVY = 4288448760U;
		public static uint PLAY_HORN_HURTLIGHT = 2848599389U;
		public static uint PLAY_HORN_IGS_DEVICE_MASTER = 1149497621U;
		public static uint PLAY_HORN_INTRO_MASTER = 830533083U;
		public static uint PLAY_HORN_JUMP = 214828088U;
		public static uint PLAY_HORN_LAUGH = 1782876375U;
		public static uint PLAY_HORN_OUTRO_MASTER = 4220017294U;
		public static uint PLAY_HORN_OUTRO01 = 4182700576U;
		public static uint PLAY_HORN_OUTRO02_A = 604783955U;
		public static uint PLAY_HORN_OUTRO02_B = 604783952U;
		public static uint PLAY_HORN_PATH = 3344727897U;
		public static uint PLAY_HORN_PATH01 = 508739200U;
		public static uint PLAY_HORN_PATH02_A = 4206942451U;
		public static uint PLAY_HORN_PATH02_B = 4206942448U;
		public static uint PLAY_HORN_PATH03_A = 4206795162U;
		public static uint PLAY_HORN_PATH03_B = 4206795161U;
		public static uint PLAY_HORN_PATH03_C = 4206795160U;
		public static uint PLAY_HORN_PATH03_D = 4206795167U;
		public static uint PLAY_HORN_PATH03_E = 4206795166U;
		public static uint PLAY_HORN_PATH04 = 508739205U;
		public static uint PLAY_HORN_PATH06_A = 3133866319U;
		public static uint PLAY_HORN_PATH06_B = 3133866316U;
		public static uint PLAY_HORN_PATH07 = 508739206U;
		public static uint PLAY_HORN_POST_FIGHT_PATH = 1985046137U;
		public static uint PLAY_HORN_SHORTTAUNTS01 = 3653586064U;
		public static uint PLAY_HORN_SHORTTAUNTS02 = 3653586067U;
		public static uint PLAY_HORN_SHORTTAUNTS04 = 3653586069U;
		public static uint PLAY_HORN_SHORTTAUNTS05 = 3653586068U;
		public static uint PLAY_HORN_SHORTTAUNTS06 = 3653586071U;
		public static uint PLAY_HORN_SHORTTAUNTS07 = 3653586070U;
		public static uint PLAY_ICONIC_WARNING_PARRYABLE = 2235226643U;
		public static uint PLAY_IMPACT_MELEE = 881336149U;
		public static uint PLAY_IMPACT_MELEE_LAW = 3724720408U;
		public static uint PLAY_IMPACT_RANGE = 3445906818U;
		public static uint PLAY_IMPACT_RANGE_CHARGED = 643925119U;
		public static uint PLAY_IMPACT_SCYTHE = 1319830275U;
		public static uint PLAY_IMPACT_TEST = 3600790123U;
		public static uint PLAY_JET_THRUST = 3891228176U;
		public static uint PLAY_LAKE_AMBIENT = 1191709622U;
		public static uint PLAY_LASER_LOW_VOLUME = 3795970177U;
		public static uint PLAY_LAW_ATTACK_HEAVY = 1420003921U;
		public static uint PLAY_LAW_ATTACK_LIGHT = 90121632U;
		public static uint PLAY_LAW_BFR_FURY1 = 895884125U;
		public static uint PLAY_LAW_BFR_FURY2 = 895884126U;
		public static uint PLAY_LAW_BODYFALL = 2957074966U;
		public static uint PLAY_LAW_BONUS01 = 4281312115U;
		public static uint PLAY_LAW_BONUS02_A = 72155900U;
		public static uint PLAY_LAW_BONUS02_B = 72155903U;
		public static uint PLAY_LAW_BONUS03_A = 1146070421U;
		public static uint PLAY_LAW_BONUS03_B = 1146070422U;
		public static uint PLAY_LAW_BONUS04 = 4281312118U;
		/// <summary>
		/// LAW_BONUS04 (4281312118) and LAW_BONUS04_CUT (1201439759) are separate entries, and the
		/// _CUT number cannot be reached from the base number.
		/// </summary>
		public static uint PLAY_LAW_BONUS04_CUT = 1201439759U;
		public static uint PLAY_LAW_BONUS05_A = 73288671U;
		public static uint PLAY_LAW_BONUS05_B = 73288668U;
		public static uint PLAY_LAW_BONUS06 = 4281312116U;
		public static uint PLAY_LAW_CHANGE_HEAD = 1463444558U;
		public static uint PLAY_LAW_CHARGE = 1905632657U;
		public static uint PLAY_LAW_DASH = 1155243285U;
		public static uint PLAY_LAW_DODGE = 221772830U;
		public static uint PLAY_LAW_EFFORT_HEAVY = 3930265015U;
		public static uint PLAY_LAW_EFFORT_LIGHT = 2316984374U;
		public static uint PLAY_LAW_ENDCCM01 = 3371105114U;
		public static uint PLAY_LAW_ENDCCM02 = 3371105113U;
		public static uint PLAY_LAW_ENDCCM03 = 3371105112U;
		public static uint PLAY_LAW_ENDTUTO01 = 2683744755U;
		public static uint PLAY_LAW_ENDTUTO02 = 2683744752U;
		public static uint PLAY_LAW_ENDTUTO03 = 2683744753U;
		public static uint PLAY_LAW_ENV_LIGHTNING_SCRIPT = 2830750321U;
		/// <summary>
		/// LIGTHNINGSTRIKEFLASH is spelled this way in both the LAW_ENV_ and the LAW_ forms and in
		/// their STOP_ entries. The four fields carry four different numbers: 3872649979,
		/// 2076166003, 3663385209 and 3109034805.
		/// </summary>
		public static uint PLAY_LAW_ENV_LIGTHNINGSTRIKEFLASH = 3872649979U;
		public static uint PLAY_LAW_ENV_RAIN_GROUNDLOOP1 = 1813595386U;
		public static uint PLAY_LAW_ENV_RAIN_GROUNDLOOP2 = 1813595385U;
		public static uint PLAY_LAW_ENV_RAIN_GROUNDLOOP3 = 1813595384U;
		public static uint PLAY_LAW_ENV_RAIN_LOOP = 3299857896U;
		public static uint PLAY_LAW_ENV_RTPC_TRIGGER_EXT = 44124433U;
		public static uint PLAY_LAW_ENV_RTPC_TRIGGER_INT = 3970675819U;
		public static uint PLAY_LAW_ENV_THUNDER = 2876125193U;
		public static uint PLAY_LAW_ENV_THUNDER_STRIKE_SYNC = 3297773828U;
		public static uint PLAY_LAW_ENV_WIND_AIR_ONESHOTS = 3066907174U;
		public static uint PLAY_LAW_ENV_WIND_DUST_ONESHOTS = 3278052050U;
		public static uint PLAY_LAW_ENV_WIND_LOOP = 2631670644U;
		public static uint PLAY_LAW_EXTRA = 1532102293U;
		public static uint PLAY_LAW_EXTRATAUNTS2 = 2861696336U;
		public static uint PLAY_LAW_EXTRATAUNTS3 = 2861696337U;
		public static uint PLAY_LAW_EXTRATAUNTS4 = 2861696342U;
		public static uint PLAY_LAW_EXTRATAUNTS5 = 2861696343U;
		public static uint PLAY_LAW_EXTRATAUNTS6 = 2861696340U;
		public static uint PLAY_LAW_FIGHT01 = 3970375736U;
		public static uint PLAY_LAW_FIGHT02 = 3970375739U;
		public static uint PLAY_LAW_FIGHT03 = 3970375738U;
		public static uint PLAY_LAW_FIGHT03_A = 1432058786U;
		public static uint PLAY_LAW_FIGHT03_B = 1432058785U;
		public static uint PLAY_LAW_FIGHT04 = 3970375741U;
		public static uint PLAY_LAW_FIRSTCCM01 = 4166328337U;
		public static uint PLAY_LAW_FIRSTCCM02 = 4166328338U;
		public static uint PLAY_LAW_FIRSTCCM03 = 4166328339U;
		public static uint PLAY_LAW_FIRSTCCM04 = 4166328340U;
		public static uint PLAY_LAW_FOOTSTEPS = 2963179898U;
		public static uint PLAY_LAW_FORCEFIELD_LOOP = 3483336359U;
		/// <summary>
		/// LAW_FURY_RANGE here is 8002015, not the 3202611971 of STATES.FURY.STATE.FURY_RANGE, even
		/// though both names contain FURY_RANGE. STOP_LAW_FURY_RANGE is a third number, 2134168389.
		/// </summary>
		public static uint PLAY_LAW_FURY_RANGE = 8002015U;
		public static uint PLAY_LAW_GAMEOVER_GRAB_HAIR = 3764348305U;
		public static uint PLAY_LAW_GAMEOVER_LEAP_AWAY = 1314453479U;
		public static uint PLAY_LAW_GO_PHASE1 = 3620790200U;
		public static uint PLAY_LAW_GO_PHASE2 = 3620790203U;
		public static uint PLAY_LAW_GO_PHASE3 = 3620790202U;
		public static uint PLAY_LAW_GRABSUCCESS = 3975660660U;
		public static uint PLAY_LAW_HURT_HEAVY = 3657957238U;
		public static uint PLAY_LAW_HURT_LIGHT = 2860938275U;
		public static uint PLAY_LAW_INTRO_MASTER = 3740977058U;
		public static uint PLAY_LAW_JUMP = 65898069U;
		public static uint PLAY_LAW_JUMP_DECOLLAGE = 668475860U;
		public static uint PLAY_LAW_JUMP_RECEPTION = 1177873631U;
		public static uint PLAY_LAW_LAUGH = 3876566340U;
		public static uint PLAY_LAW_LAUGHEXTRA = 334362958U;
		public static uint PLAY_LAW_LIGTHNINGSTRIKEFLASH = 2076166003U;
		public static uint PLAY_LAW_MELEEATK_BODYFALL = 2235956209U;
		public static uint PLAY_LAW_MELEEATK_CINEMATIC_HIT_1 = 1674043431U;
		public static uint PLAY_LAW_MELEEATK_CINEMATIC_HIT_2 = 1674043428U;
		public static uint PLAY_LAW_MELEEATK_CINEMATIC_HIT_3 = 1674043429U;
		public static uint PLAY_LAW_MELEEATK_KICK = 3515704708U;
		public static uint PLAY_LAW_MOVES_QUICK = 1209663089U;
		public static uint PLAY_LAW_MOVES_WHIRL = 1113895424U;
		/// <summary>
		/// The arena, path and post-combat entries each have a STOP_ entry with the same suffix
		/// further down (940981532, 1655167558 and 923064031). PLAY_LAW_PATH_MUSIC, a separate
		/// name, has none.
		/// </summary>
		public static uint PLAY_LAW_MUSIC_ARENA = 300707566U;
		public static uint PLAY_LAW_MUSIC_PATH = 3398907788U;
		public static uint PLAY_LAW_MUSIC_PATH_POSTCOMBAT = 2952812977U;
		public static uint PLAY_LAW_OUTRO_MASTER = 2986979707U;
		public static uint PLAY_LAW_OUTRO01 = 3015540107U;
		public static uint PLAY_LAW_OUTRO02 = 3015540104U;
		public static uint PLAY_LAW_OUTRO03 = 3015540105U;
		public static uint PLAY_LAW_OUTRO04_A = 1621795118U;
		public static uint PLAY_LAW_OUTRO04_B = 1621795117U;
		public static uint PLAY_LAW_OUTRO05 = 3015540111U;
		public static uint PLAY_LAW_OUTRO06 = 3015540108U;
		public static uint PLAY_LAW_PATH_MUSIC = 3881026472U;
		public static uint PLAY_LAW_PHASE1 = 4203275247U;
		public static uint PLAY_LAW_PHASE1_A = 1705221415U;
		public static uint PLAY_LAW_PHASE2 = 4203275244U;
		public static uint PLAY_LAW_PHASE2_A = 631012512U;
		public static uint PLAY_LAW_PHASE2_B = 631012515U;
		public static uint PLAY_LAW_PHASE3 = 4203275245U;
		public static uint PLAY_LAW_SHOCK_MC = 2020892000U;
		public static uint PLAY_LAW_SHORTTAUNT1 = 967448288U;
		public static uint PLAY_LAW_SHORTTAUNT2 = 967448291U;
		public static uint PLAY_LAW_SHORTTAUNT3 = 967448290U;
		public static uint PLAY_LAW_SHORTTAUNT4 = 967448293U;
		public static uint PLAY_LAW_SHORTTAUNT5 = 967448292U;
		public static uint PLAY_LAW_STANCE1_GAMEOVER = 851762717U;
		public static uint PLAY_LAW_STANCE1_TAUNTA = 2655399804U;
		/// <summary>
		/// The LAW_ teleport entries (3535127470 and 1832003249) differ from the unprefixed
		/// PLAY_TELEPORT_IN and PLAY_TELEPORT_OUT (954393775 and 1160940194).
		/// </summary>
		public static uint PLAY_LAW_TELEPORT_IN = 3535127470U;
		public static uint PLAY_LAW_TELEPORT_OUT = 1832003249U;
		public static uint PLAY_LAW_WAITING = 1592384178U;
		public static uint PLAY_LAW_WEAPON_ANGULARWAVE_CAST = 918709233U;
		public static uint PLAY_LAW_WEAPON_ANGULARWAVE_PROJECTILE = 788564025U;
		public static uint PLAY_LAW_WEAPON_ANGULARWAVE_PROJECTILE_HIT = 4115386827U;
		public static uint PLAY_LAW_WEAPON_BOOMERANG_CAST = 2607688382U;
		public static uint PLAY_LAW_WEAPON_BOOMERANG_END = 1429088330U;
		public static uint PLAY_LAW_WEAPON_BOOMERANG_HIT = 873602506U;
		public static uint PLAY_LAW_WEAPON_BOOMERANG_PREPA = 537300063U;
		public static uint PLAY_LAW_WEAPON_BOOMERANG_PROJECTILE = 1264239058U;
		public static uint PLAY_LAW_WEAPON_GRAB_CATCH = 1213686978U;
		public static uint PLAY_LAW_WEAPON_GRAB_CHARGE_WHOOSH = 3783517782U;
		public static uint PLAY_LAW_WEAPON_GRAB_PREPA = 1869130317U;
		public static uint PLAY_LAW_WEAPON_GRABMPEFAIL = 4155404182U;
		public static uint PLAY_LAW_WEAPON_MELEE_IMPACT_RECEIVED = 2935245017U;
		public static uint PLAY_LAW_WEAPON_MELEE_IMPACTMC = 1712248661U;
		public static uint PLAY_LAW_WEAPON_MELEE_PARRY = 3176016719U;
		public static uint PLAY_LAW_WEAPON_MELEE_WHOOSH_AIR = 1169752232U;
		public static uint PLAY_LAW_WEAPON_MELEE_WHOOSH_FX = 4279592614U;
		public static uint PLAY_LAW_WEAPON_MELEE_WHOOSH_WHIRL = 2677974096U;
		public static uint PLAY_LAW_WEAPON_RANGE_AIMING_CAST = 2819128307U;
		public static uint PLAY_LAW_WEAPON_RANGE_AIMING_DESTROY = 2929121436U;
		public static uint PLAY_LAW_WEAPON_RANGE_AIMING_IMPACT = 2226547312U;
		public static uint PLAY_LAW_WEAPON_RANGE_IMPACT_HURT = 3170089272U;
		public static uint PLAY_LAW_WEAPON_RANGE_IMPACTMC = 2318864380U;
		public static uint PLAY_LAW_WEAPON_RANGE_IMPACTMC_ELECTRIC = 2108360478U;
		public static uint PLAY_LAW_WEAPON_RANGE_MINE_CAST = 2459698139U;
		public static uint PLAY_LAW_WEAPON_RANGE_MINE_DESTROY = 3364106004U;
		public static uint PLAY_LAW_WEAPON_RANGE_PARRY = 3166862268U;
		public static uint PLAY_LAW_WEAPON_RANGE_SIMPLE_CAST = 765464338U;
		public static uint PLAY_LAW_WEAPON_RANGE_SIMPLE_DESTROY = 4040324975U;
		public static uint PLAY_LAW_WEAPON_RANGE_SIMPLE_IMPACT = 259354693U;
		public static uint PLAY_LAW_WEAPON_SWIPESLASH_CAST = 2466346017U;
		public static uint PLAY_LAW_WEAPON_SWIPESLASH_PREPA = 2557878094U;
		public static uint PLAY_LAW_WEAPON_WIDESLASHFRONT_END = 3898940971U;
		public static uint PLAY_LAW_WEAPON_WIDESLASHFRONT_IMPACT = 2519671386U;
		public static uint PLAY_LAW_WEAPON_WIDESLASHFRONT_PREPA = 3241702318U;
		public static uint PLAY_LAW_WEAPON_WIDESLASHRL_PREPA = 3914526561U;
		public static uint PLAY_LAW_WEAPON_WIDESLASHRL_WHOOSH1 = 2117614732U;
		public static uint PLAY_LAW_WEAPON_WIDESLASHRL_WHOOSH2 = 2117614735U;
		public static uint PLAY_LAWDOWN_PHASE1 = 1215528439U;
		public static uint PLAY_LAWDOWN_PHASE1_A = 475261535U;
		public static uint PLAY_LAWDOWN_PHASE1_B = 475261532U;
		public static uint PLAY_LAWDOWN_PHASE2 = 1215528436U;
		public static uint PLAY_LAWDOWN_PHASE3 = 1215528437U;
		public static uint PLAY_LIBERATION_HAND_01 = 1011148407U;
		public static uint PLAY_LITE_LASER_1 = 703559446U;
		public static uint PLAY_LITE_LASER_2 = 703559445U;
		/// <summary>
		/// PLAY_MAZE_ARENA shares its wording with the state group STATES.MAZE_ARENA, but the
		/// numbers differ: 1829217135 here against a GROUP of 966021480. The class a field sits in
		/// decides which number is read.
		/// </summary>
		public static uint PLAY_MAZE_ARENA = 1829217135U;
		public static uint PLAY_MAZE_ATTACKHEAVY = 2685836927U;
		public static uint PLAY_MAZE_ATTACKLIGHT = 2141611886U;
		public static uint PLAY_MAZE_BONUS01 = 3931984646U;
		public static uint PLAY_MAZE_BONUS02 = 3931984645U;
		public static uint PLAY_MAZE_BONUS03_A = 2665388680U;
		public static uint PLAY_MAZE_BONUS03_B = 2665388683U;
		public static uint PLAY_MAZE_BONUS03_C = 2665388682U;
		public static uint PLAY_MAZE_BONUS04_A = 3739009395U;
		public static uint PLAY_MAZE_BONUS04_B = 3739009392U;
		public static uint PLAY_MAZE_BONUS05 = 3931984642U;
		public static uint PLAY_MAZE_BREATHINGHEAVY = 4035947409U;
		public static uint PLAY_MAZE_BREATHINGLIGHT = 3088842976U;
		public static uint PLAY_MAZE_BREATHINGSNIPER_01 = 132417049U;
		public static uint PLAY_MAZE_CHARGE = 811708558U;
		public static uint PLAY_MAZE_CHARGE_CAST = 1226970832U;
		public static uint PLAY_MAZE_CLOAK_OFF = 1342871180U;
		public static uint PLAY_MAZE_CLOAK_ON = 2937554854U;
		public static uint PLAY_MAZE_DEAD01 = 1725475185U;
		public static uint PLAY_MAZE_DEAD02 = 1725475186U;
		public static uint PLAY_MAZE_DODGE = 3587905943U;
		public static uint PLAY_MAZE_EFFORTHEAVY = 1387951653U;
		public static uint PLAY_MAZE_EFFORTLIGHT = 1839075500U;
		public static uint PLAY_MAZE_ENVIRONMENT = 1185442029U;
		public static uint PLAY_MAZE_EXTRA = 2277576472U;
		public static uint PLAY_MAZE_EXTRATAUNTS1 = 3329749228U;
		public static uint PLAY_MAZE_EXTRATAUNTS2 = 3329749231U;
		public static uint PLAY_MAZE_EXTRATAUNTS3_A = 283096014U;
		public static uint PLAY_MAZE_EXTRATAUNTS4 = 3329749225U;
		public static uint PLAY_MAZE_EXTRATAUNTS5 = 3329749224U;
		public static uint PLAY_MAZE_EXTRATAUNTS6 = 3329749227U;
		public static uint PLAY_MAZE_EXTRATAUNTS7_A = 3503604210U;
		public static uint PLAY_MAZE_EXTRATAUNTS8 = 3329749221U;
		public static uint PLAY_MAZE_EXTRATAUNTS9 = 3329749220U;
		public static uint PLAY_MAZE_EXTRATAUNTS10 = 1523598260U;
		public static uint PLAY_MAZE_EXTRATAUNTS11 = 1523598261U;
		public static uint PLAY_MAZE_FAIL_CLOAK_FINAL_HIT = 757352704U;
		public static uint PLAY_MAZE_FAIL_FINAL_HIT = 729518949U;
		public static uint PLAY_MAZE_FAIL_GRAB = 2470434543U;
		public static uint PLAY_MAZE_FAIL_KICK_MC = 4279233858U;
		public static uint PLAY_MAZE_FAIL_MULTI_DASH_ATTACK = 3492749070U;
		public static uint PLAY_MAZE_FALL_THROUGH_HOLE = 3006693560U;
		public static uint PLAY_MAZE_FIGHT02 = 2414115998U;
		public static uint PLAY_MAZE_FIGHT04 = 2414115992U;
		public static uint PLAY_MAZE_FURY1 = 1513392703U;
		public static uint PLAY_MAZE_FURY2 = 1513392700U;
		public static uint PLAY_MAZE_GO02 = 3519800058U;
		public static uint PLAY_MAZE_GRAB_FAIL = 3656508367U;
		/// <summary>
		/// This name is spelled SUCESS, while the MAZE_SUCCESS_ entries below use a different
		/// spelling. Each field has to be written exactly as declared, or the code does not
		/// compile.
		/// </summary>
		public static uint PLAY_MAZE_GRAB_SUCESS = 833757537U;
		public static uint PLAY_MAZE_GUN_SWORD01 = 1705877507U;
		public static uint PLAY_MAZE_GUN_SWORD02 = 1705877504U;
		public static uint PLAY_MAZE_HURTHEAVY = 886005862U;
		public static uint PLAY_MAZE_HURTLIGHT = 1583104051U;
		public static uint PLAY_MAZE_INTRO_MASTER = 3519029165U;
		public static uint PLAY_MAZE_JUMP = 2057853366U;
		public static uint PLAY_MAZE_LAUGH = 3955694977U;
		public static uint PLAY_MAZE_OUTRO_MASTER = 2137986088U;
		public static uint PLAY_MAZE_OUTRO02 = 3832887617U;
		public static uint PLAY_MAZE_PATH = 2676121667U;
		public static uint PLAY_MAZE_PATH01 = 283057626U;
		public static uint PLAY_MAZE_PATH02_A = 3664701677U;
		public static uint PLAY_MAZE_PATH02_B = 3664701678U;
		public static uint PLAY_MAZE_PATH02B = 1748761849U;
		public static uint PLAY_MAZE_PATH13 = 266280043U;
		public static uint PLAY_MAZE_SHORTTAUNTS01 = 1357909458U;
		public static uint PLAY_MAZE_SHORTTAUNTS02 = 1357909457U;
		public static uint PLAY_MAZE_SHORTTAUNTS03 = 1357909456U;
		public static uint PLAY_MAZE_SHORTTAUNTS04 = 1357909463U;
		public static uint PLAY_MAZE_SHORTTAUNTS05 = 1357909462U;
		public static uint PLAY_MAZE_SHORTTAUNTS06 = 1357909461U;
		public static uint PLAY_MAZE_SHORTTAUNTS07 = 1357909460U;
		public static uint PLAY_MAZE_SNIPE01 = 76983674U;
		public static uint PLAY_MAZE_SNIPE02 = 76983673U;
		public static uint PLAY_MAZE_SNIPE03 = 76983672U;
		public static uint PLAY_MAZE_SNIPE04 = 76983679U;
		public static uint PLAY_MAZE_SNIPER_RETICLE = 1195622938U;
		public static uint PLAY_MAZE_SNIPER_SHOOT = 555822771U;
		public static uint PLAY_MAZE_SUCCESS_DASH_START_FIGHT = 3899157772U;
		public static uint PLAY_MAZE_SUCCESS_GRAB_CLOAK = 1051967445U;
		public static uint PLAY_MAZE_SUCCESS_MC_PUSH_OFF = 382537591U;
		public static uint PLAY_MAZE_TRANSITION = 2163888435U;
		public static uint PLAY_MAZE_TRANSITION02 = 2512643913U;
		public static uint PLAY_MAZE_TRANSITION03 = 2512643912U;
		public static uint PLAY_MAZE_TRANSITION04 = 2512643919U;
		public static uint PLAY_MAZE_WAITING = 1091737235U;
		/// <summary>
		/// The MAZEAI_ entries are a set apart from the MAZE_ ones. PLAY_MAZEAI_GO01 is 3135108911
		/// and PLAY_MAZE_GO02 is 3519800058, and neither PLAY_MAZE_GO01 nor PLAY_MAZEAI_GO02
		/// exists.
		/// </summary>
		public static uint PLAY_MAZEAI_CRITICAL1 = 2611624828U;
		public static uint PLAY_MAZEAI_CRITICAL2 = 2611624831U;
		public static uint PLAY_MAZEAI_FIGHT01 = 3816729311U;
		public static uint PLAY_MAZEAI_FIGHT03 = 3816729309U;
		public static uint PLAY_MAZEAI_FIGHT05 = 3816729307U;
		public static uint PLAY_MAZEAI_FIGHT06 = 3816729304U;
		public static uint PLAY_MAZEAI_FIGHT07 = 3816729305U;
		public static uint PLAY_MAZEAI_FIGHT08 = 3816729302U;
		public static uint PLAY_MAZEAI_GO01 = 3135108911U;
		public static uint PLAY_MAZEAI_OUTRO01_A = 661334396U;
		public static uint PLAY_MAZEAI_OUTRO01_B = 661334399U;
		public static uint PLAY_MAZEAI_OUTRO01_C = 661334398U;
		public static uint PLAY_MAZEAI_OUTRO03 = 3052848626U;
		public static uint PLAY_MAZEAI_OUTRO04 = 3052848629U;
		public static uint PLAY_MAZEAI_OUTRO05 = 3052848628U;
		public static uint PLAY_MAZEAI_PATH04 = 1429433557U;
		public static uint PLAY_MAZEAI_PATH05 = 1429433556U;
		public static uint PLAY_MAZEAI_PATH05B = 4092875230U;
		public static uint PLAY_MAZEAI_PATH06 = 1429433559U;
		/// <summary>
		/// PATH06 is followed by PATH06B to PATH06H with no PATH06A field, and the letter values
		/// are out of order: B is 4143207959, D is 4143207953 and H is 4143207965.
		/// </summary>
		public static uint PLAY_MAZEAI_PATH06B = 4143207959U;
		public static uint PLAY_MAZEAI_PATH06C = 4143207958U;
		public static uint PLAY_MAZEAI_PATH06D = 4143207953U;
		public static uint PLAY_MAZEAI_PATH06E = 4143207952U;
		public static uint PLAY_MAZEAI_PATH06F = 4143207955U;
		public static uint PLAY_MAZEAI_PATH06G = 4143207954U;
		public static uint PLAY_MAZEAI_PATH06H = 4143207965U;
		public static uint PLAY_MAZEAI_PATH07 = 1429433558U;
		public static uint PLAY_MAZEAI_PATH08 = 1429433561U;
		public static uint PLAY_MAZEAI_PATH09 = 1429433560U;
		public static uint PLAY_MAZEAI_PATH09_A = 2896629908U;
		public static uint PLAY_MAZEAI_PATH09_B = 2896629911U;
		public static uint PLAY_MAZEAI_PATH10_A = 1078762686U;
		public static uint PLAY_MAZEAI_PATH10_B = 1078762685U;
		public static uint PLAY_MAZEAI_PATH10_C = 1078762684U;
		public static uint PLAY_MAZEAI_PATH11 = 1412655999U;
		public static uint PLAY_MAZEAI_PATH12 = 1412655996U;
		public static uint PLAY_MC_ATTACK_HEAVY = 1338688297U;
		public static uint PLAY_MC_ATTACK_LIGHT = 1088204328U;
		public static uint PLAY_MC_BOOST_CHARGE = 470421921U;
		public static uint PLAY_MC_BOOST_CHARGE_MAX = 2574236966U;
		public static uint PLAY_MC_BREATHING_HEAVY = 674794609U;
		public static uint PLAY_MC_BREATHING_LIGHT = 3598302912U;
		public static uint PLAY_MC_CAPE_WIND = 382242625U;
		public static uint PLAY_MC_CHARGE = 336487673U;
		public static uint PLAY_MC_EFFORT_HEAVY = 3737002607U;
		public static uint PLAY_MC_EFFORT_LIGHT = 1284545662U;
		public static uint PLAY_MC_HURT_HEAVY = 1310616782U;
		public static uint PLAY_MC_HURT_LIGHT = 4163863851U;
		public static uint PLAY_MC_IMPACT_TAKEN = 2619415439U;
		public static uint PLAY_MC_JUMP = 3022734957U;
		public static uint PLAY_MC_LAND = 1593937298U;
		public static uint PLAY_MC_NOD = 1166545636U;
		public static uint PLAY_MC_SHOOT_1 = 1012135290U;
		public static uint PLAY_MC_SHOOT_2 = 1012135289U;
		public static uint PLAY_MC_SHOOT_3 = 1012135288U;
		public static uint PLAY_MC_SHOOT_4 = 1012135295U;
		public static uint PLAY_MC_SIGH = 3566315332U;
		public static uint PLAY_MC_STANDUP = 2175299936U;
		public static uint PLAY_MC_STANDUP_01 = 3939150550U;
		public static uint PLAY_MENU_BACKUP = 1517051276U;
		public static uint PLAY_MENU_CHANGE = 1924995762U;
		public static uint PLAY_MENU_SCROLL = 2417331897U;
		public static uint PLAY_MENU_SELECT = 2167056030U;
		public static uint PLAY_MOTHERSHIP_00 = 3322445220U;
		public static uint PLAY_MOTHERSHIP_01 = 3322445221U;
		public static uint PLAY_MOTHERSHIP_01_A = 3752222401U;
		public static uint PLAY_MOTHERSHIP_01_B = 3752222402U;
		public static uint PLAY_MOTHERSHIP_01_C = 3752222403U;
		public static uint PLAY_MOTHERSHIP_02 = 3322445222U;
		public static uint PLAY_MOTHERSHIP_02_A = 2678601750U;
		public static uint PLAY_MOTHERSHIP_02_B = 2678601749U;
		public static uint PLAY_MOTHERSHIP_02_C = 2678601748U;
		public static uint PLAY_MOTHERSHIP_03 = 3322445223U;
		public static uint PLAY_MOTHERSHIP_04 = 3322445216U;
		public static uint PLAY_MOTHERSHIP_04_ALT = 2005575212U;
		public static uint PLAY_MOTHERSHIP_ABANDONFIGHT_01 = 1165097659U;
		public static uint PLAY_MOTHERSHIP_ABANDONFIGHT_02 = 1165097656U;
		public static uint PLAY_MOTHERSHIP_ARENA = 1027287873U;
		/// <summary>
		/// MOTHERSHIP_CHOICE has STOP_MOTHERSHIP_CHOICE (3436710771). The separate
		/// STOP_MOTHERSHIP_UI_SELECT_AND_HOLD (2202714171) has no PLAY_ field of that exact name.
		/// </summary>
		public static uint PLAY_MOTHERSHIP_CHOICE = 3444405277U;
		public static uint PLAY_MOTHERSHIP_DESTRUCTION_MASTER = 1469208017U;
		public static uint PLAY_MOTHERSHIP_INTRO_MASTER = 495697259U;
		public static uint PLAY_MOTHERSHIP_INVASION = 3127557813U;
		public static uint PLAY_MOTHERSHIP_INVASION_MASTER = 661981138U;
		public static uint PLAY_MOTHERSHIP_PATH = 64718313U;
		public static uint PLAY_MOTHERSHIP_REBEL_MASTER = 2353358917U;
		public static uint PLAY_MOTHERSHIP_REBELLION = 2463963650U;
		public static uint PLAY_MOTHERSHIP_SHORTTAUNTS_01 = 1796530405U;
		public static uint PLAY_MOTHERSHIP_SHORTTAUNTS_02 = 1796530406U;
		public static uint PLAY_MOTHERSHIP_SHORTTAUNTS_03 = 1796530407U;
		public static uint PLAY_MOTHERSHIP_SHORTTAUNTS_04 = 1796530400U;
		public static uint PLAY_MOTHERSHIP_SHORTTAUNTS_05 = 1796530401U;
		public static uint PLAY_MOTHERSHIP_SHORTTAUNTS_06 = 1796530402U;
		public static uint PLAY_MOTHERSHIP_SHORTTAUNTS_07 = 1796530403U;
		public static uint PLAY_MOTHERSHIP_SHORTTAUNTS_08 = 1796530412U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_01 = 1846409279U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_02 = 1846409276U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_03 = 1846409277U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_04 = 1846409274U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_05 = 1846409275U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_06 = 1846409272U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_07 = 1846409273U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_08 = 1846409270U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_09 = 1846409271U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_10 = 1863186833U;
		/// <summary>
		/// Taunt 11 exists only as TAUNTS_11_A, between the plain _10 and _12, so any hand-written
		/// list of these taunts needs the _A form for 11.
		/// </summary>
		public static uint PLAY_MOTHERSHIP_TAUNTS_11_A = 3351928668U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_12 = 1863186835U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_13 = 1863186834U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_14 = 1863186837U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_15 = 1863186836U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_16 = 1863186839U;
		public static uint PLAY_MOTHERSHIP_TAUNTS_17 = 1863186838U;
		public static uint PLAY_MOVING_WALLS = 2792306442U;
		/// <summary>
		/// CONTINUE_LOOP and INTRO have STOP_ entries (4179454820 and 521330730).
		/// STOP_MUSIC_END_LEVEL (436954120) has no PLAY_ entry of that name, and none of the
		/// MUSICMENU_ entries below has a STOP_ field.
		/// </summary>
		public static uint PLAY_MUSIC_CONTINUE_LOOP = 2047100122U;
		public static uint PLAY_MUSIC_INTRO = 375057392U;
		public static uint PLAY_MUSICMENU_CHALLENGER = 1618522906U;
		public static uint PLAY_MUSICMENU_FATHER = 67039791U;
		public static uint PLAY_MUSICMENU_FREEWORLD = 3848838113U;
		public static uint PLAY_MUSICMENU_HORN = 860377154U;
		public static uint PLAY_MUSICMENU_MAZE = 515908304U;
		public static uint PLAY_MUSICMENU_MOTHERSHIP = 865607554U;
		public static uint PLAY_MUSICMENU_NEMESIS = 82724339U;
		public static uint PLAY_MUSICMENU_NEWGAME_LAW = 2252474250U;
		public static uint PLAY_MUSICMENU_SCALE = 3435595069U;
		public static uint PLAY_MUSICMENU_VOICE = 2221935577U;
		public static uint PLAY_MUSICMENU_WING = 3090944232U;
		public static uint PLAY_MUSICMENU_WISE = 2872835197U;
		public static uint PLAY_NEMESIS_AMB_PATH_LOOP = 2583603260U;
		public static uint PLAY_NEMESIS_APPARITION = 4120034286U;
		public static uint PLAY_NEMESIS_ATTACK = 1794715805U;
		public static uint PLAY_NEMESIS_BODYFALL_OUTRO = 374958562U;
		public static uint PLAY_NEMESIS_BODYFALL_STANCE1AND2 = 3282328313U;
		public static uint PLAY_NEMESIS_BODYFALL_STANCE1AND2_CUTSCENE = 3909624084U;
		public static uint PLAY_NEMESIS_BONUS01 = 2205781415U;
		public static uint PLAY_NEMESIS_BONUS02 = 2205781412U;
		public static uint PLAY_NEMESIS_BONUS03 = 2205781413U;
		public static uint PLAY_NEMESIS_BONUS04 = 2205781410U;
		public static uint PLAY_NEMESIS_BONUS05 = 2205781411U;
		public static uint PLAY_NEMESIS_BONUS06 = 2205781408U;
		public static uint PLAY_NEMESIS_BONUS07_A = 2493210917U;
		public static uint PLAY_NEMESIS_BONUS07_B = 2493210918U;
		public static uint PLAY_NEMESIS_BONUS07_C = 2493210919U;
		public static uint PLAY_NEMESIS_BONUS08_A = 2495329422U;
		public static uint PLAY_NEMESIS_BONUS08_B = 2495329421U;
		public static uint PLAY_NEMESIS_BONUS09 = 2205781423U;
		public static uint PLAY_NEMESIS_BRIDGE_EXTEND = 4147246921U;
		public static uint PLAY_NEMESIS_CINEMATIC_FALL = 3636781144U;
		public static uint PLAY_NEMESIS_CINEMATIC_HIT_1 = 2764142102U;
		public static uint PLAY_NEMESIS_CINEMATIC_HIT_2 = 2764142101U;
		public static uint PLAY_NEMESIS_CINEMATIC_HIT_3 = 2764142100U;
		public static uint PLAY_NEMESIS_CLAW = 1097287628U;
		public static uint PLAY_NEMESIS_CORE = 611281084U;
		public static uint PLAY_NEMESIS_CYBERBAIT = 794802500U;
		public static uint PLAY_NEMESIS_DOOR_CLOSE = 1702379380U;
		public static uint PLAY_NEMESIS_DOOR_OPEN = 2878772624U;
		public static uint PLAY_NEMESIS_ELECTRIC_VFX = 2795118361U;
		public static uint PLAY_NEMESIS_EXCITED = 1805415685U;
		public static uint PLAY_NEMESIS_EXCITED_02 = 1513858594U;
		public static uint PLAY_NEMESIS_FIGHT = 2677015445U;
		public static uint PLAY_NEMESIS_FIND = 3595970620U;
		public static uint PLAY_NEMESIS_FOOTSTEPS = 2079371670U;
		public static uint PLAY_NEMESIS_FOOTSTEPS_CUTSCENE = 183689705U;
		public static uint PLAY_NEMESIS_GAMEOVER_MC_WHOOSH_AWAY = 1860014110U;
		public static uint PLAY_NEMESIS_GRAB_FAIL_HEAD_SLAM_1 = 692277301U;
		public static uint PLAY_NEMESIS_GRAB_FAIL_HEAD_SLAM_2 = 692277302U;
		public static uint PLAY_NEMESIS_GRAB_FAIL_HEAD_SLAM_3 = 692277303U;
		public static uint PLAY_NEMESIS_GRAB_FAIL_SCREAM_1 = 82638074U;
		public static uint PLAY_NEMESIS_GRAB_FAIL_SCREAM_2 = 82638073U;
		public static uint PLAY_NEMESIS_GRAB_FAIL_SCREAM_3 = 82638072U;
		public static uint PLAY_NEMESIS_GRAB_FAIL_TACKLE = 3894730823U;
		public static uint PLAY_NEMESIS_GRAB_SUCCESS_MC_KICK_OFF = 929866761U;
		public static uint PLAY_NEMESIS_GRAB_SUCCESS_MC_PUNCH = 569898707U;
		public static uint PLAY_NEMESIS_HEADBEAM_INTRO = 11677785U;
		public static uint PLAY_NEMESIS_HURT = 22624178U;
		public static uint PLAY_NEMESIS_INTRO_MASTER = 3061018190U;
		public static uint PLAY_NEMESIS_JUMP_01 = 1333085157U;
		public static uint PLAY_NEMESIS_JUMP_02 = 1333085158U;
		public static uint PLAY_NEMESIS_LAND = 1224826038U;
		public static uint PLAY_NEMESIS_OUTRO_MASTER = 4163737215U;
		public static uint PLAY_NEMESIS_PARRY = 2557551977U;
		public static uint PLAY_NEMESIS_PATH = 974759736U;
		public static uint PLAY_NEMESIS_PATH01_A = 1787335501U;
		public static uint PLAY_NEMESIS_PATH01_B = 1787335502U;
		public static uint PLAY_NEMESIS_PATH02 = 2628136186U;
		public static uint PLAY_NEMESIS_PATH03_A = 1787732795U;
		public static uint PLAY_NEMESIS_PATH03_B = 1787732792U;
		public static uint PLAY_NEMESIS_PATH03_C = 1787732793U;
		public static uint PLAY_NEMESIS_PATH03A = 2493042496U;
		public static uint PLAY_NEMESIS_PATH03B = 2493042499U;
		public static uint PLAY_NEMESIS_PATH03B_A = 49835443U;
		public static uint PLAY_NEMESIS_PATH03B_B = 49835440U;
		public static uint PLAY_NEMESIS_PATH04_A = 1787879824U;
		public static uint PLAY_NEMESIS_PATH04_B = 1787879827U;
		public static uint PLAY_NEMESIS_PATH05_A = 714259369U;
		public static uint PLAY_NEMESIS_PATH05_B = 714259370U;
		public static uint PLAY_NEMESIS_PATH06_A = 714406462U;
		public static uint PLAY_NEMESIS_PATH06_B = 714406461U;
		public static uint PLAY_NEMESIS_PATH07_A = 1788321239U;
		public static uint PLAY_NEMESIS_PATH07_B = 1788321236U;
		public static uint PLAY_NEMESIS_PLATFORM_START_01 = 2749069881U;
		public static uint PLAY_NEMESIS_SEARCH = 1027877925U;
		public static uint PLAY_NEMESIS_SHOCKWAVE_CAST_V1 = 138338476U;
		public static uint PLAY_NEMESIS_SHOCKWAVE_CAST_V1_OLD = 2602750806U;
		public static uint PLAY_NEMESIS_SHOCKWAVE_CHARGE_V1 = 2962025415U;
		public static uint PLAY_NEMESIS_SLIDE_OUTRO = 448385392U;
		public static uint PLAY_NEMESIS_STANDUP_V1 = 2117519148U;
		public static uint PLAY_NEMESIS_STANDUP_V1_01 = 4201827986U;
		public static uint PLAY_NEMESIS_WAITING = 420532094U;
		public static uint PLAY_NEMESIS_WHEELS_START = 1897571876U;
		public static uint PLAY_NEMESIS_WHEELS_STOP = 2047866200U;
		public static uint PLAY_NEMESIS_WHOOSH_ELECTRIC_01 = 1784302935U;
		public static uint PLAY_NEMESISHEADBEAM_INTRO_IMPACT = 1654491915U;
		public static uint PLAY_NEMESISOUTRO01 = 318082530U;
		public static uint PLAY_NEMESISOUTRO02 = 318082529U;
		public static uint PLAY_NPC_PROJECTILE_BOUNCING_CAST = 2695599823U;
		public static uint PLAY_NPC_PROJECTILE_BOUNCING_IMPACT = 3136681140U;
		public static uint PLAY_NPC_PROJECTILE_BOUNCING_VANISH = 2949223923U;
		public static uint PLAY_NPC_PROJECTILE_HEAL_CAST = 332802702U;
		public static uint PLAY_NPC_PROJECTILE_HEAL_DESTROY = 527510491U;
		public static uint PLAY_NPC_PROJECTILE_HEAL_IMPACT = 3503424169U;
		public static uint PLAY_NPC_PROJECTILE_HEAL_VANISH = 3851505818U;
		public static uint PLAY_NPC_PROJECTILE_SHIELD_CAST = 3281401661U;
		public static uint PLAY_NPC_PROJECTILE_SHIELD_IMPACT = 998782606U;
		public static uint PLAY_NPC_PROJECTILE_SHIELD_LOOP = 3318922850U;
		public static uint PLAY_NPC_PROJECTILE_SHIELD_VANISH = 2989829061U;
		public static uint PLAY_NPC_PROJECTILE_SIMPLE_CAST = 3782320618U;
		public static uint PLAY_NPC_PROJECTILE_SIMPLE_IMPACT = 464486557U;
		public static uint PLAY_NPC_PROJECTILE_SIMPLE_VANISH = 1967989790U;
		public static uint PLAY_NPC_REGEN = 2972793313U;
		public static uint PLAY_PARRY = 4115969904U;
		public static uint PLAY_PARRY_FAIL = 3913173863U;
		public static uint PLAY_PARRY_SUCCESS = 241482888U;
		public static uint PLAY_PLATEFORM_START = 3427430069U;
		public static uint PLAY_PLATEFORM_STOP = 4078461463U;
		public static uint PLAY_PROJECTILE_BIGBULLET_CAST = 4098994530U;
		public static uint PLAY_PROJECTILE_BIGBULLET_IMPACT = 1841087637U;
		public static uint PLAY_PROJECTILE_BIGBULLET_VANISH = 2540702278U;
		public static uint PLAY_PURPLEPATTERN = 3371222930U;
		public static uint PLAY_RAINFALL_CAST = 822330847U;
		public static uint PLAY_RAINFALL_IMPACT = 1935592388U;
		public static uint PLAY_RAINFALL_IMPACT_GROUND = 602228670U;
		public static uint PLAY_RAINFALL_LOOP = 1040600084U;
		public static uint PLAY_REWIND_TIME_CAST = 2930996309U;
		public static uint PLAY_SABER_CHARGE = 2683026404U;
		public static uint PLAY_SABER_COMBO_4TH_HIT = 108894673U;
		public static uint PLAY_SABER_HIT = 755100791U;
		public static uint PLAY_SABER_HIT_HEAVY = 2274747415U;
		public static uint PLAY_SABER_HIT_MAX = 442741024U;
		public static uint PLAY_SABER_WHOOSH = 408122138U;
		public static uint PLAY_SABER_WHOOSH_CHARGEMAX = 568783609U;
		public static uint PLAY_SABER_WHOOSH_HEAVY = 1376805082U;
		public static uint PLAY_SABER_WHOOSH_MAX = 1439150281U;
		public static uint PLAY_SABER_WHOOSH_POWER = 2090645756U;
		public static uint PLAY_SCALE_ABOVEWATER01_A = 2821232954U;
		public static uint PLAY_SCALE_ABOVEWATER01_B = 2821232953U;
		public static uint PLAY_SCALE_ABOVEWATER02 = 2392679521U;
		public static uint PLAY_SCALE_ARENA = 4229646676U;
		public static uint PLAY_SCALE_BLUE_WARP = 442511072U;
		public static uint PLAY_SCALE_BONUS_A = 349298412U;
		public static uint PLAY_SCALE_BONUS_B = 349298415U;
		public static uint PLAY_SCALE_BONUS_C = 349298414U;
		public static uint PLAY_SCALE_BONUS_D = 349298409U;
		public static uint PLAY_SCALE_BONUS_E = 349298408U;
		public static uint PLAY_SCALE_CLONETAUNTS01 = 1099261008U;
		public static uint PLAY_SCALE_CLONETAUNTS02 = 1099261011U;
		public static uint PLAY_SCALE_CLONETAUNTS03 = 1099261010U;
		public static uint PLAY_SCALE_CLONETAUNTS04 = 1099261013U;
		public static uint PLAY_SCALE_CLONETAUNTS05 = 1099261012U;
		public static uint PLAY_SCALE_CLONETAUNTS06 = 1099261015U;
		public static uint PLAY_SCALE_CLONETAUNTS07 = 1099261014U;
		public static uint PLAY_SCALE_CLONETAUNTS08 = 1099261017U;
		public static uint PLAY_SCALE_CLONETAUNTS09 = 1099261016U;
		public static uint PLAY_SCALE_DIVE_IN = 926311937U;
		public static uint PLAY_SCALE_DIVE_OUT = 10368768U;
		public static uint PLAY_SCALE_DROWN_MC = 845006910U;
		public static uint PLAY_SCALE_ENVIRONMENT = 2242346258U;
		public static uint PLAY_SCALE_EXTRATAUNT01 = 999092576U;
		public static uint PLAY_SCALE_EXTRATAUNT02 = 999092579U;
		public static uint PLAY_SCALE_EXTRATAUNT03 = 999092578U;
		public static uint PLAY_SCALE_EXTRATAUNT04 = 999092581U;
		public static uint PLAY_SCALE_EXTRATAUNT05 = 999092580U;
		public static uint PLAY_SCALE_EXTRATAUNT06 = 999092583U;
		public static uint PLAY_SCALE_EXTRATAUNT07 = 999092582U;
		public static uint PLAY_SCALE_EXTRATAUNT08 = 999092585U;
		public static uint PLAY_SCALE_EXTRATAUNT09 = 999092584U;
		public static uint PLAY_SCALE_FIGHT01 = 298407454U;
		public static uint PLAY_SCALE_FIGHT02 = 298407453U;
		public static uint PLAY_SCALE_FIGHT03 = 298407452U;
		public static uint PLAY_SCALE_FIGHT04 = 298407451U;
		public static uint PLAY_SCALE_FURY = 2088860431U;
		public static uint PLAY_SCALE_GRAB_FAIL_KICK_OFF = 2050301543U;
		public static uint PLAY_SCALE_INTRO_MASTER = 3488086148U;
		public static uint PLAY_SCALE_KO_RECOVER = 836509824U;
		public static uint PLAY_SCALE_OUTRO_MASTER = 3650301461U;
		public static uint PLAY_SCALE_OUTRO01 = 1604121557U;
		public static uint PLAY_SCALE_OUTRO02 = 1604121558U;
		public static uint PLAY_SCALE_PATH = 662543502U;
		public static uint PLAY_SCALE_PATH01_A = 2818639575U;
		public static uint PLAY_SCALE_PATH01_B = 2818639572U;
		public static uint PLAY_SCALE_PATH01_C = 2818639573U;
		public static uint PLAY_SCALE_PATH02 = 2352819708U;
		public static uint PLAY_SCALE_PATH03 = 2352819709U;
		public static uint PLAY_SCALE_PATH04 = 2352819706U;
		public static uint PLAY_SCALE_PATH05_A = 2818051131U;
		public static uint PLAY_SCALE_PATH05_B = 2818051128U;
		public static uint PLAY_SCALE_PATH05_C = 2818051129U;
		public static uint PLAY_SCALE_PATH06_A = 2817506804U;
		public static uint PLAY_SCALE_PATH06_B = 2817506807U;
		public static uint PLAY_SCALE_PATH07 = 2352819705U;
		public static uint PLAY_SCALE_PATH08_A = 1743444934U;
		public static uint PLAY_SCALE_PATH08_B = 1743444933U;
		public static uint PLAY_SCALE_PATH08_C = 1743444932U;
		public static uint PLAY_SCALE_PATH08_D = 1743444931U;
		public static uint PLAY_SCALE_PATH09 = 2352819703U;
		public static uint PLAY_SCALE_PATH10 = 2369597265U;
		public static uint PLAY_SCALE_PATH11 = 2369597264U;
		public static uint PLAY_SCALE_PATH12 = 2369597267U;
		public static uint PLAY_SCALE_PATH13 = 2369597266U;
		public static uint PLAY_SCALE_POST_COMBAT_PATH = 3517356534U;
		public static uint PLAY_SCALE_SHORTTAUNTS01 = 2391104157U;
		public static uint PLAY_SCALE_SHORTTAUNTS02 = 2391104158U;
		public static uint PLAY_SCALE_SHORTTAUNTS03 = 2391104159U;
		public static uint PLAY_SCALE_SHORTTAUNTS04 = 2391104152U;
		public static uint PLAY_SCALE_SHORTTAUNTS05 = 2391104153U;
		public static uint PLAY_SCALE_SHORTTAUNTS06 = 2391104154U;
		public static uint PLAY_SCALE_SQUEEZE_MC = 2316241104U;
		public static uint PLAY_SCALE_STANDUP = 905902638U;
		public static uint PLAY_SCALE_UNDERWATER01 = 3274245205U;
		public static uint PLAY_SCALE_UNDERWATER02 = 3274245206U;
		public static uint PLAY_SCALE_UNDERWATER03 = 3274245207U;
		public static uint PLAY_SCALE_WAITING01_A = 2502951217U;
		public static uint PLAY_SCALE_WAITING01_B = 2502951218U;
		public static uint PLAY_SCALE_WAITING02 = 990986614U;
		public static uint PLAY_SCALE_YELLOW_SHOOT = 368592663U;
		public static uint PLAY_SCYTHE_COMBO_X2 = 3700200602U;
		public static uint PLAY_SCYTHE_COMBO_X3 = 3700200603U;
		public static uint PLAY_SCYTHE_COMBO_X4 = 3700200604U;
		public static uint PLAY_SCYTHE_GROUNDSTAB = 2714912904U;
		public static uint PLAY_SCYTHE_GROUNDWAVE = 1291553203U;
		public static uint PLAY_SCYTHE_MOVEMENT = 43788410U;
		public static uint PLAY_SCYTHE_SHEATH_OUT = 1967742275U;
		public static uint PLAY_SCYTHE_WHOOSH = 1445976975U;
		public static uint PLAY_SFX_ENV_NEMESIS_AMB_LOOP = 380327588U;
		/// <summary>
		/// PLAY_SFX_VOLUME (1928015292) and PLAY_VOICE_VOLUME (2959205941) in this class are
		/// different numbers from the GAME_PARAMETERS entries SFX_VOLUME (1564184899) and
		/// VOICE_VOLUME (3538560642), despite the shared wording.
		/// </summary>
		public static uint PLAY_SFX_VOLUME = 1928015292U;
		public static uint PLAY_SHIELD = 1988178265U;
		public static uint PLAY_SHIELD_HIT = 2983286443U;
		public static uint PLAY_SLASH = 4237055289U;
		public static uint PLAY_SLASH_CHARGE = 1394455992U;
		public static uint PLAY_SLASH_CHARGE_MAX = 3426419475U;
		public static uint PLAY_SLASH_MAX = 1392562702U;
		public static uint PLAY_SLASH_POWER = 2280757367U;
		public static uint PLAY_SLIDE = 3715669161U;
		public static uint PLAY_SMALL_CAST = 2017556135U;
		public static uint PLAY_START_MARKER = 4057051923U;
		public static uint PLAY_STUN = 4125731682U;
		public static uint PLAY_STUN_NEMESIS = 3535832423U;
		public static uint PLAY_SWORD = 1191497377U;
		public static uint PLAY_SWORD_FATHER = 2445935630U;
		public static uint PLAY_SWORD_SLICE_GRAB = 2818299859U;
		public static uint PLAY_SWORD_WHOOSH = 2468916862U;
		public static uint PLAY_SWORD_WHOOSH_01 = 1229892876U;
		public static uint PLAY_SWORD_WHOOSH_LIGHT = 1003421283U;
		public static uint PLAY_SWORDEARTHSTAB = 4191379339U;
		public static uint PLAY_TELEPORT_IN = 954393775U;
		public static uint PLAY_TELEPORT_OUT = 1160940194U;
		public static uint PLAY_TGBCHEAT = 1746069190U;
		/// <summary>
		/// 4294791692 lies only 175603 below uint.MaxValue (4294967295). Cast unchecked to int it
		/// reads −175604, and adding more than 175603 to it in unchecked uint arithmetic wraps past
		/// zero.
		/// </summary>
		public static uint PLAY_TREE_01 = 4294791692U;
		public static uint PLAY_UNSEATH_GRAB = 1091917293U;
		public static uint PLAY_VOICE_BONUS01 = 3708738253U;
		public static uint PLAY_VOICE_BONUS02 = 3708738254U;
		public static uint PLAY_VOICE_BONUS03_A = 3556496839U;
		public static uint PLAY_VOICE_BONUS03_B = 3556496836U;
		public static uint PLAY_VOICE_BONUS03_C = 3556496837U;
		public static uint PLAY_VOICE_BONUS03_D = 3556496834U;
		public static uint PLAY_VOICE_BONUS04_A = 3555364068U;
		public static uint PLAY_VOICE_BONUS04_B = 3555364071U;
		public static uint PLAY_VOICE_ENVIRONMENT = 1507064958U;
		/// <summary>
		/// None of the GAMEOVER play entries listed here has a STOP_ field of its own. The only
		/// stop with GAMEOVER in its name is STOP_VOICES_GAMEOVER (2293412188), whose VOICES
		/// spelling differs from the VOICE_ prefix used here.
		/// </summary>
		public static uint PLAY_VOICE_GAMEOVER_AVENGER = 13699304U;
		public static uint PLAY_VOICE_GAMEOVER_CHALLENGER = 2186256701U;
		public static uint PLAY_VOICE_GAMEOVER_FATHER = 91578148U;
		public static uint PLAY_VOICE_GAMEOVER_HORN = 2532859769U;
		public static uint PLAY_VOICE_GAMEOVER_LAW = 1151166938U;
		public static uint PLAY_VOICE_GAMEOVER_MAZE = 1024501787U;
		public static uint PLAY_VOICE_GAMEOVER_MOTHERSHIP = 2647250985U;
		public static uint PLAY_VOICE_GAMEOVER_NEMESIS = 1071592062U;
		public static uint PLAY_VOICE_GAMEOVER_SCALE = 345100652U;
		public static uint PLAY_VOICE_GAMEOVER_WING = 3733758615U;
		public static uint PLAY_VOICE_GAMEOVER_WISE = 3683425874U;
		public static uint PLAY_VOICE_INTRO = 1905165131U;
		public static uint PLAY_VOICE_INTRO_MASTER = 845191848U;
		public static uint PLAY_VOICE_LASTGATE_01 = 2425166856U;
		public static uint PLAY_VOICE_LASTGATE_02_A = 542332267U;
		public static uint PLAY_VOICE_LASTGATE_02_B = 542332264U;
		public static uint PLAY_VOICE_LASTGATE_03 = 2425166858U;
		public static uint PLAY_VOICE_LASTGATE_04 = 2425166861U;
		public static uint PLAY_VOICE_LASTGATE_05 = 2425166860U;
		public static uint PLAY_VOICE_PATH01 = 2266586851U;
		public static uint PLAY_VOICE_PATH02_A = 3714006796U;
		public static uint PLAY_VOICE_PATH02_B = 3714006799U;
		public static uint PLAY_VOICE_PATH03 = 2266586849U;
		public static uint PLAY_VOICE_PATH04 = 2266586854U;
		public static uint PLAY_VOICE_PATH05_A = 3715139823U;
		public static uint PLAY_VOICE_PATH05_B = 3715139820U;
		public static uint PLAY_VOICE_PATH06 = 2266586852U;
		public static uint PLAY_VOICE_PATH07 = 2266586853U;
		public static uint PLAY_VOICE_PATH08 = 2266586858U;
		public static uint PLAY_VOICE_PATH09_A = 3715728011U;
		public static uint PLAY_VOICE_PATH09_B = 3715728008U;
		public static uint PLAY_VOICE_PATH10 = 2283364437U;
		public static uint PLAY_VOICE_PATH11 = 2283364436U;
		public static uint PLAY_VOICE_PATH12 = 2283364439U;
		public static uint PLAY_VOICE_TITLEMENU_CHALLENGER = 2650227886U;
		public static uint PLAY_VOICE_TITLEMENU_FATHER = 1302204155U;
		public static uint PLAY_VOICE_TITLEMENU_FREEWORLD = 4241134405U;
		public static uint PLAY_VOICE_TITLEMENU_HORN = 295771814U;
		public static uint PLAY_VOICE_TITLEMENU_LAW = 2896519411U;
		public static uint PLAY_VOICE_TITLEMENU_MAZE = 1369055940U;
		public static uint PLAY_VOICE_TITLEMENU_MOTHERSHIP = 2535524470U;
		public static uint PLAY_VOICE_TITLEMENU_NEMESIS = 1125600079U;
		/// <summary>
		/// NEWGAME (3298396939) and NEWGAMEPLUS (3560703835) are separate entries, even though one
		/// name is a prefix of the other.
		/// </summary>
		public static uint PLAY_VOICE_TITLEMENU_NEWGAME = 3298396939U;
		public static uint PLAY_VOICE_TITLEMENU_NEWGAMEPLUS = 3560703835U;
		public static uint PLAY_VOICE_TITLEMENU_SCALE = 2192298537U;
		public static uint PLAY_VOICE_TITLEMENU_VOICE = 377911021U;
		public static uint PLAY_VOICE_TITLEMENU_WING = 1475509028U;
		public static uint PLAY_VOICE_TITLEMENU_WISE = 1391620865U;
		public static uint PLAY_VOICE_VOLUME = 2959205941U;
		public static uint PLAY_WARNING_STRIKE_NPC = 60619747U;
		public static uint PLAY_WATER = 441572235U;
		public static uint PLAY_WATERFALL_BIG_01 = 2854578795U;
		public static uint PLAY_WATERFALL_SMALL_01 = 2744775086U;
		public static uint PLAY_WEAPON_LAW_MELEE_IMPACT_RECEIVED = 480217895U;
		public static uint PLAY_WEAPON_MELEE_PARRY = 121552480U;
		public static uint PLAY_WEAPON_MELEE_PARRY_COUNTER = 3142391289U;
		public static uint PLAY_WEAPON_RANGE_PARRY = 2940224095U;
		public static uint PLAY_WHEEL_START = 419260298U;
		public static uint PLAY_WHEEL_STOP = 1674931170U;
		public static uint PLAY_WHEELS = 2954732310U;
		public static uint PLAY_WHEELS_INTRO_NEMESIS = 1549769784U;
		public static uint PLAY_WIND_AIR_01 = 1411454045U;
		public static uint PLAY_WIND_HOLE = 2596685741U;
		public static uint PLAY_WIND_LOOP = 1382237661U;
		public static uint PLAY_WIND_LOOP_01 = 3439881337U;
		public static uint PLAY_WING_ARENA = 2111612659U;
		public static uint PLAY_WING_ATTACKHEAVY = 3090460771U;
		public static uint PLAY_WING_ATTACKLIGHT = 1346883450U;
		public static uint PLAY_WING_BODYFALL = 2833217485U;
		public static uint PLAY_WING_BONUS01 = 4238812402U;
		public static uint PLAY_WING_BONUS02 = 4238812401U;
		public static uint PLAY_WING_BONUS03 = 4238812400U;
		public static uint PLAY_WING_BONUS04 = 4238812407U;
		public static uint PLAY_WING_BREATHINGLIGHT = 4042412564U;
		public static uint PLAY_WING_BRIDGE_MASTER = 888556042U;
		public static uint PLAY_WING_CHARGE = 2240592026U;
		public static uint PLAY_WING_CHARGE_CAST = 1109595252U;
		public static uint PLAY_WING_DODGE = 133025027U;
		public static uint PLAY_WING_EASTEREGG01 = 1221887290U;
		public static uint PLAY_WING_EASTEREGG01_A = 2417748130U;
		public static uint PLAY_WING_EASTEREGG01_B = 2417748129U;
		public static uint PLAY_WING_EASTEREGG02 = 1221887289U;
		public static uint PLAY_WING_EASTEREGG03 = 1221887288U;
		public static uint PLAY_WING_EASTEREGG04 = 1221887295U;
		public static uint PLAY_WING_EASTEREGG05 = 1221887294U;
		public static uint PLAY_WING_EFFORTHEAVY = 2340780049U;
		public static uint PLAY_WING_EFFORTLIGHT = 1393675616U;
		public static uint PLAY_WING_EXTRATAUNTS1 = 1387857160U;
		public static uint PLAY_WING_EXTRATAUNTS2 = 1387857163U;
		public static uint PLAY_WING_EXTRATAUNTS3 = 1387857162U;
		public static uint PLAY_WING_EXTRATAUNTS4_A = 3278161817U;
		public static uint PLAY_WING_EXTRATAUNTS4_B = 3278161818U;
		public static uint PLAY_WING_EXTRATAUNTS5 = 1387857164U;
		public static uint PLAY_WING_FIGHT01 = 1590985369U;
		public static uint PLAY_WING_FIGHT02 = 1590985370U;
		public static uint PLAY_WING_FIGHT03_A = 2409496987U;
		public static uint PLAY_WING_FIGHT03_B = 2409496984U;
		public static uint PLAY_WING_FIGHT04 = 1590985372U;
		public static uint PLAY_WING_FIGHT05 = 1590985373U;
		public static uint PLAY_WING_FIGHT06 = 1590985374U;
		public static uint PLAY_WING_FIGHT07 = 1590985375U;
		public static uint PLAY_WING_FIGHT08 = 1590985360U;
		public static uint PLAY_WING_FIGHT09 = 1590985361U;
		public static uint PLAY_WING_FIGHT10 = 1607762955U;
		public static uint PLAY_WING_FIGHT11_A = 1009460050U;
		public static uint PLAY_WING_FIGHT11_B = 1009460049U;
		public static uint PLAY_WING_FIGHT12 = 1607762953U;
		public static uint PLAY_WING_FIGHT13 = 1607762952U;
		public static uint PLAY_WING_FIGHT14 = 1607762959U;
		public static uint PLAY_WING_FIGHT15 = 1607762958U;
		public static uint PLAY_WING_FOOTSTEPS = 2904708079U;
		public static uint PLAY_WING_FURY = 2022210054U;
		public static uint PLAY_WING_FURY1 = 3302496067U;
		public static uint PLAY_WING_FURY1_A = 2235364787U;
		public static uint PLAY_WING_FURY2 = 3302496064U;
		public static uint PLAY_WING_GAMEOVER_MC_WAKE_JUMP_AWAY = 2201263080U;
		public static uint PLAY_WING_GO_PHASE1 = 3677139245U;
		public static uint PLAY_WING_GO_PHASE2 = 3677139246U;
		public static uint PLAY_WING_GO_PHASE3 = 3677139247U;
		public static uint PLAY_WING_HALL_AMBIENCE = 3426430402U;
		public static uint PLAY_WING_HURTHEAVY = 2804996714U;
		public static uint PLAY_WING_HURTLIGHT = 351364623U;
		public static uint PLAY_WING_INTRO_MASTER = 2544215345U;
		public static uint PLAY_WING_INVULNERABILITY_SHIELD = 492899833U;
		public static uint PLAY_WING_JUMP = 3639321106U;
		public static uint PLAY_WING_LAUGH = 1241398205U;
		public static uint PLAY_WING_LAZER_CAST = 185635140U;
		public static uint PLAY_WING_LAZER_IMPACT = 558216115U;
		public static uint PLAY_WING_MOVE_QUICK = 2571279489U;
		public static uint PLAY_WING_MOVE_WHIRL = 826266896U;
		public static uint PLAY_WING_OUTRO = 3236237135U;
		public static uint PLAY_WING_OUTRO_MASTER = 2627615876U;
		public static uint PLAY_WING_PATH = 3453646727U;
		public static uint PLAY_WING_PATH01 = 3030362078U;
		public static uint PLAY_WING_PATH01_A = 439820382U;
		public static uint PLAY_WING_PATH01_B = 439820381U;
		public static uint PLAY_WING_PATH02 = 3030362077U;
		public static uint PLAY_WING_PATH03 = 3030362076U;
		public static uint PLAY_WING_PATH03_A = 3660725808U;
		public static uint PLAY_WING_PATH03_B = 3660725811U;
		public static uint PLAY_WING_PATH03_C = 3660725810U;
		public static uint PLAY_WING_PATH04 = 3030362075U;
		public static uint PLAY_WING_PATH05 = 3030362074U;
		public static uint PLAY_WING_PATH06 = 3030362073U;
		public static uint PLAY_WING_PATH07 = 3030362072U;
		public static uint PLAY_WING_PATH08 = 3030362071U;
		public static uint PLAY_WING_PYLONS_DESTRUCTION = 1722279128U;
		public static uint PLAY_WING_PYLONS_IMPACT = 1804655114U;
		public static uint PLAY_WING_PYLONSTANCE_LOOP = 2575633171U;
		public static uint PLAY_WING_RIPPLE_EFFECT_CAST = 4155062714U;
		public static uint PLAY_WING_SHOCKWAVES = 2761367478U;
		public static uint PLAY_WING_SHORTTAUNTS01 = 2275704838U;
		public static uint PLAY_WING_SHORTTAUNTS02 = 2275704837U;
		public static uint PLAY_WING_SHORTTAUNTS03 = 2275704836U;
		public static uint PLAY_WING_SHORTTAUNTS04 = 2275704835U;
		public static uint PLAY_WING_SHORTTAUNTS05 = 2275704834U;
		public static uint PLAY_WING_SHORTTAUNTS06 = 2275704833U;
		public static uint PLAY_WING_SWIPEMELEE_CAST = 723899898U;
		public static uint PLAY_WING_SWIPEMELEE_PREPA = 253698051U;
		public static uint PLAY_WING_SWIPESHOOT_CAST = 1988612481U;
		public static uint PLAY_WING_SWIPESHOOT_PREPA = 662013486U;
		public static uint PLAY_WING_TOSTANCE3_1 = 1411727752U;
		public static uint PLAY_WING_TOSTANCE3_2 = 1411727755U;
		public static uint PLAY_WING_VOICE_BONUS01 = 696857845U;
		public static uint PLAY_WING_VOICE_BONUS02 = 696857846U;
		public static uint PLAY_WING_VOICE_BONUS02_A = 896514758U;
		public static uint PLAY_WING_VOICE_BONUS02_B = 896514757U;
		public static uint PLAY_WING_VOICE_BONUS03 = 696857847U;
		public static uint PLAY_WING_WEAPON_RANGE_BULLET_SPAWN_CAST = 3919271531U;
		public static uint PLAY_WING_WEAPON_RANGE_CLUSTER_MEDIUM_BULLET_CAST = 3574883520U;
		public static uint PLAY_WING_WEAPON_RANGE_CLUSTER_MEDIUM_BULLET_DESTROY = 1516619221U;
		public static uint PLAY_WING_WEAPON_RANGE_CLUSTER_MEDIUM_BULLET_IMPACT = 966181095U;
		public static uint PLAY_WING_WEAPON_RANGE_CLUSTER_MEDIUM_BULLET_VANISH = 4018438896U;
		public static uint PLAY_WING_WEAPON_RANGE_SPECIAL_BIGBULLET_CAST = 944434367U;
		public static uint PLAY_WING_WEAPON_RANGE_SPECIAL_BIGBULLET_IMPACT = 3949031844U;
		public static uint PLAY_WING_WEAPON_RANGE_SPECIAL_BIGBULLET_VANISH = 940970339U;
		public static uint PLAY_WING_WEAPON_RANGE_WINDWAVE_CAST = 802521620U;
		public static uint PLAY_WING_WEAPON_SHIELD_IMPACT = 1377498055U;
		public static uint PLAY_WING_WINGS_CAST = 1218378384U;
		public static uint PLAY_WING_WINGS_PREPA = 1318694649U;
		public static uint PLAY_WINGFLAP = 4186743482U;
		public static uint PLAY_WINGFLAP_LIGHT = 2779606591U;
		public static uint PLAY_WISE_ATTACKHEAVY = 3265980218U;
		public static uint PLAY_WISE_ATTACKLIGHT = 233887807U;
		public static uint PLAY_WISE_BONUS = 3019924714U;
		public static uint PLAY_WISE_BONUS_A = 756307442U;
		public static uint PLAY_WISE_BONUS_B = 756307441U;
		public static uint PLAY_WISE_BONUS02_A = 2521994708U;
		public static uint PLAY_WISE_BONUS02_B = 2521994711U;
		public static uint PLAY_WISE_BONUS02_C = 2521994710U;
		public static uint PLAY_WISE_BREATHINGHEAVY = 1254230242U;
		public static uint PLAY_WISE_BREATHINGLIGHT = 561562519U;
		public static uint PLAY_WISE_BRIDGE_PLATEFORM_CONNECT = 2430118454U;
		public static uint PLAY_WISE_BRIDGE_PLATEFORM_MOVE_LOOP = 2628243184U;
		public static uint PLAY_WISE_BRIDGE_PLATEFORM_MOVE_WAVE = 277636801U;
		public static uint PLAY_WISE_CHARGE = 3344688697U;
		public static uint PLAY_WISE_COMBOATTACK = 2460047657U;
		public static uint PLAY_WISE_DEAD = 2711614623U;
		public static uint PLAY_WISE_DODGE = 1287313014U;
		public static uint PLAY_WISE_EFFORTHEAVY = 3184260424U;
		public static uint PLAY_WISE_EFFORTLIGHT = 1631984653U;
		public static uint PLAY_WISE_ENVIRONMENT = 537094380U;
		public static uint PLAY_WISE_EXTRA = 1481276205U;
		public static uint PLAY_WISE_EXTRATAUNTS01 = 690537263U;
		public static uint PLAY_WISE_EXTRATAUNTS02 = 690537260U;
		public static uint PLAY_WISE_EXTRATAUNTS03 = 690537261U;
		public static uint PLAY_WISE_EXTRATAUNTS04 = 690537258U;
		public static uint PLAY_WISE_FAST = 2860133383U;
		public static uint PLAY_WISE_FIGHT = 3894148793U;
		public static uint PLAY_WISE_FIGHT05 = 3461437540U;
		public static uint PLAY_WISE_FIGHT06 = 3461437543U;
		public static uint PLAY_WISE_FIGHT07 = 3461437542U;
		public static uint PLAY_WISE_FIGHT08_A = 1934685725U;
		public static uint PLAY_WISE_FIGHT08_B = 1934685726U;
		public static uint PLAY_WISE_FIGHT08_C = 1934685727U;
		public static uint PLAY_WISE_FIGHT09_A = 3008306372U;
		public static uint PLAY_WISE_FIGHT09_B = 3008306375U;
		public static uint PLAY_WISE_FIGHT09_C = 3008306374U;
		public static uint PLAY_WISE_FREEZE01 = 1653930245U;
		public static uint PLAY_WISE_FREEZE02 = 1653930246U;
		public static uint PLAY_WISE_FREEZE03 = 1653930247U;
		public static uint PLAY_WISE_FURY = 2979548405U;
		public static uint PLAY_WISE_GO = 1159994587U;
		public static uint PLAY_WISE_GROUND_FIRE_CAST = 2425702999U;
		public static uint PLAY_WISE_GROUND_FIRE_PREPA = 2744205460U;
		public static uint PLAY_WISE_GROUND_FIRE_VANISH = 734460363U;
		public static uint PLAY_WISE_HOVER_FX = 102983334U;
		public static uint PLAY_WISE_HURTHEAVY = 4051542187U;
		public static uint PLAY_WISE_HURTLIGHT = 2809005746U;
		public static uint PLAY_WISE_IGSREWIND1 = 182118450U;
		public static uint PLAY_WISE_IGSREWIND2 = 182118449U;
		public static uint PLAY_WISE_IGSREWIND3 = 182118448U;
		public static uint PLAY_WISE_IGSREWIND4 = 182118455U;
		public static uint PLAY_WISE_IGSREWIND5 = 182118454U;
		public static uint PLAY_WISE_IGSREWIND6 = 182118453U;
		public static uint PLAY_WISE_IGSREWIND7 = 182118452U;
		public static uint PLAY_WISE_INTRO_MASTER = 655759402U;
		public static uint PLAY_WISE_JUMP = 2369605293U;
		public static uint PLAY_WISE_LAUGH = 88482540U;
		public static uint PLAY_WISE_MC_GETUP = 817654559U;
		public static uint PLAY_WISE_OUTRO_MASTER = 2997371667U;
		public static uint PLAY_WISE_PATH = 44262372U;
		public static uint PLAY_WISE_PATH01_A = 106763393U;
		public static uint PLAY_WISE_PATH01_B = 106763394U;
		public static uint PLAY_WISE_PATH02_A = 3328213462U;
		public static uint PLAY_WISE_PATH02_B = 3328213461U;
		public static uint PLAY_WISE_PATH02_C = 3328213460U;
		public static uint PLAY_WISE_PATH03_A = 107160943U;
		public static uint PLAY_WISE_PATH03_B = 107160940U;
		public static uint PLAY_WISE_PATH03_C = 107160941U;
		public static uint PLAY_WISE_PATH03_D = 107160938U;
		public static uint PLAY_WISE_PATH03B = 2925995847U;
		public static uint PLAY_WISE_PATH03B_A = 1586802191U;
		public static uint PLAY_WISE_PATH03B_B = 1586802188U;
		public static uint PLAY_WISE_PATH03B_C = 1586802189U;
		public static uint PLAY_WISE_PATH03B_D = 1586802186U;
		public static uint PLAY_WISE_PATH04 = 2187757408U;
		public static uint PLAY_WISE_PILLARS = 3850763360U;
		public static uint PLAY_WISE_POST_PATH = 2499251055U;
		public static uint PLAY_WISE_SHIELD1 = 3063101283U;
		public static uint PLAY_WISE_SHIELD2 = 3063101280U;
		public static uint PLAY_WISE_SHIELD3 = 3063101281U;
		public static uint PLAY_WISE_SHORTTAUNTS01 = 2980854539U;
		public static uint PLAY_WISE_SHORTTAUNTS02 = 2980854536U;
		public static uint PLAY_WISE_SHORTTAUNTS03 = 2980854537U;
		public static uint PLAY_WISE_SHORTTAUNTS04 = 2980854542U;
		public static uint PLAY_WISE_SHORTTAUNTS05 = 2980854543U;
		public static uint PLAY_WISE_SHORTTAUNTS06 = 2980854540U;
		public static uint PLAY_WISE_TELEKINESIS_CAST = 3806220849U;
		public static uint PLAY_WISE_TELEKINESIS_PREPA = 1179551198U;
		public static uint PLAY_WISE_TELEKINESIS_VANISH = 4286627265U;
		public static uint PLAY_WISE_TRANSITION01 = 217462013U;
		public static uint PLAY_WISE_TRANSITION02 = 217462014U;
		public static uint PLAY_WISE_WAITING = 2277855690U;
		public static uint PLAY_WISEOUTRO = 626583527U;
		public static uint PLAY_YELLOWPATTERN = 1862674372U;
		/// <summary>
		/// Only four RESTART_ entries exist, for FATHER, LAW, NEMESIS and WISE; no other name in
		/// this class has a RESTART_ field.
		/// </summary>
		public static uint RESTART_FATHER = 223757491U;
		public static uint RESTART_LAW = 2702974875U;
		public static uint RESTART_NEMESIS = 156495543U;
		public static uint RESTART_WISE = 491495353U;
		public static uint RESUME_ALL = 3679762312U;
		/// <summary>
		/// STOP_ALL at 452547817 fits in int, unlike PAUSE_ALL and RESUME_ALL, which turn negative
		/// when cast.
		/// </summary>
		public static uint STOP_ALL = 452547817U;
		public static uint STOP_CHALLENGER_ARENA = 508548295U;
		public static uint STOP_CHALLENGER_ENVIRONMENT = 3856085365U;
		public static uint STOP_CHALLENGER_PATH = 1488603467U;
		public static uint STOP_CHALLENGER_POST_PATH = 3207218446U;
		public static uint STOP_CHOICE_UI_SELECT = 2066874929U;
		public static uint STOP_CUTSCENE_LAW_INTRO_CHARGESTICK = 1678797335U;
		public static uint STOP_CUTSCENE_LAW_INTRO_SHIELD = 1584881798U;
		public static uint STOP_CUTSCENE_LAW_INTRO_ZOOMBACK = 1461273013U;
		public static uint STOP_CUTSCENE_LAW_OUTRO_EXECUTE = 2859457857U;
		public static uint STOP_CUTSCENE_LAW_OUTRO_HAND = 996537239U;
		public static uint STOP_CUTSCENE_LAW_OUTRO_SWORDOUT = 1135299085U;
		public static uint STOP_CUTSCENES = 2014376323U;
		public static uint STOP_DESTROY_EARTH = 3263659019U;
		public static uint STOP_DIVEIN_LOOP = 3951130340U;
		public static uint STOP_DROID_SCANNER = 839802933U;
		public static uint STOP_FATHER_ENERGY_AOE_LOOP_01 = 2293661700U;
		public static uint STOP_FATHER_ENERGY_WAVE_LONG_01 = 586581802U;
		public static uint STOP_FATHER_ENVIRONEMENT = 4041836641U;
		public static uint STOP_FATHER_FIGHT = 2976837369U;
		public static uint STOP_FATHER_PATH = 3364354340U;
		public static uint STOP_FATHER_POST_FIGHT_PATH = 3501143994U;
		public static uint STOP_FATHER_SWORD_BEAM_CHARGE_01 = 674133761U;
		public static uint STOP_FREEWORLD_ENVIRONMENT = 321139256U;
		public static uint STOP_GARDEN_AMBIENCE = 2359019050U;
		public static uint STOP_GUN_CHARGE = 2514937773U;
		public static uint STOP_HALL_AMBIENCE = 2115896396U;
		public static uint STOP_HEADBEAM = 3422658479U;
		public static uint STOP_HEADSHOT_CHARGE = 734225965U;
		public static uint STOP_HORN_ARENA = 2034809495U;
		public static uint STOP_HORN_ENVIRONMENT = 324249605U;
		public static uint STOP_HORN_PATH = 4003822043U;
		public static uint STOP_HORN_POST_FIGHT_PATH = 1194015415U;
		public static uint STOP_JET_THRUST = 1003697606U;
		public static uint STOP_LASER_LOW_VOLUME = 1138714143U;
		public static uint STOP_LAW_ENV_LIGHTNING_SCRIPT = 2131482123U;
		public static uint STOP_LAW_ENV_LIGTHNINGSTRIKEFLASH = 3663385209U;
		public static uint STOP_LAW_FORCEFIELD_LOOP = 4260311201U;
		public static uint STOP_LAW_FURY_RANGE = 2134168389U;
		public static uint STOP_LAW_LIGTHNINGSTRIKEFLASH = 3109034805U;
		public static uint STOP_LAW_MUSIC_ARENA = 940981532U;
		public static uint STOP_LAW_MUSIC_PATH = 1655167558U;
		public static uint STOP_LAW_MUSIC_PATH_POSTCOMBAT = 923064031U;
		public static uint STOP_LAW_WEAPON_ANGULARWAVE_PROJECTILE = 3118343187U;
		public static uint STOP_LAW_WEAPON_BOOMERANG_PROJECTILE = 446495168U;
		public static uint STOP_LAW_WEAPON_GRAB_PREPA = 2646318731U;
		public static uint STOP_LAW_WEAPON_GRABMPEFAIL = 217071916U;
		public static uint STOP_MAZE_ARENA = 3827810789U;
		public static uint STOP_MAZE_ENVIRONMENT = 2209893195U;
		public static uint STOP_MAZE_PATH = 1174320797U;
		public static uint STOP_MC_BOOST_CHARGE = 1821752491U;
		public static uint STOP_MC_BOOST_CHARGE_MAX = 386137940U;
		public static uint STOP_MOTHERSHIP_ARENA = 2262582575U;
		public static uint STOP_MOTHERSHIP_CHOICE = 3436710771U;
		public static uint STOP_MOTHERSHIP_INVASION = 327617883U;
		public static uint STOP_MOTHERSHIP_PATH = 3755214339U;
		public static uint STOP_MOTHERSHIP_REBELLION = 4047284464U;
		public static uint STOP_MOTHERSHIP_UI_SELECT_AND_HOLD = 2202714171U;
		public static uint STOP_MUSIC_CONTINUE_LOOP = 4179454820U;
		public static uint STOP_MUSIC_END_LEVEL = 436954120U;
		public static uint STOP_MUSIC_INTRO = 521330730U;
		public static uint STOP_NEMESIS_FIGHT = 761103735U;
		public static uint STOP_NEMESIS_PATH = 1324665662U;
		public static uint STOP_NEMESIS_VOICE = 2250737239U;
		public static uint STOP_RAINFALL_IMPACT_GROUND = 3415644524U;
		public static uint STOP_RAINFALL_LOOP = 3980194734U;
		public static uint STOP_SABER_CHARGE = 3415625294U;
		public static uint STOP_SCALE_ARENA = 3017674586U;
		public static uint STOP_SCALE_ENVIRONMENT = 885147208U;
		public static uint STOP_SCALE_PATH = 2648523928U;
		public static uint STOP_SCALE_POST_COMBAT_PATH = 3338530340U;
		public static uint STOP_SLASH_CHARGE = 2706860878U;
		public static uint STOP_VOICE_ENVIRONMENT = 1262316464U;
		public static uint STOP_VOICE_PATH = 1587187008U;
		public static uint STOP_VOICES_GAMEOVER = 2293412188U;
		public static uint STOP_WATER = 86541213U;
		public static uint STOP_WIND_AIR = 764676535U;
		public static uint STOP_WIND_LOOP_01 = 3166496343U;
		public static uint STOP_WING_ARENA = 652055913U;
		public static uint STOP_WING_CHARGE_CAST = 888687202U;
		public static uint STOP_WING_FURY = 2446800824U;
		public static uint STOP_WING_INVULNERABILITY_SHIELD = 565687919U;
		public static uint STOP_WING_LAZER = 3624470448U;
		public static uint STOP_WING_PATH = 783603777U;
		public static uint STOP_WING_PYLONSTANCE_LOOP = 3384076829U;
		public static uint STOP_WING_SWIPESHOOT = 537760583U;
		public static uint STOP_WISE_BRIDGE_PLATEFORM_MOVE_LOOP = 3463472138U;
		public static uint STOP_WISE_ENVIRONMENT = 4081259838U;
		public static uint STOP_WISE_FIGHT = 2303058067U;
		public static uint STOP_WISE_GROUND_FIRE_CAST = 2806331605U;
		public static uint STOP_WISE_GROUND_FIRE_PREPA = 493749130U;
		/// <summary>
		/// STOP_WISE_GROUND_WAVE_CAST has no PLAY_ field with the same suffix, while the two
		/// GROUND_FIRE stops above it match PLAY_ entries by name.
		/// </summary>
		public static uint STOP_WISE_GROUND_WAVE_CAST = 4003898968U;
		public static uint STOP_WISE_PATH = 918318610U;
		/// <summary>
		/// STOP_WISE_POST_PATH (1355668421) matches PLAY_WISE_POST_PATH (2499251055) by suffix
		/// only. Nothing in this class depends on where a field is placed, so a new entry needs
		/// just a unique field name.
		/// </summary>
		public static uint STOP_WISE_POST_PATH = 1355668421U;
	}

	/// <summary>
	/// STATES holds one nested class per group. In each, GROUP names the group and the inner STATE
	/// class lists the values for it. The inner classes all share the name STATE, so they are
	/// reached through their group, as in AK.STATES.LAW_ARENA.STATE.MELEE. Importing two of them
	/// with using static makes a shared name such as MELEE ambiguous.
	/// </summary>
	public class STATES
	{
		public class BOSSMODE
		{
			/// <summary>
			/// The GROUP numbers of the groups under STATES all differ from one another, so GROUP
			/// alone tells the groups apart. This one, 430879007, fits in int.
			/// </summary>
			public static uint GROUP = 430879007U;

			public class STATE
			{
				/// <summary>
				/// These three are the only states with NEMESIS_ in their name. PATHNEMESIS further
				/// down is a different group, and its states reuse the PATH_ numbers shared with
				/// other path groups.
				/// </summary>
				public static uint NEMESIS_CATANDMOUSE = 2027856150U;
				public static uint NEMESIS_CCM = 282810885U;
				public static uint NEMESIS_LONGRANGE = 3258571043U;
			}
		}

		public class CATANDMOUSE
		{
			public static uint GROUP = 1096434979U;

			public class STATE
			{
				/// <summary>
				/// STEALTHY 1965280375 fits in int. STRESS 3840192365 does not: as an unchecked int
				/// it reads 3840192365 − 4294967296 = −454774931.
				/// </summary>
				public static uint STEALTHY = 1965280375U;
				public static uint STRESS = 3840192365U;
			}
		}

		public class CHALLENGER_PATH
		{
			public static uint GROUP = 1375567076U;

			public class STATE
			{
				/// <summary>
				/// PATH01 = 2170761545 appears unchanged under CHALLENGER_PATH, HORN_PATH,
				/// MAZE_PATH and WING_PATH, and PATH02 to PATH05 repeat between CHALLENGER_PATH and
				/// HORN_PATH, so only the GROUP field tells these apart. As an unchecked int,
				/// 2170761545 becomes −2124205751.
				/// </summary>
				public static uint PATH01 = 2170761545U;
				public static uint PATH02 = 2170761546U;
				public static uint PATH03 = 2170761547U;
				public static uint PATH04 = 2170761548U;
				public static uint PATH05 = 2170761549U;
			}
		}

		public class CHALLENGER_PHASES
		{
			public static uint GROUP = 3490469045U;

			public class STATE
			{
				/// <summary>
				/// PHASE_TRANSITION (2817084144) exists only in this group; no other phase group
				/// has a value of that name.
				/// </summary>
				public static uint PHASE_TRANSITION = 2817084144U;
				/// <summary>
				/// PHASE01 to PHASE04 here equal PHASE01 to PHASE04 in FATHER_PHASES and
				/// WING_PHASES, and PHASE02 and PHASE03 appear again in HORN_ARENA. For instance,
				/// PHASE02 is 1169953708 in all four groups.
				/// </summary>
				public static uint PHASE01 = 1169953711U;
				public static uint PHASE02 = 1169953708U;
				public static uint PHASE03 = 1169953709U;
				public static uint PHASE04 = 1169953706U;
			}
		}

		public class CUTSCENES
		{
			/// <summary>
			/// This group number, 3765803840, is the same as STATE.CUTSCENES below, so a check that
			/// tries to tell a group from a state by value alone cannot separate the two. As an
			/// unchecked int it reads −529163456.
			/// </summary>
			public static uint GROUP = 3765803840U;

			public class STATE
			{
				public static uint CUTSCENES = 3765803840U;
				public static uint GAMEOVER = 4158285989U;
				public static uint TRANSITIONS = 52661923U;
			}
		}

		public class FATHER_PHASES
		{
			public static uint GROUP = 2282894694U;

			public class STATE
			{
				public static uint PHASE01 = 1169953711U;
				public static uint PHASE02 = 1169953708U;
				public static uint PHASE03 = 1169953709U;
				public static uint PHASE04 = 1169953706U;
				/// <summary>
				/// PHASE05 (1169953707) is shared only with WING_PHASES; CHALLENGER_PHASES stops at
				/// PHASE04.
				/// </summary>
				public static uint PHASE05 = 1169953707U;
			}
		}

		public class FATHERSTANCE
		{
			public static uint GROUP = 562036583U;

			public class STATE
			{
				/// <summary>
				/// STANCE_SOLO 2268083345 is above int.MaxValue and reads −2026883951 as an
				/// unchecked int, while STANCE1 and STANCE2 (39725866 and 39725865) count down and
				/// fit.
				/// </summary>
				public static uint STANCE_SOLO = 2268083345U;
				public static uint STANCE1 = 39725866U;
				public static uint STANCE2 = 39725865U;
			}
		}

		public class FURY
		{
			/// <summary>
			/// This group number, 2812513169, is reused as the FURY state in MODE and in
			/// WISE_ARENA. The same number can therefore mean a group or a state, and only the call
			/// it is passed to decides which. As an unchecked int it reads −1482454127.
			/// </summary>
			public static uint GROUP = 2812513169U;

			public class STATE
			{
				/// <summary>
				/// Both values exceed int.MaxValue. FURY_CCM 2901461359 reads −1393505937 and
				/// FURY_RANGE 3202611971 reads −1092355325 when cast unchecked to int.
				/// </summary>
				public static uint FURY_CCM = 2901461359U;
				public static uint FURY_RANGE = 3202611971U;
			}
		}

		public class GAMESTATES
		{
			public static uint GROUP = 777429653U;

			public class STATE
			{
				/// <summary>
				/// PAUSE (3092587493) and PLAYING (1852808225) are the only two values of this
				/// group. PAUSE is not EVENTS.PAUSE_ALL (3864097025), and as an unchecked int it is
				/// −1202379803.
				/// </summary>
				public static uint PAUSE = 3092587493U;
				public static uint PLAYING = 1852808225U;
			}
		}

		public class HORN_ARENA
		{
			public static uint GROUP = 1416872206U;

			public class STATE
			{
				/// <summary>
				/// This group names its first phase PHASE_01, with an underscore, and gives it
				/// 2002117580 instead of the 1169953711 that PHASE01 has elsewhere, while PHASE02
				/// and PHASE03 keep the shared numbers. A value copied from another group's PHASE01
				/// does not equal this one.
				/// </summary>
				public static uint PHASE_01 = 2002117580U;
				public static uint PHASE02 = 1169953708U;
				public static uint PHASE03 = 1169953709U;
			}
		}

		public class HORN_PATH
		{
			public static uint GROUP = 3884310828U;

			public class STATE
			{
				public static uint PATH01 = 2170761545U;
				public static uint PATH02 = 2170761546U;
				public static uint PATH03 = 2170761547U;
				public static uint PATH04 = 2170761548U;
				public static uint PATH05 = 2170761549U;
				/// <summary>
				/// PATH06 (2170761550) appears only in HORN_PATH; the other groups with PATH0n
				/// states stop at PATH05 or earlier.
				/// </summary>
				public static uint PATH06 = 2170761550U;
			}
		}

		public class LAW_ARENA
		{
			public static uint GROUP = 3166747003U;

			public class STATE
			{
				/// <summary>
				/// MELEE 3208241451 and RANGE 1911674748 are repeated under WISE_ARENA, which adds
				/// FURY. MELEE reads −1086725845 as an unchecked int.
				/// </summary>
				public static uint MELEE = 3208241451U;
				public static uint RANGE = 1911674748U;
			}
		}

		public class LAW_PATH
		{
			public static uint GROUP = 158224735U;

			public class STATE
			{
				/// <summary>
				/// LAW_PATH01 (1573188022) is its own name and number, unrelated to the PATH01
				/// shared by the other path groups.
				/// </summary>
				public static uint LAW_PATH01 = 1573188022U;
				public static uint LAW_PATH02 = 1573188021U;
				public static uint LAW_PATH03 = 1573188020U;
				public static uint LAW_PATH04 = 1573188019U;
			}
		}

		public class LAW_PHASES
		{
			public static uint GROUP = 1281767390U;

			public class STATE
			{
				/// <summary>
				/// LAW_PHASE1 to LAW_PHASE7 use single digits with no leading zero, and their
				/// numbers are out of order: LAW_PHASE4 (1281767321) is smaller than LAW_PHASE1
				/// (1281767324).
				/// </summary>
				public static uint LAW_PHASE1 = 1281767324U;
				public static uint LAW_PHASE2 = 1281767327U;
				public static uint LAW_PHASE3 = 1281767326U;
				public static uint LAW_PHASE4 = 1281767321U;
				public static uint LAW_PHASE5 = 1281767320U;
				public static uint LAW_PHASE6 = 1281767323U;
				public static uint LAW_PHASE7 = 1281767322U;
			}
		}

		public class LAW_STANCE
		{
			public static uint GROUP = 676433934U;

			public class STATE
			{
				/// <summary>
				/// LAW_STANCE1 2254816827 is above int.MaxValue and reads −2040150469 as an
				/// unchecked int. STANCE2 (2254816824) is the lowest of the three, not STANCE1.
				/// </summary>
				public static uint LAW_STANCE1 = 2254816827U;
				public static uint LAW_STANCE2 = 2254816824U;
				public static uint LAW_STANCE3 = 2254816825U;
			}
		}

		public class MAZE_ARENA
		{
			public static uint GROUP = 966021480U;

			public class STATE
			{
				/// <summary>
				/// PHASE1 to PHASE6 here lack the zero of PHASE01, and PHASE1 is 3630028971, not
				/// 1169953711. No state number in this group appears in any other phase group.
				/// </summary>
				public static uint PHASE1 = 3630028971U;
				public static uint PHASE2 = 3630028968U;
				public static uint PHASE3 = 3630028969U;
				public static uint PHASE4 = 3630028974U;
				public static uint PHASE5 = 3630028975U;
				public static uint PHASE6 = 3630028972U;
			}
		}

		public class MAZE_PATH
		{
			public static uint GROUP = 789162466U;

			public class STATE
			{
				/// <summary>
				/// MAZE_PATH has a single state, PATH01, with the shared number 2170761545. It only
				/// refers to this group when passed beside MAZE_PATH.GROUP (789162466).
				/// </summary>
				public static uint PATH01 = 2170761545U;
			}
		}

		public class MODE
		{
			public static uint GROUP = 3313201736U;

			public class STATE
			{
				/// <summary>
				/// FURY in this group is 2812513169, the same number as the FURY group's own GROUP
				/// field. ARENAMODE and CCM fit in int; FURY does not.
				/// </summary>
				public static uint ARENAMODE = 561311367U;
				public static uint CCM = 1016571544U;
				public static uint FURY = 2812513169U;
			}
		}

		public class MOTHERSHIP_PHASES
		{
			public static uint GROUP = 840658813U;

			public class STATE
			{
				/// <summary>
				/// The five numbers all lie between 840658746 and 840658751 but not in phase order,
				/// with PHASE4 the lowest. No other group uses these names.
				/// </summary>
				public static uint MOTHERSHIP_PHASE1 = 840658751U;
				public static uint MOTHERSHIP_PHASE2 = 840658748U;
				public static uint MOTHERSHIP_PHASE3 = 840658749U;
				public static uint MOTHERSHIP_PHASE4 = 840658746U;
				public static uint MOTHERSHIP_PHASE5 = 840658747U;
			}
		}

		public class PATHFATHER
		{
			public static uint GROUP = 2274774450U;

			public class STATE
			{
				/// <summary>
				/// PATH_01 to PATH_05, with an underscore, carry the same numbers in PATHFATHER,
				/// PATHNEMESIS and SCALE_PATH, and PATH_01 also appears in VOICE_PATH. 4050910750
				/// reads −244056546 as an unchecked int.
				/// </summary>
				public static uint PATH_01 = 4050910750U;
				public static uint PATH_02 = 4050910749U;
				public static uint PATH_03 = 4050910748U;
				public static uint PATH_04 = 4050910747U;
				public static uint PATH_05 = 4050910746U;
			}
		}

		public class PATHNEMESIS
		{
			public static uint GROUP = 1289646748U;

			public class STATE
			{
				public static uint PATH_01 = 4050910750U;
				public static uint PATH_02 = 4050910749U;
				public static uint PATH_03 = 4050910748U;
				public static uint PATH_04 = 4050910747U;
				public static uint PATH_05 = 4050910746U;
			}
		}

		public class SCALE_PATH
		{
			public static uint GROUP = 986139997U;

			public class STATE
			{
				/// <summary>
				/// SCALE_PATH names its states PATH_01 and so on, while CHALLENGER_PATH and the
				/// others use PATH01. The two spellings carry different numbers (4050910750 against
				/// 2170761545), so mixing them changes the value.
				/// </summary>
				public static uint PATH_01 = 4050910750U;
				public static uint PATH_02 = 4050910749U;
				public static uint PATH_03 = 4050910748U;
				public static uint PATH_04 = 4050910747U;
				public static uint PATH_05 = 4050910746U;
			}
		}

		public class SCALE_PHASES
		{
			public static uint GROUP = 679115620U;

			public class STATE
			{
				/// <summary>
				/// SCALE_PHASE1 to SCALE_PHASE7 count down by one, from 679115558 to 679115552, the
				/// reverse of their names' order.
				/// </summary>
				public static uint SCALE_PHASE1 = 679115558U;
				public static uint SCALE_PHASE2 = 679115557U;
				public static uint SCALE_PHASE3 = 679115556U;
				public static uint SCALE_PHASE4 = 679115555U;
				public static uint SCALE_PHASE5 = 679115554U;
				public static uint SCALE_PHASE6 = 679115553U;
				public static uint SCALE_PHASE7 = 679115552U;
			}
		}

		public class TENSIONMODE
		{
			public static uint GROUP = 334183660U;

			public class STATE
			{
				/// <summary>
				/// TENSIONOFF 4076353448 and TENSIONON 2997125554 are two separate numbers, not one
				/// flag. As unchecked ints they read −218613848 and −1297841742.
				/// </summary>
				public static uint TENSIONOFF = 4076353448U;
				public static uint TENSIONON = 2997125554U;
			}
		}

		public class VOICE_PATH
		{
			public static uint GROUP = 1953783953U;

			public class STATE
			{
				/// <summary>
				/// VOICE_PATH has one state, PATH_01, with the same number as PATH_01 in
				/// PATHFATHER, PATHNEMESIS and SCALE_PATH.
				/// </summary>
				public static uint PATH_01 = 4050910750U;
			}
		}

		public class WING_PATH
		{
			public static uint GROUP = 3985093994U;

			public class STATE
			{
				/// <summary>
				/// WING_PATH has one state, PATH01, with the same number as PATH01 in
				/// CHALLENGER_PATH, HORN_PATH and MAZE_PATH.
				/// </summary>
				public static uint PATH01 = 2170761545U;
			}
		}

		public class WING_PHASES
		{
			public static uint GROUP = 1780890115U;

			public class STATE
			{
				public static uint PHASE01 = 1169953711U;
				public static uint PHASE02 = 1169953708U;
				public static uint PHASE03 = 1169953709U;
				public static uint PHASE04 = 1169953706U;
				public static uint PHASE05 = 1169953707U;
				/// <summary>
				/// PHASE06 (1169953704) exists only here, so WING_PHASES has the longest run of the
				/// shared PHASE0n numbers.
				/// </summary>
				public static uint PHASE06 = 1169953704U;
			}
		}

		public class WISE_ARENA
		{
			public static uint GROUP = 4215288085U;

			public class STATE
			{
				/// <summary>
				/// FURY, MELEE and RANGE here repeat the numbers of MODE.STATE.FURY and of
				/// LAW_ARENA.STATE.MELEE and RANGE. WISE_ARENA.GROUP (4215288085) is what sets them
				/// apart.
				/// </summary>
				public static uint FURY = 2812513169U;
				public static uint MELEE = 3208241451U;
				public static uint RANGE = 1911674748U;
			}
		}

		public class WISE_PATH
		{
			public static uint GROUP = 712752781U;

			public class STATE
			{
				/// <summary>
				/// WISE_PATH01 to WISE_PATH04 are not in ascending order; WISE_PATH04 (2695499377)
				/// is the lowest of the four.
				/// </summary>
				public static uint WISE_PATH01 = 2695499380U;
				public static uint WISE_PATH02 = 2695499383U;
				public static uint WISE_PATH03 = 2695499382U;
				public static uint WISE_PATH04 = 2695499377U;
			}
		}

		public class WISE_PHASES
		{
			public static uint GROUP = 395399028U;

			public class STATE
			{
				/// <summary>
				/// WISE_PHASE1 to WISE_PHASE4 count down by one, from 395398966 to 395398963.
				/// </summary>
				public static uint WISE_PHASE1 = 395398966U;
				public static uint WISE_PHASE2 = 395398965U;
				public static uint WISE_PHASE3 = 395398964U;
				public static uint WISE_PHASE4 = 395398963U;
			}
		}

		public class WISE_STANCE
		{
			public static uint GROUP = 1813793984U;

			public class STATE
			{
				/// <summary>
				/// WISE_STANCE1 4035760753 reads −259206543 as an unchecked int; WISE_STANCE2 is
				/// one higher, 4035760754.
				/// </summary>
				public static uint WISE_STANCE1 = 4035760753U;
				public static uint WISE_STANCE2 = 4035760754U;
			}
		}
	}

	/// <summary>
	/// Switch groups follow the same two-level layout as STATES: a GROUP number plus an inner
	/// class, here named SWITCH. Several switch names repeat across groups with the same number, so
	/// the GROUP still has to go with them.
	/// </summary>
	public class SWITCHES
	{
		public class FOOTSTEP
		{
			/// <summary>
			/// FOOTSTEP has just two switches, RUN (712161704) and WALK (2108779966). Neither
			/// equals a footstep event number in EVENTS.
			/// </summary>
			public static uint GROUP = 1866025847U;

			public class SWITCH
			{
				public static uint RUN = 712161704U;
				public static uint WALK = 2108779966U;
			}
		}

		/// <summary>
		/// The run surface group lists CONCRETE, DIRT, SNOW and WATER. The walk group below adds
		/// GRASS, so the GRASS number has no counterpart in this group.
		/// </summary>
		public class FOOTSTEP_RUN_SURFACE_TYPE
		{
			public static uint GROUP = 3794769988U;

			public class SWITCH
			{
				/// <summary>
				/// CONCRETE 841620460, DIRT 2195636714, SNOW 787898836 and WATER 2654748154 recur
				/// with identical numbers in the walk surface group, so the surface group must be
				/// named beside them.
				/// </summary>
				public static uint CONCRETE = 841620460U;
				public static uint DIRT = 2195636714U;
				public static uint SNOW = 787898836U;
				public static uint WATER = 2654748154U;
			}
		}

		public class FOOTSTEP_WALK_SURFACE_TYPE
		{
			public static uint GROUP = 1478636852U;

			public class SWITCH
			{
				public static uint CONCRETE = 841620460U;
				public static uint DIRT = 2195636714U;
				/// <summary>
				/// GRASS (4248645337) exists only in the walk group; as an unchecked int it reads
				/// −46321959.
				/// </summary>
				public static uint GRASS = 4248645337U;
				public static uint SNOW = 787898836U;
				public static uint WATER = 2654748154U;
			}
		}

		public class MELEE_IMPACT_FORCE
		{
			/// <summary>
			/// This group number, 4288656004, sits near the top of the uint range and reads
			/// −6311292 as an unchecked int.
			/// </summary>
			public static uint GROUP = 4288656004U;

			public class SWITCH
			{
				public static uint BIG = 647611021U;
				/// <summary>
				/// DEFAULT 782826392 is also the DEFAULT of SURFACEHITTYPE. The number alone does
				/// not say which of the two groups it belongs to.
				/// </summary>
				public static uint DEFAULT = 782826392U;
				public static uint KNOCKDOWN = 2715889043U;
				public static uint LIGHT = 1935470627U;
				public static uint MEDIUM = 2849147824U;
			}
		}

		public class SURFACEHITTYPE
		{
			/// <summary>
			/// Of the names in this long list, only DEFAULT also appears in another switch group.
			/// The rest, such as FATHER 2244853319 or MC 1685527061, belong to this group alone.
			/// </summary>
			public static uint GROUP = 1738066993U;

			public class SWITCH
			{
				public static uint BOUNCING_BULLET = 2990412667U;
				public static uint CHALLENGER = 316964642U;
				public static uint DEFAULT = 782826392U;
				public static uint FATHER = 2244853319U;
				public static uint HEAL_BULLET = 227417582U;
				public static uint HORN = 3600847130U;
				public static uint INVINCIBLE = 640944686U;
				public static uint LAW = 578926543U;
				public static uint MAZE = 2943799864U;
				public static uint MC = 1685527061U;
				public static uint METAL = 2473969246U;
				public static uint NEMESIS = 288372187U;
				public static uint NPC_COUNTER_PARRY = 1867522008U;
				public static uint NPC_PARRY = 1670900109U;
				public static uint PILLARS = 2931961620U;
				public static uint PROJECTILES_BOSS = 368653717U;
				public static uint PYLON = 2147737779U;
				public static uint ROCKS = 1863277117U;
				public static uint SCALE = 1894020421U;
				public static uint SHIELD_BULLET = 77581377U;
				public static uint WING = 1537061104U;
				public static uint WISE = 1587393845U;
				public static uint WISE_SHIELD = 4138974835U;
				public static uint WISE_SPHERE = 170276887U;
			}
		}

		public class VOICEKIT_LINE_PHASE
		{
			public static uint GROUP = 186716748U;

			public class SWITCH
			{
				/// <summary>
				/// The numbers for phases 1 to 9 run 383861264, 383861267, 383861266, 383861269 and
				/// so on, not in order. VOICEKIT_LINE_PHASE_DEFAULT is 1552068422, not the
				/// 782826392 used by the DEFAULT switches in other groups.
				/// </summary>
				public static uint VOICEKIT_LINE_PHASE_1 = 383861264U;
				public static uint VOICEKIT_LINE_PHASE_2 = 383861267U;
				public static uint VOICEKIT_LINE_PHASE_3 = 383861266U;
				public static uint VOICEKIT_LINE_PHASE_4 = 383861269U;
				public static uint VOICEKIT_LINE_PHASE_5 = 383861268U;
				public static uint VOICEKIT_LINE_PHASE_6 = 383861271U;
				public static uint VOICEKIT_LINE_PHASE_7 = 383861270U;
				public static uint VOICEKIT_LINE_PHASE_8 = 383861273U;
				public static uint VOICEKIT_LINE_PHASE_9 = 383861272U;
				public static uint VOICEKIT_LINE_PHASE_DEFAULT = 1552068422U;
			}
		}
	}

	/// <summary>
	/// The entries here are single numbers with no GROUP or inner class, unlike STATES and
	/// SWITCHES.
	/// </summary>
	public class GAME_PARAMETERS
	{
		public static uint DISTANCE_CAM = 65486564U;
		public static uint GUN_CHARGE = 1228982696U;
		public static uint IMPACT_GORE = 1453043807U;
		public static uint IMPACT_ON_MUSIC = 1443366713U;
		public static uint LAW_ENV_TRICK = 2423495603U;
		/// <summary>
		/// MASTER_VOLUME 4179668880 reads −115298416 as an unchecked int. MUSIC_VOLUME, SFX_VOLUME
		/// and VOICE_VOLUME all fit in int.
		/// </summary>
		public static uint MASTER_VOLUME = 4179668880U;
		public static uint MUSIC_VOLUME = 1006694123U;
		public static uint SFX_VOLUME = 1564184899U;
		public static uint SLAP_HIT_FORCE = 2980351061U;
		/// <summary>
		/// SLASH_CHARGE 4217133891 (an unchecked int of −77833405) is a different number from
		/// EVENTS.PLAY_SLASH_CHARGE 1394455992 and EVENTS.STOP_SLASH_CHARGE 2706860878.
		/// </summary>
		public static uint SLASH_CHARGE = 4217133891U;
		public static uint SWORD_CHARGE = 3229980903U;
		public static uint VOICE_VOLUME = 3538560642U;
	}

	/// <summary>
	/// These are writable static fields, so assigning to one changes it for every later reader in
	/// the process; nothing here restores an earlier value.
	/// </summary>
	public class BANKS
	{
		/// <summary>
		/// INIT is placed before the BOSS_ entries, while the rest of the list runs in name order.
		/// Placement has no effect on any value.
		/// </summary>
		public static uint INIT = 1355168291U;
		/// <summary>
		/// Each BOSS_ name here has a DIALOG_ twin below with its own number; for example
		/// BOSS_LAW_SOUNDBANK is 1477441689 and DIALOG_LAW_SOUNDBANK is 490469882.
		/// </summary>
		public static uint BOSS_AVENGER_SOUNDBANK = 2181758011U;
		public static uint BOSS_CHALLENGER_SOUNDBANK = 560274664U;
		public static uint BOSS_FATHER_SOUNDBANK = 2928795105U;
		public static uint BOSS_FREEWORLD_SOUNDBANK = 3320042919U;
		public static uint BOSS_HORN_SOUNDBANK = 2985550432U;
		public static uint BOSS_LAW_SOUNDBANK = 1477441689U;
		public static uint BOSS_MAZE_SOUNDBANK = 3697010898U;
		public static uint BOSS_MOTHERSHIP_SOUNDBANK = 296789968U;
		public static uint BOSS_NEMESIS_SOUNDBANK = 233643333U;
		public static uint BOSS_SCALE_SOUNDBANK = 3103570539U;
		public static uint BOSS_VOICE_SOUNDBANK = 1227419871U;
		public static uint BOSS_WING_SOUNDBANK = 973178098U;
		public static uint BOSS_WISE_SOUNDBANK = 2227641763U;
		public static uint DIALOG_AVENGER_SOUNDBANK = 3112619608U;
		public static uint DIALOG_CHALLENGER_SOUNDBANK = 1240559645U;
		public static uint DIALOG_FATHER_SOUNDBANK = 4144798312U;
		public static uint DIALOG_FREEWORLD_SOUNDBANK = 2971702604U;
		public static uint DIALOG_HORN_SOUNDBANK = 2569014653U;
		public static uint DIALOG_LAW_SOUNDBANK = 490469882U;
		public static uint DIALOG_MAZE_SOUNDBANK = 166666555U;
		public static uint DIALOG_MOTHERSHIP_SOUNDBANK = 416664037U;
		public static uint DIALOG_NEMESIS_SOUNDBANK = 3345683910U;
		public static uint DIALOG_SCALE_SOUNDBANK = 1870430772U;
		public static uint DIALOG_VOICE_SOUNDBANK = 1420181092U;
		public static uint DIALOG_WING_SOUNDBANK = 317260639U;
		public static uint DIALOG_WISE_SOUNDBANK = 1966079050U;
		public static uint DUEL_SOUNDBANK = 3361529397U;
		public static uint MC_MAIN_SOUNDBANK = 1604107549U;
		public static uint MENU_SOUNDBANK = 1146882678U;
		/// <summary>
		/// MUSIC_SOUNDBANK 3589812408 reads −705154888 as an unchecked int.
		/// </summary>
		public static uint MUSIC_SOUNDBANK = 3589812408U;
	}

	/// <summary>
	/// A flat list like BANKS, with single numbers and no group pairing.
	/// </summary>
	public class BUSSES
	{
		public static uint BOSS_INGAME_LINES = 2017607598U;
		public static uint IMPACT_TAKEN = 3601126955U;
		/// <summary>
		/// MASTER_AUDIO_BUS 3803692087 reads −491275209 as an unchecked int, while
		/// MASTER_SECONDARY_BUS (805203703) fits.
		/// </summary>
		public static uint MASTER_AUDIO_BUS = 3803692087U;
		public static uint MASTER_SECONDARY_BUS = 805203703U;
		public static uint MUSIC_INGAME = 2186578306U;
		public static uint MUSIC_MENUS = 1614123467U;
		public static uint MUSIC_SETTINGS = 442912638U;
		public static uint PROJECTILES = 4275850663U;
		public static uint PROJECTILES_DESTROYED = 3380791115U;
		public static uint PROJECTILES_IMPACTS = 2025871207U;
		public static uint PROJECTILES_LOOPS = 2999566119U;
		public static uint SFX_ABILITIES = 2880343217U;
		public static uint SFX_ANIMS = 1153173973U;
		public static uint SFX_BOSS = 1421616930U;
		public static uint SFX_CUTSCENES = 449866816U;
		public static uint SFX_CUTSCENES_MUTE_ENVIRONMENT = 3213814186U;
		public static uint SFX_ENV = 28480854U;
		public static uint SFX_FOOTSTEPS = 3364658470U;
		public static uint SFX_FOOTSTEPS_BOSS = 872851290U;
		public static uint SFX_FOOTSTEPS_HERO = 2195996241U;
		public static uint SFX_IGS_SOUNDS = 4198934123U;
		public static uint SFX_MC = 3996957973U;
		public static uint SFX_MC_ABILITIES = 2844111594U;
		public static uint SFX_MC_WEAPON_MELEE = 3052203357U;
		/// <summary>
		/// MELEE_HIT 738333055 and MELEE_MISS 3503477584 are separate entries beside
		/// SFX_MC_WEAPON_MELEE 3052203357. None of the three can be derived from the others.
		/// </summary>
		public static uint SFX_MC_WEAPON_MELEE_HIT = 738333055U;
		public static uint SFX_MC_WEAPON_MELEE_MISS = 3503477584U;
		public static uint SFX_MC_WEAPON_RANGE = 2563520954U;
		public static uint SFX_MENU = 2469003504U;
		public static uint SFX_SETTINGS = 2113645446U;
		public static uint SFX_VOICES = 2462033392U;
		public static uint SFX_WEAPON_IMPACT = 4130196678U;
		public static uint SFX_WEAPON_IMPACT_MELEE = 1317422595U;
		public static uint SFX_WEAPON_IMPACT_MELEE_PARRY = 2041604796U;
		public static uint SFX_WEAPON_IMPACT_MELEE_SCIFI_SURCOUCHE = 3038400318U;
		public static uint SFX_WEAPON_IMPACT_RANGE = 1690085284U;
		public static uint SFX_WEAPONS = 1849655212U;
		public static uint SFX_WEAPONS_LASERS = 1987960499U;
		public static uint SFX_WEAPONS_MELEE = 587119581U;
		public static uint VOICE_COMBAT = 2525869044U;
		public static uint VOICE_CUTSCENES = 95482023U;
		public static uint VOICE_MENU = 2003130121U;
		public static uint VOICE_SETTINGS = 504012835U;
		public static uint VOICE_VOICE_PATH = 3140956076U;
	}

	/// <summary>
	/// Holds the two REVERB_ entries, kept apart from the BUSSES list.
	/// </summary>
	public class AUX_BUSSES
	{
		/// <summary>
		/// REVERB_AMBNEMESIS 4284051612 reads −10915684 as an unchecked int, and REVERB_AUX
		/// 2917082234 reads −1377885062.
		/// </summary>
		public static uint REVERB_AMBNEMESIS = 4284051612U;
		public static uint REVERB_AUX = 2917082234U;
	}
}
