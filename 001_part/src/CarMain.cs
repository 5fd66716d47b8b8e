/*
 * Prepares and runs a race: Awake copies menu choices into static fields, picks tuning values for
 * the track's surface and builds per-track tables, then pushes the chosen entries into static
 * fields of AIDriverController, AIDriverMotor and AIRespawnController. Start spawns the player car
 * and each computer car at their start slots through SelectCar. Update then passes keyboard or
 * tilt input to the player's CarControl every frame through SendInput, which also chooses the
 * gear. The statics ntrack, driver_car, computer_cars and computer_pos must be filled before this
 * component wakes, because Awake and SelectCar index with them. Between frames, SendInput carries
 * the brake-release flag in an instance field and the tilt steering values in statics.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CarMain : MonoBehaviour
{
	public GameObject[] Cars;

	public GameObject[] AICars;

	/// <summary>
	/// Chooses the input path in SendInput: true reads the gyroscope and the brake flag, false
	/// reads the Horizontal and Vertical axes. Awake overwrites it from mobile, so its initializer
	/// only matters before Awake runs.
	/// </summary>
	[NonSerialized]
	public static bool mobileDevice = true;

	/// <summary>
	/// Threshold shared by several tests in SendInput. It is compared against squared forward and
	/// sideways speeds, against angular speed and against raw pedal values. As a squared speed, 0.2
	/// means about 0.45 units per second.
	/// </summary>
	[NonSerialized]
	private static float GEARSPEEDMIN = 0.2f;

	public int[] ex1;

	public int[] ex2;

	public int[] ez1;

	public int[] ez2;

	public int[] owp;

	public int[] dist;

	[NonSerialized]
	public static int oppwp;

	[NonSerialized]
	public static int endx1;

	[NonSerialized]
	public static int endx2;

	[NonSerialized]
	public static int endz1;

	[NonSerialized]
	public static int endz2;

	[NonSerialized]
	public static int dista;

	public int startupCar = 0;

	public CameraControl MainCamera;

	public Light MainLight;

	public bool reverseRequiresStop;

	public Rigidbody Payload;

	public float slowTime = 0.25f;

	public bool showHelp = true;

	public bool guiEnabled = true;

	/// <summary>
	/// Per-surface tuning tables. Awake copies one group into the unprefixed h_ and ai_ fields
	/// below, which are the values that are actually in effect.
	/// </summary>
	[NonSerialized]
	public static int h_asphat_steermax = 60;

	[NonSerialized]
	public static int h_asphat_motormax = 12;

	[NonSerialized]
	public static float h_asphat_brakemax = 2.16f;

	[NonSerialized]
	public static int h_asphalt_staticfrictionmax = 2000;

	[NonSerialized]
	public static float h_asphat_frontsidewaygrip = 1.03f;

	[NonSerialized]
	public static float h_asphat_rearsidewaygrip = 0.97f;

	[NonSerialized]
	public static int h_asphat_airdrag = 5;

	[NonSerialized]
	public static int h_asphat_frictiondrag = 20;

	[NonSerialized]
	public static float h_asphat_rollingfrictionslip = 0.5f;

	[NonSerialized]
	public static int h_dirt_steermax = 65;

	[NonSerialized]
	public static int h_dirt_motormax = 14;

	[NonSerialized]
	public static float h_dirt_brakemax = 2.3f;

	[NonSerialized]
	public static int h_dirt_staticfrictionmax = 1500;

	[NonSerialized]
	public static float h_dirt_frontsidewaygrip = 0.93f;

	[NonSerialized]
	public static float h_dirt_rearsidewaygrip = 0.87f;

	[NonSerialized]
	public static int h_dirt_airdrag = 4;

	[NonSerialized]
	public static int h_dirt_frictiondrag = 16;

	[NonSerialized]
	public static float h_dirt_rollingfrictionslip = 0.4f;

	[NonSerialized]
	public static int h_ice_steermax = 70;

	[NonSerialized]
	public static int h_ice_motormax = 16;

	[NonSerialized]
	public static float h_ice_brakemax = 2.5f;

	[NonSerialized]
	public static int h_ice_staticfrictionmax = 1000;

	[NonSerialized]
	public static float h_ice_frontsidewaygrip = 0.75f;

	[NonSerialized]
	public static float h_ice_rearsidewaygrip = 0.65f;

	[NonSerialized]
	public static int h_ice_airdrag = 3;

	[NonSerialized]
	public static int h_ice_frictiondrag = 12;

	[NonSerialized]
	public static float h_ice_rollingfrictionslip = 0.3f;

	/// <summary>
	/// Engine presets; Awake copies the h1 and ai1 values into the active fields.
	/// </summary>
	[NonSerialized]
	public static float h1_motorpeak = 7.6f;

	[NonSerialized]
	public static int h1_motorforcefactor = 2;

	[NonSerialized]
	public static float h1_motorbalance = 0.6f;

	[NonSerialized]
	public static int h2_motorpeak = 10;

	[NonSerialized]
	public static int h2_motorforcefactor = 3;

	[NonSerialized]
	public static float h2_motorbalance = 1.2f;

	[NonSerialized]
	public static float ai_asphalt_forwardStifness = 0.1f;

	[NonSerialized]
	public static float ai_asphalt_sidewaysStifness = 0.1f;

	[NonSerialized]
	public static float ai_dirt_forwardStifness = 0.07f;

	[NonSerialized]
	public static float ai_dirt_sidewaysStifness = 0.07f;

	[NonSerialized]
	public static float ai_ice_forwardStifness = 0.035f;

	[NonSerialized]
	public static float ai_ice_sidewaysStifness = 0.035f;

	[NonSerialized]
	public static int ai1_Torque = 75;

	[NonSerialized]
	public static int ai2_Torque = 150;

	/// <summary>
	/// Active tuning values. Their initializers match the asphalt group, and Awake overwrites them
	/// for every track index from 0 to 9.
	/// </summary>
	[NonSerialized]
	public static int h_steermax = 60;

	[NonSerialized]
	public static int h_motormax = 12;

	[NonSerialized]
	public static float h_brakemax = 2.16f;

	[NonSerialized]
	public static int h_staticfrictionmax = 2000;

	[NonSerialized]
	public static float h_frontsidewaygrip = 1.03f;

	[NonSerialized]
	public static float h_rearsidewaygrip = 0.97f;

	[NonSerialized]
	public static int h_airdrag = 5;

	[NonSerialized]
	public static int h_frictiondrag = 20;

	[NonSerialized]
	public static float h_rollingfrictionslip = 0.5f;

	[NonSerialized]
	public static int h_motorpeak = 10;

	[NonSerialized]
	public static int h_motorforcefactor = 2;

	[NonSerialized]
	public static float h_motorbalance = 0.5f;

	[NonSerialized]
	public static float ai_forwardStifness = 0.05f;

	[NonSerialized]
	public static float ai_sidewaysStifness = 0.05f;

	[NonSerialized]
	public static int ai_Torque = 90;

	[NonSerialized]
	public static bool mobile;

	public GUIStyle BigTextStyle;

	public GUIStyle TextStyle;

	public GUIStyle BoxStyle;

	[NonSerialized]
	private static int size;

	/// <summary>
	/// One entry per track index from 0 to 9, each holding eight start slots. Entries are indexed
	/// by computer_pos values and cast back to Vector3 when read.
	/// </summary>
	[NonSerialized]
	private static UnityScript.Lang.Array[] start_positions;

	[NonSerialized]
	private static UnityScript.Lang.Array[] start_rotations;

	[NonSerialized]
	public static int[] computer_cars;

	/// <summary>
	/// Start-slot index for each car: entry 0 is the player and entry i+1 is computer car i. Each
	/// value must be between 0 and 7.
	/// </summary>
	[NonSerialized]
	public static int[] computer_pos;

	[NonSerialized]
	public static int[] computer_index;

	[NonSerialized]
	public static string[] cars_name;

	[NonSerialized]
	public static GameObject __m_Car;

	[NonSerialized]
	public static int driver_car;

	[NonSerialized]
	public static int ncar;

	[NonSerialized]
	public static int ntrack;

	[NonSerialized]
	public static int totallap;

	private int m_currentCar = 0;

	private CarControl m_Car;

	private CarTelemetry m_CarTelemetry;

	private CarSettings m_CarSettings;

	private CarCameras m_CarCameras;

	private CarSound m_CarSound;

	public GUISkin guiSkin;

	[NonSerialized]
	public static float rotz;

	[NonSerialized]
	public static float roty;

	[NonSerialized]
	public static float rotx;

	/// <summary>
	/// Angle subtracted from the summed gyro angles before the tilt dead zones are applied.
	/// </summary>
	[NonSerialized]
	public static float arzx;

	private CarControl m_SecondaryCar;

	/// <summary>
	/// Latch passed into SendInput and returned from it each frame. While it is false, gear changes
	/// in the reverse-requires-stop mode wait until the car is almost stopped with both pedals
	/// released.
	/// </summary>
	private bool m_bBrakeRelease = true;

	/// <summary>
	/// Tilt steering is recalculated only while gcontrol is true. Otherwise left and right keep
	/// their previous values, which start at 0.
	/// </summary>
	[NonSerialized]
	private static bool gcontrol;

	[NonSerialized]
	private static float left;

	[NonSerialized]
	private static float right;

	/// <summary>
	/// In the mobile path, 0 means full throttle and any other value means reverse pedal at 0.8.
	/// </summary>
	[NonSerialized]
	private static int brake;

	[NonSerialized]
	private static int handbrake;

	[NonSerialized]
	private static Quaternion referenceAttitude;

	/// <summary>
	/// Everything here writes statics that other components read. ntrack must already be between 0
	/// and 9, because the table lookups below index arrays of length 10 and would throw otherwise.
	/// </summary>
	public virtual void Awake()
	{
		cars_name = new string[]
		{
			"Ferrari GT 2005",
			"Toyota Celica GT4",
			"Ford Pick Up",
			"Indie Stockcar",
			"Ferrari Testarossa",
			"Porshe 911",
			"lamborghini countach",
			"DAF Truck"
		};
		totallap = MenuScript.nlap;
		ncar = MenuScript.ncar;
		CarMain.mobileDevice = CarMain.mobile;
		int num = ntrack;
		// Track indexes 0, 1, 2, 4, 5, 6, 7 and 9 take the asphalt values, and 3 and 8 take the
		// ice values. Any other index leaves the active values unchanged, but it fails at the
		// table lookups further down anyway.
		if (num != 0 && num != 1 && num != 2 && num != 4 && num != 5 && num != 6 && num != 7 && num != 9)
		{
			if (num == 3 || num == 8)
			{
				CarMain.h_steermax = CarMain.h_ice_steermax;
				CarMain.h_brakemax = CarMain.h_ice_brakemax;
				CarMain.h_motormax = CarMain.h_ice_motormax;
				CarMain.h_staticfrictionmax = CarMain.h_ice_staticfrictionmax;
				CarMain.h_frontsidewaygrip = CarMain.h_ice_frontsidewaygrip;
				CarMain.h_rearsidewaygrip = CarMain.h_ice_rearsidewaygrip;
				CarMain.h_airdrag = CarMain.h_ice_airdrag;
				CarMain.h_frictiondrag = CarMain.h_ice_frictiondrag;
				CarMain.h_rollingfrictionslip = CarMain.h_ice_rollingfrictionslip;
				// The AI grip for the surface is set here and passed to AIDriverMotor after the
				// tables are built.
				CarMain.ai_forwardStifness = CarMain.ai_ice_forwardStifness;
				CarMain.ai_sidewaysStifness = CarMain.ai_ice_sidewaysStifness;
			}
		}
		else
		{
			CarMain.h_steermax = CarMain.h_asphat_steermax;
			CarMain.h_brakemax = CarMain.h_asphat_brakemax;
			CarMain.h_motormax = CarMain.h_asphat_motormax;
			CarMain.h_staticfrictionmax = CarMain.h_asphalt_staticfrictionmax;
			CarMain.h_frontsidewaygrip = CarMain.h_asphat_frontsidewaygrip;
			CarMain.h_rearsidewaygrip = CarMain.h_asphat_rearsidewaygrip;
			CarMain.h_airdrag = CarMain.h_asphat_airdrag;
			CarMain.h_frictiondrag = CarMain.h_asphat_frictiondrag;
			CarMain.h_rollingfrictionslip = CarMain.h_asphat_rollingfrictionslip;
			CarMain.ai_forwardStifness = CarMain.ai_asphalt_forwardStifness;
			CarMain.ai_sidewaysStifness = CarMain.ai_asphalt_sidewaysStifness;
		}
		// Six parallel tables indexed by track number. Only the entry for ntrack is read, right
		// below.
		this.ex1 = new int[10];
		this.ex2 = new int[10];
		this.ez1 = new int[10];
		this.ez2 = new int[10];
		this.owp = new int[10];
		this.dist = new int[10];
		this.ex1[1] = -28;
		this.ex2[1] = -18;
		this.ez1[1] = -110;
		this.ez2[1] = -69;
		this.dist[1] = 40;
		this.owp[1] = 30;
		this.ex1[0] = 78;
		this.ex2[0] = 84;
		this.ez1[0] = -50;
		this.ez2[0] = -25;
		this.owp[0] = 35;
		this.dist[0] = 38;
		this.ex1[2] = 35;
		this.ex2[2] = 44;
		this.ez1[2] = -87;
		this.ez2[2] = -55;
		this.owp[2] = 35;
		this.dist[2] = 35;
		this.ex1[3] = -92;
		this.ex2[3] = -80;
		this.ez1[3] = 24;
		this.ez2[3] = 53;
		this.owp[3] = 30;
		this.dist[3] = 30;
		this.ex1[4] = -137;
		this.ex2[4] = -126;
		this.ez1[4] = -119;
		this.ez2[4] = -75;
		this.owp[4] = 30;
		this.dist[4] = 35;
		this.ex1[5] = -56;
		this.ex2[5] = -49;
		this.ez1[5] = 66;
		this.ez2[5] = 109;
		this.owp[5] = 35;
		this.dist[5] = 35;
		this.ex1[6] = 83;
		this.ex2[6] = 93;
		this.ez1[6] = 75;
		this.ez2[6] = 112;
		this.owp[6] = 28;
		this.dist[6] = 35;
		this.ex1[7] = -13;
		this.ex2[7] = -7;
		this.ez1[7] = -142;
		this.ez2[7] = -104;
		this.owp[7] = 40;
		this.dist[7] = 40;
		this.ex1[8] = 21;
		this.ex2[8] = 30;
		this.ez1[8] = -150;
		this.ez2[8] = -105;
		this.owp[8] = 38;
		this.dist[8] = 42;
		this.ex1[9] = -62;
		this.ex2[9] = -54;
		this.ez1[9] = -121;
		this.ez2[9] = -82;
		this.owp[9] = 38;
		this.dist[9] = 42;
		// The same ntrack entries are copied into both CarMain and AIDriverController, so the two
		// classes start from identical values for the current race.
		CarMain.endx1 = this.ex1[ntrack];
		CarMain.endx2 = this.ex2[ntrack];
		CarMain.endz1 = this.ez1[ntrack];
		CarMain.endz2 = this.ez2[ntrack];
		CarMain.dista = this.dist[ntrack];
		CarMain.oppwp = this.owp[ntrack];
		AIDriverController.endx1 = this.ex1[ntrack];
		AIDriverController.endx2 = this.ex2[ntrack];
		AIDriverController.endz1 = this.ez1[ntrack];
		AIDriverController.endz2 = this.ez2[ntrack];
		AIDriverController.totallap = totallap;
		AIDriverController.oppwp = this.owp[ntrack];
		AIDriverMotor.forwardStifness = CarMain.ai_forwardStifness;
		AIDriverMotor.sidewaysStifness = CarMain.ai_sidewaysStifness;
		// The cast truncates the motor peak, so 7.6 becomes 7 in the int field.
		CarMain.h_motorpeak = (int)CarMain.h1_motorpeak;
		CarMain.h_motorforcefactor = CarMain.h1_motorforcefactor;
		CarMain.h_motorbalance = CarMain.h1_motorbalance;
		CarMain.ai_Torque = CarMain.ai1_Torque;
		AIDriverMotor.torque = CarMain.ai_Torque;
		AIRespawnController.ncar = ncar;
		// Each track gets eight start slots in two rows that alternate in z. For example, on track
		// 0 slots 0 and 1 are at z -30 and -40 with the same x. The Vector3[] is stored as a
		// UnityScript Array.
		CarMain.start_positions = new UnityScript.Lang.Array[10];
		CarMain.start_positions[1] = new Vector3[]
		{
			new Vector3(-7f, 6f, -99f),
			new Vector3(-7f, 6f, -88f),
			new Vector3(10f, 6f, -99f),
			new Vector3(10f, 6f, -88f),
			new Vector3(23f, 6f, -99f),
			new Vector3(23f, 6f, -88f),
			new Vector3(36f, 6f, -99f),
			new Vector3(36f, 6f, -88f)
		};
		CarMain.start_positions[0] = new Vector3[]
		{
			new Vector3(78f, -9f, -30f),
			new Vector3(78f, -9f, -40f),
			new Vector3(58f, -9f, -30f),
			new Vector3(58f, -9f, -40f),
			new Vector3(38f, -9f, -30f),
			new Vector3(38f, -9f, -40f),
			new Vector3(18f, -9f, -30f),
			new Vector3(18f, -9f, -40f)
		};
		CarMain.start_positions[2] = new Vector3[]
		{
			new Vector3(33f, -4f, -77f),
			new Vector3(33f, -4f, -69f),
			new Vector3(10f, -4f, -78f),
			new Vector3(10f, -4f, -70f),
			new Vector3(-13f, -4f, -79f),
			new Vector3(-13f, -4f, -71f),
			new Vector3(-36f, -4f, -80f),
			new Vector3(-36f, -4f, -72f)
		};
		CarMain.start_positions[3] = new Vector3[]
		{
			new Vector3(-77f, 2f, 45f),
			new Vector3(-76.5f, 2f, 36f),
			new Vector3(-57f, 2f, 46f),
			new Vector3(-56.5f, 2f, 37f),
			new Vector3(-37.5f, 2f, 47f),
			new Vector3(-36.5f, 2f, 38f),
			new Vector3(-17f, 2f, 48f),
			new Vector3(-16.5f, 2f, 39f)
		};
		CarMain.start_positions[4] = new Vector3[]
		{
			new Vector3(-119f, 3f, -91f),
			new Vector3(-119f, 3f, -104f),
			new Vector3(-95f, 3f, -89f),
			new Vector3(-95f, 3f, -103f),
			new Vector3(-71f, 3f, -88f),
			new Vector3(-71f, 3f, -102f),
			new Vector3(-47f, 3f, -87f),
			new Vector3(-47f, 3f, -102f)
		};
		CarMain.start_positions[5] = new Vector3[]
		{
			new Vector3(-42f, 33f, 96f),
			new Vector3(-41f, 33f, 84f),
			new Vector3(-22f, 33f, 96f),
			new Vector3(-21f, 33f, 84f),
			new Vector3(-2f, 33f, 96f),
			new Vector3(-1f, 33f, 84f),
			new Vector3(18f, 33f, 96f),
			new Vector3(19f, 33f, 84f)
		};
		CarMain.start_positions[6] = new Vector3[]
		{
			new Vector3(70f, 3f, 98f),
			new Vector3(70f, 3f, 86f),
			new Vector3(50f, 3f, 98f),
			new Vector3(50f, 3f, 86f),
			new Vector3(30f, 3f, 98f),
			new Vector3(30f, 3f, 86f),
			new Vector3(10f, 3f, 98f),
			new Vector3(10f, 3f, 86f)
		};
		CarMain.start_positions[7] = new Vector3[]
		{
			new Vector3(5f, 2f, -118f),
			new Vector3(5f, 2f, -129f),
			new Vector3(27f, 2f, -118f),
			new Vector3(27f, 2f, -129f),
			new Vector3(49f, 2f, -118f),
			new Vector3(49f, 2f, -129f),
			new Vector3(71f, 2f, -118f),
			new Vector3(71f, 2f, -129f)
		};
		CarMain.start_positions[8] = new Vector3[]
		{
			new Vector3(35f, 3f, -123f),
			new Vector3(35f, 3f, -136f),
			new Vector3(57f, 3f, -123f),
			new Vector3(57f, 3f, -136f),
			new Vector3(79f, 3f, -123f),
			new Vector3(79f, 3f, -136f),
			new Vector3(101f, 3f, -123f),
			new Vector3(101f, 3f, -136f)
		};
		CarMain.start_positions[9] = new Vector3[]
		{
			new Vector3(-47f, 3f, -97f),
			new Vector3(-47f, 3f, -109f),
			new Vector3(-25f, 3f, -97f),
			new Vector3(-25f, 3f, -109f),
			new Vector3(-3f, 3f, -97f),
			new Vector3(-3f, 3f, -109f),
			new Vector3(19f, 3f, -97f),
			new Vector3(19f, 3f, -109f)
		};
		// Euler angles for each slot, in degrees and only around Y. Slot k here matches slot k in
		// start_positions.
		CarMain.start_rotations = new UnityScript.Lang.Array[10];
		CarMain.start_rotations[1] = new Vector3[]
		{
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f)
		};
		CarMain.start_rotations[0] = new Vector3[]
		{
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f)
		};
		CarMain.start_rotations[2] = new Vector3[]
		{
			new Vector3(0f, 86f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f)
		};
		CarMain.start_rotations[3] = new Vector3[]
		{
			new Vector3(0f, -97f, 0f),
			new Vector3(0f, -97f, 0f),
			new Vector3(0f, -97f, 0f),
			new Vector3(0f, -97f, 0f),
			new Vector3(0f, -97f, 0f),
			new Vector3(0f, -97f, 0f),
			new Vector3(0f, -97f, 0f),
			new Vector3(0f, -97f, 0f)
		};
		CarMain.start_rotations[4] = new Vector3[]
		{
			new Vector3(0f, 263f, 0f),
			new Vector3(0f, 263f, 0f),
			new Vector3(0f, 263f, 0f),
			new Vector3(0f, 263f, 0f),
			new Vector3(0f, 263f, 0f),
			new Vector3(0f, 263f, 0f),
			new Vector3(0f, 263f, 0f),
			new Vector3(0f, 263f, 0f)
		};
		CarMain.start_rotations[5] = new Vector3[]
		{
			new Vector3(0f, -96f, 0f),
			new Vector3(0f, -96f, 0f),
			new Vector3(0f, -96f, 0f),
			new Vector3(0f, -96f, 0f),
			new Vector3(0f, -96f, 0f),
			new Vector3(0f, -96f, 0f),
			new Vector3(0f, -96f, 0f),
			new Vector3(0f, -96f, 0f)
		};
		CarMain.start_rotations[6] = new Vector3[]
		{
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f),
			new Vector3(0f, 90f, 0f)
		};
		CarMain.start_rotations[7] = new Vector3[]
		{
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f)
		};
		CarMain.start_rotations[8] = new Vector3[]
		{
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f)
		};
		CarMain.start_rotations[9] = new Vector3[]
		{
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f),
			new Vector3(0f, -90f, 0f)
		};
		// Asks Unity to cap rendering at 60 frames per second.
		Application.targetFrameRate = 60;
	}

	/// <summary>
	/// Telemetry is fetched before any car exists. Passing the static driver_car spawns the chosen
	/// model, and Update relies on the m_Car that this call sets.
	/// </summary>
	public virtual void Start()
	{
		this.m_CarTelemetry = (this.GetComponent(typeof(CarTelemetry)) as CarTelemetry);
		this.SelectCar(driver_car);
	}

	/// <summary>
	/// The returned latch is stored back so the next frame's gear logic sees this frame's brake
	/// decision.
	/// </summary>
	public virtual void Update()
	{
		this.m_bBrakeRelease = this.SendInput(this.m_Car, this.reverseRequiresStop, this.m_bBrakeRelease);
	}

	/// <summary>
	/// The parameter hides the static driver_car. When sound effects are off, the model is taken
	/// from the second block of eight: driver_car 2 uses Cars[10]. So Cars must reach index
	/// driver_car+8 in that case.
	/// </summary>
	public virtual void SelectCar(int driver_car)
	{
		int num = 0;
		if (!MenuScript.soundfx)
		{
			num = 8;
		}
		CarMain.__m_Car = this.Cars[driver_car + num];
		// The start pose is written to the prefab's own transform and then used as the Instantiate
		// position and rotation. The clone therefore appears at player slot computer_pos[0].
		CarMain.__m_Car.rigidbody.transform.position = (Vector3)CarMain.start_positions[CarMain.ntrack][CarMain.computer_pos[0]];
		CarMain.__m_Car.rigidbody.transform.eulerAngles = (Vector3)CarMain.start_rotations[CarMain.ntrack][CarMain.computer_pos[0]];
		GameObject gameObject = UnityEngine.Object.Instantiate(CarMain.__m_Car, CarMain.__m_Car.rigidbody.transform.position, CarMain.__m_Car.rigidbody.transform.rotation) as GameObject;
		gameObject.name = "car0";
		// These references come from the spawned clone, not the prefab, so later input in
		// SendInput drives the car in the scene.
		this.m_CarSettings = (gameObject.GetComponent("CarSettings") as CarSettings);
		this.m_CarSound = (gameObject.GetComponent("CarSound") as CarSound);
		this.m_Car = (gameObject.GetComponent("CarControl") as CarControl);
		int num2 = 1;
		// One clone is made for each entry of computer_cars, which indexes AICars. computer_pos
		// must hold at least computer_cars.Length + 1 entries.
		GameObject[] array = new GameObject[CarMain.computer_cars.Length];
		for (int i = 0; i < CarMain.computer_cars.Length; i++)
		{
			GameObject gameObject2 = this.AICars[CarMain.computer_cars[i]];
			AIWaypointEditor aIWaypointEditor = gameObject2.GetComponent("AIWaypointEditor") as AIWaypointEditor;
			if (aIWaypointEditor != null)
			{
				// Even AICars indexes use folder "Waypoints1" and odd indexes use "Waypoints2".
				// For example, 3 % 2 + 1 gives 2.
				aIWaypointEditor.folderName = RuntimeServices.op_Addition("Waypoints", (object)(CarMain.computer_cars[i] % 2 + 1));
				aIWaypointEditor.preName = "WP";
			}
			else
			{
				Debug.Log(RuntimeServices.op_Addition("aiWaypointEditor = null", (object)CarMain.computer_cars[i]));
			}
			// The result is used without a null check, so every AICars prefab that is used must
			// carry an AIDriverController. The fields are set on the prefab before it is cloned.
			AIDriverController aIDriverController = gameObject2.GetComponent("AIDriverController") as AIDriverController;
			aIDriverController.ncar = CarMain.computer_cars[i];
			aIDriverController.icar = i + 1;
			gameObject2.rigidbody.transform.position = (Vector3)CarMain.start_positions[CarMain.ntrack][CarMain.computer_pos[i + 1]];
			gameObject2.rigidbody.transform.eulerAngles = (Vector3)CarMain.start_rotations[CarMain.ntrack][CarMain.computer_pos[i + 1]];
			array[i] = (UnityEngine.Object.Instantiate(gameObject2, gameObject2.rigidbody.transform.position, gameObject2.rigidbody.transform.rotation) as GameObject);
			array[i].name = RuntimeServices.op_Addition("car", (object)num2);
			// This is assigned on every pass with the same player clone.
			AIDriverController.playerCar = gameObject;
			num2++;
		}
		this.m_CarSettings.bypassABS = false;
		// The camera script follows the player clone's transform through a static field.
		SmoothFollow2D.target = this.m_Car.rigidbody.transform;
	}

	/// <summary>
	/// Turns raw input into steer, motor, brake and gear values for Car and returns the updated
	/// brake-release latch. num is the forward pedal and num2 the reverse pedal, each from 0 to 1.
	/// </summary>
	public virtual bool SendInput(CarControl Car, bool reverseRequiresStop, bool brakeRelease)
	{
		float steerInput = 0f;
		float num = 0f;
		float num2 = 0f;
		int handbrakeValue = 0;
		// The pedals and steer are read the same way whether or not reverse requires a stop.
		{
			if (!CarMain.mobileDevice)
			{
				// The Vertical axis is split into two pedals. For example, an axis value of 0.6
				// gives num 0.6 and num2 0, and -0.6 gives num 0 and num2 0.6.
				steerInput = Mathf.Clamp(Input.GetAxis("Horizontal"), -1f, 1f);
				num = Mathf.Clamp(Input.GetAxis("Vertical"), 0f, 1f);
				num2 = -1f * Mathf.Clamp(Input.GetAxis("Vertical"), -1f, 0f);
			}
			else
			{
				// The gyroscope is enabled on every call. The angles come from eulerAngles, which
				// range from 0 to 360, so the loops below only bring values above 180 down into
				// the signed range.
				Gyroscope gyro = Input.gyro;
				gyro.enabled = true;
				Quaternion attitude = gyro.attitude;
				Quaternion quaternion = attitude * CarMain.referenceAttitude;
				float z = attitude.eulerAngles.z;
				float z2 = quaternion.eulerAngles.z;
				float num3 = z + attitude.eulerAngles.x - CarMain.arzx;
				while (num3 > 180f)
				{
					num3 -= 360f;
				}
				while (z2 > 180f)
				{
					z2 -= 360f;
				}
				if (CarMain.gcontrol)
				{
					// Each side has a dead zone of 4 degrees and reaches full lock at 49. For
					// example, num3 = -49 gives right = 45/45 = 1, and num3 = 26.5 gives left =
					// 22.5/45 = 0.5. Beyond 90 degrees either way the value drops to 0.
					CarMain.right = ((num3 <= -90f || num3 >= -4f) ? 0f : Mathf.Clamp(-(num3 + 4f) / 45f, 0f, 1.01f));
					CarMain.left = ((num3 <= 4f || num3 >= 90.01f) ? 0f : Mathf.Clamp((num3 - 4f) / 45f, 0f, 1.01f));
				}
				// A positive steerInput comes from right tilt and a negative one from left tilt.
				steerInput = CarMain.right - CarMain.left;
				if (CarMain.brake == 0)
				{
					num = 1f;
					num2 = 0f;
				}
				else
				{
					num = 0f;
					num2 = 0.8f;
				}
			}
			handbrakeValue = 0;
		}
		// The velocity is split into a signed forward part and a sideways part. Both speeds are
		// squared below (num6 and num5), so the threshold tests ignore direction.
		float num4 = Vector3.Dot(Car.rigidbody.velocity, Car.transform.forward);
		float num5 = Vector3.Dot(Car.rigidbody.velocity, Car.transform.right);
		float magnitude = Car.rigidbody.angularVelocity.magnitude;
		float num6 = num4 * num4;
		num5 *= num5;
		float motorInput = 0f;
		float brakeInput = 0f;
		if (reverseRequiresStop)
		{
			// The latch is rearmed only when the car is almost stopped and both pedals are
			// released. In that state the gear also drops to neutral.
			if (num6 < CarMain.GEARSPEEDMIN && num == 0f && num2 == 0f)
			{
				brakeRelease = true;
				Car.gearInput = 0;
			}
			if (brakeRelease)
			{
				// When the car is almost stopped, the reverse pedal selects gear -1 first. The
				// forward pedal is checked after it, so forward wins if both are pressed.
				if (num6 < CarMain.GEARSPEEDMIN)
				{
					if (num2 > 0f)
					{
						Car.gearInput = -1;
					}
					if (num > 0f)
					{
						Car.gearInput = 1;
					}
				}
				else if (num5 < CarMain.GEARSPEEDMIN && magnitude < CarMain.GEARSPEEDMIN)
				{
					if (num4 > 0f && Car.gearInput <= 0 && (num > 0f || num2 > 0f))
					{
						Car.gearInput = 1;
					}
					if (num4 < 0f && Car.gearInput >= 0 && (num > 0f || num2 > 0f))
					{
						Car.gearInput = -1;
					}
				}
			}
			// In reverse gear the pedals swap roles: the reverse pedal drives and the forward
			// pedal brakes.
			if (Car.gearInput < 0)
			{
				motorInput = num2;
				brakeInput = num;
			}
			else
			{
				motorInput = num;
				brakeInput = num2;
			}
			if (brakeInput > 0f)
			{
				brakeRelease = false;
			}
		}
		else
		{
			brakeInput = 0f;
			// The first matching rule wins. For example, at a forward speed of 5 the car stays in
			// gear 1, and the reverse pedal acts as the brake. At a speed of 0 with the reverse
			// pedal at 0.5, gear -1 is chosen and 0.5 becomes the motor input.
			if (num4 > CarMain.GEARSPEEDMIN)
			{
				Car.gearInput = 1;
				motorInput = num;
				brakeInput = num2;
			}
			else if (num4 <= CarMain.GEARSPEEDMIN && num2 > CarMain.GEARSPEEDMIN)
			{
				Car.gearInput = -1;
				motorInput = num2;
				brakeInput = 0f;
			}
			else if (num > CarMain.GEARSPEEDMIN && num2 <= 0f)
			{
				Car.gearInput = 1;
				motorInput = num;
				brakeInput = 0f;
			}
			else if (num > CarMain.GEARSPEEDMIN)
			{
				Car.gearInput = 1;
			}
			else if (num2 > CarMain.GEARSPEEDMIN)
			{
				Car.gearInput = -1;
			}
			else
			{
				Car.gearInput = 0;
			}
			// This mode does not use the latch, so it always returns false.
			brakeRelease = false;
		}
		// These four values are written to Car on every call. The handbrake is 0 on both input
		// paths.
		Car.steerInput = steerInput;
		Car.motorInput = motorInput;
		Car.brakeInput = brakeInput;
		Car.handbrakeInput = handbrakeValue;
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("carmain forwardValue:", (object)num), "  reverseValue:"), (object)num2), "  Car.steerInput"), (object)steerInput), "  Car.motorInput:"), (object)motorInput), " Car.brakeInput:"), (object)brakeInput), " Car.handbrakeInput:"), (object)handbrakeValue), "Car.gearInput:"), (object)Car.gearInput));
		return brakeRelease;
	}

	/// <summary>
	/// Converts fractions of the screen into a pixel Rect. For example, (0.5, 0.1, 0.25, 0.05) on
	/// an 800×600 screen gives (400, 60, 200, 30).
	/// </summary>
	private Rect ScrRect(float x, float y, float wd, float ht)
	{
		return new Rect(x * (float)Screen.width, y * (float)Screen.height, wd * (float)Screen.width, ht * (float)Screen.height);
	}

	private void GUIBoxedText(Rect pos, string text, GUIStyle textStyle, Color textColor)
	{
		GUI.Box(pos, string.Empty);
		// The style object is changed in place, so its original text color is saved and put back
		// after drawing. Other labels that share the style then keep their normal color.
		Color textColor2 = textStyle.normal.textColor;
		textStyle.normal.textColor = textColor;
		GUI.Label(pos, text, textStyle);
		textStyle.normal.textColor = textColor2;
	}

	public virtual void OnGUI()
	{
	}
}
