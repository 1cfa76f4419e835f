/// <summary>
/// Holds game-wide settings and shared state as static fields: screen scaling, score counters, the
/// current mission, and integer code tables for touches, game steps, mission types and the
/// SB-prefixed types. Other classes read and write these fields directly. For example, AiMachinegun
/// lowers currentScore3 by currentMISSION.opt1 on each hit, and AiPhysique zeroes currentScore2 on
/// a water crash.
/// </summary>
public static class Config {
	public static bool DEBUG = false;
	public static bool AMAZON = false;
	public static bool NOADS = false;
	public static bool isInitailzed = false;
	public static bool comeFromOpengl = false;
	public static int nbMissionJouer = 0;
	/// <summary>
	/// Extra factor on AiPhysique's translation top speed, applied together with ratioSpeed.
	/// </summary>
	public const float accPatch1 = 1.02f;
	public static int Pad = 1;
	public static float FictifWidth = 800f;
	public static float FictifHeight = 480f;
	/// <summary>
	/// Static initializers run in text order, so this field starts at FictifHeight's value of 480.
	/// </summary>
	public static float HeightRealRatio = Config.FictifHeight;
	public static float WidthRatio = 1f;
	public static float HeightRatio = 1f;
	public static float screenDPI = 1f;
	public static bool Tablette = false;
	public static bool MiniTablette = false;	
	public static bool Mini = false;
	public static bool showGUI;
	public static string winScore = string.Empty;
	public static int winNbStar;
	public static float currentScore;
	public static float currentScore2;
	public static float currentScore3;
	public const int touchNone = 0;
	/// <summary>
	/// Each code chains from the previous one, running from touchNone 0 to touchUp 5.
	/// </summary>
	public const int touchDown = touchNone + 1;
	public const int touchMove = touchDown + 1;
	public const int touchUpIn = touchMove + 1;
	public const int touchUpOut = touchUpIn + 1;
	public const int touchUp = touchUpOut + 1;
	public const int stepRotationHeli = 0;
	/// <summary>
	/// Steps run from stepRotationHeli 0 to stepInGameButNotReady 5.
	/// </summary>
	public const int stepInGame = stepRotationHeli + 1;
	public const int stepFin = stepInGame + 1;
	public const int stepPause = stepFin + 1;
	public const int stepIntro = stepPause + 1;
	public const int stepInGameButNotReady = stepIntro + 1;
	public const int typeFreeFlight = 0;
	public const int typeCanadair = typeFreeFlight + 1;
	public const int typeFollowMe = typeCanadair + 1;
	public const int typeCheckPoint = typeFollowMe + 1;
	public const int typeTrainSave = typeCheckPoint + 1;
	public const int typeCandle = typeTrainSave + 1;
	public const int typeDocker = typeCandle + 1;
	public const int typeTruck = typeDocker + 1;
	public const int typeCarte = typeTruck + 1;
	public const int typeDemolition = typeCarte + 1;
	/// <summary>
	/// Mission types form a low range from 0 to 9 and a high range from 100, with 105 skipped.
	/// typeBattle works out to 112, the value AiMove checks before finding the rocket muzzle.
	/// </summary>
	public const int typeBirdInt = 100;
	public const int typeBirdExt = typeBirdInt + 1;
	public const int typeDockerBoat = typeBirdExt + 1;
	public const int typeLandBoat = typeDockerBoat + 1;
	public const int typeBoatAI = typeLandBoat + 1;
	public const int typeCanadairIn = 106;
	public const int typeCarSave = typeCanadairIn + 1;
	public const int typeFollowShoot = typeCarSave + 1;
	public const int typeSubMarine = 109;
	public const int typeSearchLight = typeSubMarine + 1;
	public const int typeTetris = 111;
	public const int typeBattle = typeTetris + 1;
	public const int typeCanadairTrain = 113;
	public const int typeBalloon = typeCanadairTrain + 1;
	/// <summary>
	/// The SB codes run from 0 to 8.
	/// </summary>
	public const int typeSBRocketMitTuto = 0;
	public const int typeSBCanadair = typeSBRocketMitTuto + 1;
	public const int typeSBNone = typeSBCanadair + 1;
	public const int typeSBMittraillette = typeSBNone + 1;
	public const int typeSBDocker = typeSBMittraillette + 1;
	public const int typeSBRocket = typeSBDocker + 1;
	public const int typeSBRocketMit = typeSBRocket + 1;
	public const int typeSBTreuil = typeSBRocketMit + 1;
	public const int typeSBLight = typeSBTreuil + 1;
	/// <summary>
	/// Sets the length of the AI machine gun's raycast and the flight distance given to a bullet
	/// that hits nothing.
	/// </summary>
	public const int DistanceMit = 60;
	public static int isCockpit;
	public static OneMission currentMISSION = null;
	public static int nbMISSION;
	public static System.Collections.Generic.List<OneMission> AllMissions;
	public static float BOATdistance = 18f;
	public static int BOATangle = 30;
	public static float AudioTime;
	public static bool showIntro = true;
	public static int Step = 0;
	public static int LastStep;
	public static float test;
	public static bool showSecretMission = false;
	public static bool muteAll = false;
	public static bool muteMusic = false;
	public static bool forceLOWFPS = false;
	public static int constLowFps = 36;
	public static bool skipIntro = false;
	public static bool leftHand = false;
	public static bool StatOnce = false;
	public static int PubProvider;
	public static UnityEngine.Texture2D pub_image;
	public static string pub_line1 = string.Empty;
	public static string pub_line2 = string.Empty;
	public static string pub_line3 = string.Empty;
	public static string pub_url = string.Empty;
	public static bool LOW_FPS = false;
}
