/*
 * Runs one player car through a race. Awake sets localized HUD strings, screen-dependent layout
 * sizes, friction curves and default tuning, and freezes the body. Start places the rigidbody
 * centre of mass, derives the roll-angle limit, pushes parameters to the four wheels and enables
 * the gyroscope on mobile. Each Update reads input through SendInput, tracks waypoints for lap,
 * wrong-way and stuck detection, and recomputes steering. Each FixedUpdate splits motor and brake
 * slip between the axles, applies traction, steering and drag. CompleteLap and Completed fill the
 * ranking arrays that OnGUI draws, and OnGUI also runs the start countdown that unfreezes the car
 * and starts the race clock.
 */
using UnityEngine;
using System;

[Serializable]
public class CarControl : MonoBehaviour
{
    /// <summary>
    /// Filled by Awake with nsentences strings in language ilang; OnGUI reads indexes 0 to 6. For
    /// an ilang outside 0 to 5 every entry stays null.
    /// </summary>
    public string[] text;
	public int nsentences;
    public int ilang;
    public int step;
    
	public static float rotz;
	public static float roty;
	public static float rotx;
	/// <summary>
	/// Subtracted from the summed gyro z and x Euler angles in SendInput before tilt steering is
	/// computed.
	/// </summary>
	public static float arzx;
    
	/// <summary>
	/// When true, left and right come from gyro tilt in SendInput; when false, Update sets them
	/// from the touch arrow zones.
	/// </summary>
	private bool gcontrol;
	/// <summary>
	/// Steering amounts combined as right minus left in SendInput: 0 or 1 from touch zones, or 0 to
	/// 1.01 from tilt.
	/// </summary>
	private float left;
	private float right;
	/// <summary>
	/// 1 while any active touch lies in either brake zone this frame; Update clears it before
	/// scanning touches.
	/// </summary>
	private int brake;
	private int handbrake;
	private Quaternion referenceAttitude;
    /// <summary>
    /// UI scale of 1, 2 or 3 chosen from screen width in Awake; it multiplies every touch zone and
    /// GUI rect and indexes font0 at size-1, size and size+2, so font0 needs at least size+3
    /// entries.
    /// </summary>
    private int size;

	public bool mobile;
	public Texture leftarrow;
	public Texture leftarrowhoover;
	public Texture rightarrow;
	public Texture rightarrowhoover;
	public Texture brakereverse;
	public Texture brakereversehoover;
	public Texture nextbutton;
    public Texture exitbutton;
    public GUISkin guiSkin;
    public Font[] font0;
    public Font[] font1;
    
    /// <summary>
    /// Lap counts per car, indexed by car number; the 8 slots bound the car numbers used in
    /// CompleteLap and nextLevel.
    /// </summary>
    public int[] laps;
    /// <summary>
    /// Driver lap times in order, sized to CarMain.totallap; the final lap goes through Completed
    /// instead and is not stored here.
    /// </summary>
    public float[] lapstime;
    /// <summary>
    /// Realtime of race start or of the driver's last completed lap; lap times are measured from
    /// it.
    /// </summary>
    public float lastlaptime;
    /// <summary>
    /// Race times per car, summed across championship tracks; Awake clears it only on the first
    /// track of a championship.
    /// </summary>
    public static float[] fulltime;
    /// <summary>
    /// es1, es2, es3 and encar form the finish table in finishing order: place label, car name,
    /// formatted time and car number.
    /// </summary>
    public string[] es1;
    public string[] es2;
    public string[] es3;
    public int[] encar;
    public int nfinished;
    public string lapplace;
    /// <summary>
    /// Shows the lap popup; OnGUI clears it 8 seconds after intertime.
    /// </summary>
    public bool interrank;
    public bool bestlap;
    public float intertime;
    public string laptimest;
    
    /// <summary>
    /// Defaults for a fresh component; Awake writes most of them again, with airDrag 5 and
    /// frictionDrag 20 in place of 3.75 and 16. nlap is set only here.
    /// </summary>
    public CarControl()
	{
		tractionV3 = true;
		nsentences = 7;
		mobile= true;
		optimized = true;
		steerMax = 45f;
		motorMax = 12f;
		brakeMax = 2.16f;
		autoSteerLevel = 1f;
		autoMotorMax = true;
		autoBrakeMax = true;
		antiRollLevel = 1f;
		motorPerformancePeak = 6f;
		motorForceFactor = 1f;
		motorBalance = 0.5f;
		brakeForceFactor = 1;
		brakeBalance = 0.4f;
		sidewaysDriftFriction = 1.03f;
		staticFrictionMax = 2000f;
		frontSidewaysGrip = 1.03f;
		rearSidewaysGrip = 0.97f;
		airDrag = 3.75f;
		frictionDrag = 16f;
		rollingFrictionSlip = 0.05f;
		maxSpeed = 40f;
		nlap = 1;
	}

	public static int h_asphat_steermax = 60;

	public static int h_asphat_motormax = 12;

	public static float h_asphat_brakemax = 2.16f;

	public static int h_asphalt_staticfrictionmax = 2000;

	public static float h_asphat_frontsidewaygrip = 1.03f;

	public static float h_asphat_rearsidewaygrip = 0.97f;

	public static int h_asphat_airdrag = 5;

	public static int h_asphat_frictiondrag = 20;

	public static float h_asphat_rollingfrictionslip = 0.5f;

	public static int h_dirt_steermax = 65;

	public static int h_dirt_motormax = 14;

	public static float h_dirt_brakemax = 2.3f;

	public static int h_dirt_staticfrictionmax = 1500;

	public static float h_dirt_frontsidewaygrip = 0.93f;

	public static float h_dirt_rearsidewaygrip = 0.87f;

	public static int h_dirt_airdrag = 4;

	public static int h_dirt_frictiondrag = 16;

	public static float h_dirt_rollingfrictionslip = 0.4f;

	public static int h_ice_steermax = 70;

	public static int h_ice_motormax = 16;

	public static float h_ice_brakemax = 2.5f;

	public static float h_ice_sidewaysDriftFriction = 0.3f;

	public static int h_ice_staticfrictionmax = 1000;

	public static float h_ice_frontsidewaygrip = 0.75f;

	public static float h_ice_rearsidewaygrip = 0.65f;

	public static int h_ice_airdrag = 3;

	public static int h_ice_frictiondrag = 12;

	public static float h_ice_rollingfrictionslip = 0.3f;

	public static int h_steermax = 60;

	public static int h_motormax = 12;

	public static float h_brakemax = 2.16f;

	public static int h_staticfrictionmax = 2000;

	public static float h_frontsidewaygrip = 1.03f;

	public static float h_rearsidewaygrip = 0.97f;

	public static int h_airdrag = 5;

	public static int h_frictiondrag = 20;

	public static float h_rollingfrictionslip = 0.5f;

	public static int h_motorpeak = 10;

	public static int h_motorforcefactor = 2;

	public static float h_motorbalance = 0.5f;

	/// <summary>
	/// Copied from mobile in Start; selects keyboard or touch-and-gyro input in SendInput and
	/// whether OnGUI draws the arrow buttons.
	/// </summary>
	public static bool mobileDevice = true;

	/// <summary>
	/// Maps the sign of gearInput to "D" for positive, "N" for zero and "R" for negative.
	/// </summary>
	public virtual string getGear()
	{
		if (gearInput <= 0)
		{
			if (gearInput >= 0)
			{
				return "N";
			}
			else
			{
				return "R";
			}
		}
		else
		{
			return "D";
		}
	}

	public virtual float getMotor()
	{
		return motorInput;
	}

	public virtual float getBrake()
	{
		return brakeInput;
	}

	public virtual float getHandBrake()
	{
		return handbrakeInput;
	}

	/// <summary>
	/// Wheel angles in degrees from CalculateSteerAngles, applied to the front colliders in
	/// FixedUpdate.
	/// </summary>
	public virtual float getSteerL()
	{
		return m_steerL;
	}

	public virtual float getSteerR()
	{
		return m_steerR;
	}

	/// <summary>
	/// Angle from Start at which the centre of mass would pass over the front-left wheel contact
	/// line.
	/// </summary>
	public virtual float getMaxRollAngle()
	{
		return m_maxRollAngle;
	}

	/// <summary>
	/// ApplyEnabled skips null wheels, so a car missing a wheel reference can still be enabled and
	/// disabled.
	/// </summary>
	public virtual void OnEnable()
	{
		ApplyEnabled(WheelFL, true);
		ApplyEnabled(WheelFR, true);
		ApplyEnabled(WheelRL, true);
		ApplyEnabled(WheelRR, true);
	}

	public virtual void OnDisable()
	{
		ApplyEnabled(WheelFL, false);
		ApplyEnabled(WheelFR, false);
		ApplyEnabled(WheelRL, false);
		ApplyEnabled(WheelRR, false);
	}

	public virtual void  Awake()
	{
		// dbr positions the brake buttons and their touch zones: 150 at exactly 1024 pixels wide,
		// 170 otherwise.
		if (Screen.width == 1024)
		{
			dbr = 150;
		}
		else
		{
			dbr = 170;
		}
		// dfl shifts the arrow buttons; for example, 2048 or 1920 wide gives 50, and 1280 gives 0.
		// Touch y runs up from the bottom while GUI rects run down from the top, so Update
		// subtracts it and OnGUI adds it.
		if ((Screen.width % 1024 == 0 || Screen.width > 1600))
		{
			dfl = 50;
		}
		else
		{
			dfl = 0;
		}
		exited = false;
		ilang = MenuScript.ilang;
        // The constructor sets nsentences to 7, matching the indexes 0 to 6 filled below.
        text = new string[nsentences];
		switch (ilang)
		{
			case 0:
				text[0] = "LAP";
				text[1] = "intermediate rank";
				text[2] = "best lap";
				text[3] = "wrong way";
				text[4] = "go back";
				text[5] = "go";
				text[6] = "loading";
				break;
			case 1:
				text[0] = "tour";
				text[1] = "resultat intermediaire";
				text[2] = "meilleur tour";
				text[3] = "mauvaise route";
				text[4] = "retournez";
				text[5] = "go";
				text[6] = "chargement";
				break;
			case 2:
				text[0] = "PISTA";
				text[1] = "rango intermedio";
				text[2] = "mejor vuelta";
				text[3] = "camino equivocado";
				text[4] = "volver";
				text[5] = "go";
				text[6] = "cargando";
				break;
			case 3:
				text[0] = "STRECKE";
				text[1] = "Zwischenstand";
				text[2] = "Bestzeit";
				text[3] = "Falsche Richtung";
				text[4] = "Umdrehen";
				text[5] = "go";
				text[6] = "Laden";
				break;
			case 4:
				text[0] = "PISTA";
				text[1] = "posição intermédia";
				text[2] = "melhor volta";
				text[3] = "direção errada";
				text[4] = "voltar trás";
				text[5] = "go";
				text[6] = "a carregar";
				break;
			case 5:
				text[0] = "PISTA";
				text[1] = "classifica parziale";
				text[2] = "miglior giro";
				text[3] = "modo sbagliato";
				text[4] = "torna indietro";
				text[5] = "go";
				text[6] = "in caricamento";
				break;
			default:
				break;
		}
		// Clearing only at the championship's starting track lets fulltime carry totals from track
		// to track. The 8 slots match the other per-car arrays.
		if ((CarMain.ntrack == SelectChamp.starttrack) && MenuScript.championship)
		{
			fulltime = new float[8];
			for (int k = 0; k < 8; k++)
			{
				fulltime[k] = 0;
			}
		}
		mobile = CarMain.mobileDevice;
		iwp = 0;
		inwp = 1;
		olddista = 1000;
		addeddista = 0;
		olddist = 1000;
		nwrong = 0;
		wrong = false;
		// For example, widths of 800, 1024 and 1920 give sizes 1, 2 and 3.
		size = 1;
		if (Screen.width > 900)
		{
			size = 2;
		}
		if (Screen.width > 1600)
		{
			size = 3;
		}
		// bstartime is the baseline for the countdown in OnGUI; the kinematic body holds the car
		// still until that countdown ends.
		bstartime = Time.time;
		Car.rigidbody.isKinematic = true;
		newlap = false;
		nfinished = 0;
		es1 = new string[8];
		es2 = new string[8];
		es3 = new string[8];
		encar = new int[8];
		laps = new int[8];
		lapstime = new float[CarMain.totallap];
		// Both friction curves get the same shape; tracks 3 and 8 use a lower grip and drift.
		ForwardWheelFriction.grip = 480;
		ForwardWheelFriction.gripRange = 3.5f;
		ForwardWheelFriction.drift = 180;
		ForwardWheelFriction.driftSlope = 0;
		SidewaysWheelFriction.grip = 480;
		SidewaysWheelFriction.gripRange = 3.5f;
		SidewaysWheelFriction.drift = 180;
		SidewaysWheelFriction.driftSlope = 0;
		if ((CarMain.ntrack == 3) || (CarMain.ntrack == 8))
		{
			ForwardWheelFriction.grip = 380;
			ForwardWheelFriction.gripRange = 3;
			ForwardWheelFriction.drift = 130;
			ForwardWheelFriction.driftSlope = 0;
			SidewaysWheelFriction.grip = 380;
			SidewaysWheelFriction.gripRange = 3;
			SidewaysWheelFriction.drift = 130;
			SidewaysWheelFriction.driftSlope = 0;
		}
		// Resets tuning to the constructor's values, except that drag is 5 and 20 here.
		optimized = true;
		readUserInput = false;
		steerInput = 0f;
		motorInput = 0f;
		brakeInput = 0f;
		handbrakeInput = 0f;
		gearInput = 0;
		steerMax = 45f;
		motorMax = 12f;
		brakeMax = 2.16f;
		autoSteerLevel = 1f;
		autoMotorMax = true;
		autoBrakeMax = true;
		antiRollLevel = 1f;
		motorPerformancePeak = 6f;
		motorForceFactor = 1f;
		motorBalance = 0.5f;
		brakeForceFactor = 1;
		brakeBalance = 0.4f;
		sidewaysDriftFriction = 1.03f;
		staticFrictionMax = 2000f;
		frontSidewaysGrip = 1.03f;
		rearSidewaysGrip = 0.97f;
		serviceMode = false;
		airDrag = 5f;
		frictionDrag = 20f;
		rollingFrictionSlip = 0.05f;
		tractionV3 = true;
		maxSpeed = 40f;
	}

	private bool m_bBrakeRelease = true;
	/// <summary>
	/// Threshold used by SendInput for both forward speed and pedal amounts when choosing the gear.
	/// </summary>
	private float GEARSPEEDMIN = 0.2f;
	public bool reverseRequiresStop = false;

	/// <summary>
	/// Realtime when the countdown ended; the race clock, finish times and nextLevel estimates are
	/// measured from it.
	/// </summary>
	public static float zetimestart;

	public bool optimized;
	public bool readUserInput;

	/// <summary>
	/// Written by SendInput each Update once the race has started, and read by FixedUpdate and
	/// ApplyTraction.
	/// </summary>
	public float steerInput;
	public float motorInput;
	public float brakeInput;
	public float handbrakeInput;
	public int gearInput;

	/// <summary>
	/// Tuning pushed into the wheels every FixedUpdate. motorMax and brakeForceFactor are divisors
	/// in ApplyTraction and must be nonzero.
	/// </summary>
	public float steerMax;
	public float motorMax;
	public float brakeMax;
	public float autoSteerLevel;
	public bool autoMotorMax;
	public bool autoBrakeMax;
	public float antiRollLevel;
	public float motorPerformancePeak;
	public float motorForceFactor;
	/// <summary>
	/// At 0.5 both axles get full motor slip; above 0.5 the front is scaled down, below 0.5 the
	/// rear is. brakeBalance works the same way.
	/// </summary>
	public float motorBalance;
	public int brakeForceFactor;
	public float brakeBalance;
	public float sidewaysDriftFriction;
	public float staticFrictionMax;
	public float frontSidewaysGrip;
	public float rearSidewaysGrip;
	public bool serviceMode;

	public CarWheel WheelFL;
	public CarWheel WheelFR;
	public CarWheel WheelRL;
	public CarWheel WheelRR;
	public CarAntiRollBar AntiRollFront;
	public CarAntiRollBar AntiRollRear;

	public Transform Car;
	/// <summary>
	/// Its local position, scaled, becomes the rigidbody centre of mass; its world position is used
	/// for waypoint, finish-box and stuck tracking.
	/// </summary>
	public Transform CenterOfMass;

	public CarFrictionCurve ForwardWheelFriction;
	public CarFrictionCurve SidewaysWheelFriction;

	public float airDrag;
	public float frictionDrag;
	public float rollingFrictionSlip;
	public bool tractionV3;

	public float maxSpeed;

	/// <summary>
	/// Set in Awake from screen width and used to place the brake controls.
	/// </summary>
	public int dbr;

	/// <summary>
	/// Set in Awake from screen width and used to offset the arrow controls vertically.
	/// </summary>
	public int dfl;

	private bool m_brakeRelease = false;
	/// <summary>
	/// Slip values recomputed each FixedUpdate from the inputs and the axle balance.
	/// </summary>
	private float m_motorSlip = 0;
	private float m_brakeSlip = 0;
	private float m_frontMotorSlip = 0;
	private float m_frontBrakeSlip = 0;
	private float m_rearMotorSlip = 0;
	private float m_rearBrakeSlip = 0;

	private float m_steerL = 0f;
	private float m_steerR = 0f;
	/// <summary>
	/// Steering limit from FixedUpdate that CalculateSteerAngles clamps the inner wheel to.
	/// </summary>
	private float m_steerAngleMax;
	private float m_maxRollAngle = 45f;

	/// <summary>
	/// Stuck detection: n_same_pos counts seconds barely moved, and -1 marks a respawn that the
	/// next Update ends by making the body non-kinematic.
	/// </summary>
	private Vector3 com_old_pos;
	private float n_same_pos;

	/// <summary>
	/// olddista is last frame's distance to waypoint iwp, and addeddista sums its changes for
	/// wrong-way hysteresis. The starting 1000 keeps the first frame from counting as moving away.
	/// </summary>
	private float olddista;
	private float addeddista;
	/// <summary>
	/// iwp is the waypoint being approached and inwp the one after it; both wrap to 0 at the end of
	/// AIDriverController.wps.
	/// </summary>
	private int iwp;
	private int inwp;
	private int nwrong;
	private bool wrong;
	private float olddist;
	private int nlap;
	/// <summary>
	/// Armed as the car passes CarMain.oppwp; a lap counts only on a later finish-box entry or
	/// respawn while armed.
	/// </summary>
	private bool newlap;
	private bool started;
	private bool finished;
	private float startime;
	private float bstartime;

	public GUIStyle tStyle;
	public Vector3 position;

	public virtual void  Start()
	{
		tStyle = new GUIStyle();
		tStyle.padding = new RectOffset();
		tStyle.contentOffset = Vector2.zero;
		com_old_pos = new Vector3(0, 0, 0);
		n_same_pos = 0;

		// The offset is multiplied by the car's local scale on each axis.
		if (CenterOfMass)
			this.rigidbody.centerOfMass = new Vector3((CenterOfMass.localPosition.x * transform.localScale.x), (CenterOfMass.localPosition.y * transform.localScale.y), (CenterOfMass.localPosition.z * transform.localScale.z));

		// Roll limit is atan2 of the centre of mass's side offset over its height above the
		// wheel's lowest point (radius plus half the suspension travel). For example, 0.8 across
		// and 0.8 up gives 45 degrees.
		WheelCollider theWheel = (WheelFL.GetComponent(typeof(WheelCollider))) as WheelCollider;
		Vector3 theCOMInCarSpace = this.rigidbody.centerOfMass - this.transform.InverseTransformPoint(theWheel.transform.position);
		float theY = Mathf.Abs((theCOMInCarSpace.y + theWheel.radius + theWheel.suspensionDistance / 2) * this.transform.localScale.y);
		float theX = Mathf.Abs(theCOMInCarSpace.x * this.transform.localScale.x);
		m_maxRollAngle = Mathf.Atan2(theX, theY) * Mathf.Rad2Deg;

		this.rigidbody.maxAngularVelocity = 10;
		this.rigidbody.useConeFriction = false;

		// RecalculateStuff runs only here; FixedUpdate reapplies the parameters but does not call
		// it again.
		if (optimized == true)
		{
			ApplyCommonParameters(WheelFL);
			ApplyCommonParameters(WheelFR);
			ApplyCommonParameters(WheelRL);
			ApplyCommonParameters(WheelRR);

			WheelFL.RecalculateStuff();
			WheelFR.RecalculateStuff();
			WheelRL.RecalculateStuff();
			WheelRR.RecalculateStuff();
		}
		mobileDevice = mobile;

		// Turns the gyroscope on and clears both arrows before tilt steering begins.
		if (mobileDevice)
		{
			Gyroscope gyro = Input.gyro;
			gyro.enabled = true;
			left = 0;
			right = 0;
			Quaternion attitude = gyro.attitude;
			Vector3 rotation = attitude.eulerAngles;
			float referenceAngle = rotation.z + rotation.x;
			while (referenceAngle > 180)
			{
				referenceAngle = referenceAngle - 360;
			}
			referenceAttitude = Quaternion.Inverse(attitude);
		}
		iwp = 0;
		inwp = 1;
		olddista = 1000;
	}

	public virtual void  FixedUpdate()
	{
		position = CenterOfMass.position;
		
		// Reapplied every physics step, so tuning changes made while running reach the wheels.
		ApplyCommonParameters(WheelFL);
		ApplyCommonParameters(WheelFR);
		ApplyCommonParameters(WheelRL);
		ApplyCommonParameters(WheelRR);

		ApplyFrontParameters(WheelFL);
		ApplyFrontParameters(WheelFR);
		ApplyRearParameters(WheelRL);
		ApplyRearParameters(WheelRR);

		// For example, motorInput 1 and motorMax 12 give slip 12; in reverse it becomes -12, and
		// in neutral 0.
		m_motorSlip = motorInput * motorMax;	// Both Directions
		m_brakeSlip = brakeInput * brakeMax;	// Both Directions

		// Pick the actual direction
        if (gearInput == 0)
		{
			m_motorSlip = 0;
		}
        else
        if (gearInput < 0)	// Reverse
		{
			m_motorSlip = -m_motorSlip;
		}

		// Service mode drives both axles equally. Otherwise, for example, motorBalance 0.7 gives
		// front 12*0.3*2 = 7.2 and rear 12.
		if (serviceMode)
		{
			m_frontMotorSlip = m_motorSlip;
			m_rearMotorSlip = m_motorSlip;
		}
        else
		if (motorBalance >= 0.5f)
		{
			m_frontMotorSlip = m_motorSlip * (1 - motorBalance) * 2;
			m_rearMotorSlip = m_motorSlip;
		}
		else
		{
			m_frontMotorSlip = m_motorSlip;
			m_rearMotorSlip = m_motorSlip * (motorBalance) * 2;
		}

		// With the default brakeBalance 0.4 and brake slip 2.16, the front gets 2.16 and the rear
		// 2.16*0.4*2 = 1.728.
		if (serviceMode)
		{
			m_frontBrakeSlip = m_brakeSlip;
			m_rearBrakeSlip = m_brakeSlip;
		}
        else
		if (brakeBalance >= 0.5f)
		{
			m_frontBrakeSlip = m_brakeSlip * (1 - brakeBalance) * 2;
			m_rearBrakeSlip = m_brakeSlip;
		}
		else
		{
			m_frontBrakeSlip = m_brakeSlip;
			m_rearBrakeSlip = m_brakeSlip * (brakeBalance) * 2;
		}

		// Handbrake input goes only to the rear wheels.
		ApplyTraction(WheelFL, m_frontMotorSlip, m_frontBrakeSlip, 0);
		ApplyTraction(WheelFR, m_frontMotorSlip, m_frontBrakeSlip, 0);
		ApplyTraction(WheelRL, m_rearMotorSlip, m_rearBrakeSlip, handbrakeInput);
		ApplyTraction(WheelRR, m_rearMotorSlip, m_rearBrakeSlip, handbrakeInput);

		// Above the sideways peak slip, the limit is asin(peak/forward speed) in degrees. For
		// example, a peak of 2 at 20 m/s gives about 5.7 degrees, so allowed steering shrinks as
		// speed grows.
		if (autoSteerLevel > 0)
		{
			float sws = WheelFL.getSidewaysPeakSlip();
			float vz = Mathf.Abs(Car.transform.InverseTransformDirection(Car.rigidbody.velocity).z * autoSteerLevel);
			if (vz > sws)
			{
				m_steerAngleMax = 90f - Mathf.Acos(sws / vz) * Mathf.Rad2Deg;
			}
			else
			{
				m_steerAngleMax = steerMax;
			}
		}
		else
		{
			m_steerAngleMax = steerMax;
		}

		// Angles from the most recent CalculateSteerAngles call in Update.
		WheelFL.getWheelCollider().steerAngle = m_steerL;
		WheelFR.getWheelCollider().steerAngle = m_steerR;

		if (serviceMode == false)
		{
			// Drag is quadratic in velocity plus a linear term. With airDrag 5 the coefficient is
			// 3.225, so at 10 m/s the quadratic part is 322.5. With frictionDrag 20 the linear
			// part is 64.5*10 = 645, both opposing motion.
			float theDrag = 0.5f * airDrag * 1.29f;
			float theFrictionDrag = frictionDrag * theDrag;
			Vector3 theAerodynamicDragVelocity = -theDrag * this.rigidbody.velocity * this.rigidbody.velocity.magnitude;
			Vector3 theFrictionDragVelocity = -theFrictionDrag * this.rigidbody.velocity;
			this.rigidbody.AddForce(theAerodynamicDragVelocity + theFrictionDragVelocity);
		}

		if (AntiRollFront)
			AntiRollFront.AntiRollFactor = antiRollLevel;
		if (AntiRollRear)
			AntiRollRear.AntiRollFactor = antiRollLevel;
	}

	public virtual void  Update()
	{
        // One frame after a respawn, the body is released from kinematic so physics resumes from
        // the new pose.
        if (n_same_pos == -1)
        {
           	Car.rigidbody.isKinematic = false;
            n_same_pos = 0;
        }
        // Touch arrows are only latched per frame when tilt steering is off.
        if (!gcontrol)
		{
			left = 0;
			right = 0;
		}
		// Cleared every frame; on the keyboard path SendInput ignores it.
		brake = 0;
        Touch[] fingers = Input.touches;
        foreach (Touch theFinger in fingers)
        {
            // Ended or canceled touches are skipped, so a lifted finger releases its control.
            if ((theFinger.phase != TouchPhase.Ended) && (theFinger.phase != TouchPhase.Canceled))
            {
                if (!gcontrol)
                {
                    // Arrow zones are 80*size wide at each screen edge and 80*size tall, centred
                    // dfl*size below mid-height in bottom-up touch space.
                    if (theFinger.position.x < 80 * size)
                        if (theFinger.position.y > Screen.height / 2 - 40 * size - dfl * size)
                            if (theFinger.position.y < Screen.height / 2 + 40 * size - dfl * size)
                                left = 1;
                    if (theFinger.position.x > Screen.width - 80 * size)
                        if (theFinger.position.y > Screen.height / 2 - 40 * size - dfl * size)
                            if (theFinger.position.y < Screen.height / 2 + 40 * size - dfl * size)
                                right = 1;
                }
                // Two brake zones near the bottom corners. For example, size 2 and dbr 170 give x
                // from 180 to 360 and y below 120 on the left.
                if (theFinger.position.x > (dbr - 80) * size)
                    if (theFinger.position.x < 180 * size)
                        if (theFinger.position.y < 60 * size)
                            brake = 1;
                if (theFinger.position.x > Screen.width - (dbr + 10) * size)
                    if (theFinger.position.x < Screen.width - 90 * size)
                        if (theFinger.position.y < 60 * size)
                            brake = 1;
            }
        }
        // Input, stuck, waypoint and lap tracking run only after the countdown.
        if (started == true)
        {
            SendInput();
			// Moving less than 0.02 per frame adds that frame's time; after 5 seconds the car is
			// respawned.
			if (Vector3.Distance(com_old_pos, CenterOfMass.position) < 0.02f)
			{// same position!
				n_same_pos += Time.deltaTime;
				if (n_same_pos >= 5) // If same position for 5 secs.
				{
					Transform way = null;

					// The respawn target is two waypoints behind iwp, wrapping. For example, iwp 5
					// gives 3, iwp 2 gives 0, and iwp 0 or 1 gives the last waypoint.
					int theWayPoint1 = 0;
					int theWayPoint2 = iwp - 1;
					if (theWayPoint2 <= 0)
						theWayPoint1 = AIDriverController.wps.Count- 1;
					else
						theWayPoint1 = theWayPoint2 - 1;
					way = (Transform)(AIDriverController.wps[theWayPoint1]);
					bool pos_ok = true;
					// A waypoint is rejected if any car named "car1" up to CarMain.ncar-1 is
					// within 12 units. Up to two earlier waypoints are tried; if all are taken,
					// nothing moves and the check repeats next frame.
					for (int i = 1; i < CarMain.ncar; i++)
					{
						GameObject c2 = GameObject.Find("car" + i);
						if (Vector3.Distance(c2.transform.position, way.position) < 12)
							pos_ok = false;
					}
					if (!pos_ok)
					{
						if (theWayPoint1 == 0)
							theWayPoint1 = AIDriverController.wps.Count- 1;
						else
							theWayPoint1--;
						way = (Transform)(AIDriverController.wps[theWayPoint1]);
						pos_ok = true;
						for (int i = 1; i < CarMain.ncar; i++)
						{
							GameObject c2 = GameObject.Find("car" + i);
							if (Vector3.Distance(c2.transform.position, way.position) < 12)
								pos_ok = false;
						}
					}
					if (!pos_ok)
					{
						if (theWayPoint1 == 0)
							theWayPoint1 = AIDriverController.wps.Count- 1;
						else
							theWayPoint1--;
						way = (Transform)(AIDriverController.wps[theWayPoint1]);
						pos_ok = true;
						for (int i = 1; i < CarMain.ncar; i++)
						{
							GameObject c2 = GameObject.Find("car" + i);
							if (Vector3.Distance(c2.transform.position, way.position) < 12)
								pos_ok = false;
						}
					}
					// The car is placed 2 units above the waypoint with its rotation and frozen
					// for one frame. Waypoint tracking restarts from there.
					if (pos_ok)
					{
						addeddista = 0;
						Car.position = way.position;
						float theNewY = Car.position.y + 2;
						Vector3 theNewPosition = Car.position;
						theNewPosition.y = (theNewY);
						Car.position = theNewPosition;
						Car.rotation = way.rotation;
						n_same_pos = -1;
						Car.rigidbody.isKinematic = true;
						iwp = theWayPoint1;
						inwp = theWayPoint1 + 1;
						if (inwp > AIDriverController.wps.Count- 1)
						{
							inwp = 0;
						}
						wrong = false;
						nwrong = 0;
						// A respawn onto waypoint 0 or 1 while a lap is armed counts the lap,
						// exactly like the finish box below.
						if (newlap == true)
						{
							if ((iwp == 0) || (iwp == 1))
							{
								if (wrong == false)
								{
									newlap = false;
									if ((nlap == CarMain.totallap) && (finished == false))
									{
										Completed(CarMain.driver_car);
										finished = true;
									}
									if (nlap < CarMain.totallap)
									{
										nlap++;
										CompleteLap(CarMain.driver_car);
									}
								}
							}
						}
					}

				}
			}
			else
			{
				n_same_pos = 0;
			}
			com_old_pos = CenterOfMass.position;

			float distancemodified2wps = Vector3.Distance(((Transform)AIDriverController.wps[iwp]).position, CenterOfMass.position );
			float distancemodified2wpsnext = Vector3.Distance(((Transform)AIDriverController.wps[inwp]).position, CenterOfMass.position );
            // Wrong-way hysteresis. For example, with CarMain.dista 10, moving away by a total of
            // more than 9 sets wrong. While wrong, approaching by more than 5 clears it.
            if (wrong)
			{
				if (distancemodified2wps < olddista)
                {
					addeddista += (distancemodified2wps - olddista);
					if (addeddista < -5)
					{
						wrong=false;
						addeddista = 0;
					}
				}
			}
			else
			{
                if (distancemodified2wps > olddista)
                {
					addeddista += (distancemodified2wps - olddista);
					if (addeddista > CarMain.dista * 0.9f)
					{
						wrong = true;
						addeddista = 0;
					}
				}
			}
            olddista = distancemodified2wps;

			// Coming within CarMain.dista of the waypoint advances to the next one. The lap is
			// armed when the new index is oppwp+1 or oppwp+2.
			if (distancemodified2wps < CarMain.dista)
			{
				iwp++;
				inwp = iwp + 1;
				if (newlap == false)
				{
					if ((iwp > CarMain.oppwp) && (iwp < (CarMain.oppwp + 3)))
					{
						newlap = true;
					}
				}
				if (iwp >= AIDriverController.wps.Count)
				{
					iwp = 0;
					inwp = iwp + 1;
				}
				if (inwp >= AIDriverController.wps.Count)
				{
					inwp = 0;
				}
				// Resetting the baseline to the new waypoint keeps the jump in distance from
				// counting as moving away.
				olddista = Vector3.Distance(((Transform)AIDriverController.wps[iwp]).position, CenterOfMass.position );
				addeddista = 0;
			}
			olddist = distancemodified2wpsnext;

			// The finish box is open on x and z. It counts a lap only when armed and not going the
			// wrong way; the lap equal to totallap calls Completed once, and earlier laps call
			// CompleteLap.
			if (CenterOfMass.position.x > CarMain.endx1)
				if (CenterOfMass.position.x < CarMain.endx2)
					if (CenterOfMass.position.z > CarMain.endz1)
						if (CenterOfMass.position.z < CarMain.endz2)
							if (!wrong)
								if (newlap == true)
								{
									newlap = false;
									if ((nlap == CarMain.totallap) && (finished == false))
									{
										Completed(CarMain.driver_car);
										finished = true;
									}
									if (nlap < CarMain.totallap)
									{
										nlap++;
										CompleteLap(CarMain.driver_car);
									}
								}
        	}
		// Runs every frame, including before the start, so steering state stays current.
		CalculateSteerAngles();
	}

	/// <summary>
	/// First measures time since the last lap to update the stored best time for the track, then
	/// uses nfinished as this car's place to update the stored best rank. Lower values replace
	/// higher ones, with defaults 10000 and 100.
	/// </summary>
	public virtual void Completed(int ncar)
	{
        float taim3 = Time.realtimeSinceStartup - lastlaptime;
        if (ncar == CarMain.driver_car)
        {
            if (taim3 < PlayerPrefs.GetFloat("times" + CarMain.ntrack, 10000))
                PlayerPrefs.SetFloat("times" + CarMain.ntrack, taim3);
        }
        Debug.Log("finished:" + ncar);
        nfinished++;
        if (ncar == CarMain.driver_car)
        {
            if (nfinished < PlayerPrefs.GetInt("ranks" + CarMain.ntrack, 100))
                PlayerPrefs.SetInt("ranks" + CarMain.ntrack, nfinished);
        }

        // English uses ordinals, for example "4th :"; other languages use bare numbers.
        string tst = null;
        if (ilang == 0)
        {
            if (nfinished == 1)
                tst = "1st :";
            else
                if (nfinished == 2)
                tst = "2nd :";
            else
                    if (nfinished == 3)
                tst = "3rd :";
            else
                tst = nfinished + "th :";
        }
        else
        {
            if (nfinished == 1)
                tst = "1 :";
            else
                if (nfinished == 2)
                tst = "2 :";
            else
                    if (nfinished == 3)
                tst = "3 :";
            else
                tst = nfinished + " :";
        }
        // Rows are written at place minus 1, so the 8-slot arrays hold at most 8 finishers.
        es1[nfinished - 1] = tst;
        es2[nfinished - 1] = CarMain.cars_name[ncar];
        
		// Reused for the whole race time since zetimestart, which is added to the championship
		// total.
		taim3 = Time.realtimeSinceStartup - zetimestart;
		if (MenuScript.championship)
			fulltime[ncar] = fulltime[ncar] + taim3;

		// Formats as mm:ss:hh. For example, 125.37 seconds gives 2 minutes, 5 seconds and 37
		// hundredths, shown as "02:05:37".
		int ctaim3 = (int)Mathf.Floor(taim3);
		float timm3 = Mathf.Floor(ctaim3 / 60);
		float tims3 = ctaim3 - timm3 * 60;
		float timh3 = taim3 - timm3 * 60 - tims3;

		String tss3 = null;
        float taim5;
        if (timm3 > 9)
        {
            taim5 = Mathf.Floor(timm3 / 10);
            tss3 = taim5.ToString() + (timm3 - taim5 * 10);
        }
        else
        {
            tss3 = "0" + timm3;
        }
        float taim6;
		if (tims3 > 9)
		{
            taim6 = Mathf.Floor(tims3 / 10);
			tss3 = tss3 + ":" + taim6 + (tims3 - taim6 * 10);
		}
		else
		{
			tss3 = tss3 + ":0" + tims3;
		}
        tss3 = tss3 + ":" + Mathf.Floor(timh3 * 100).ToString("00");
        es3[nfinished - 1] = tss3;
        encar[nfinished - 1] = ncar;
	}

	/// <summary>
	/// Counts the lap for car ncar; popup, records and lap table updates run only for the driver's
	/// car.
	/// </summary>
	public virtual void CompleteLap(int ncar)
	{
		Debug.Log("finishedlap:" + ncar);
		laps[ncar] = laps[ncar] + 1;
		float taim = Time.realtimeSinceStartup - lastlaptime;
		if (ncar == CarMain.driver_car)
		{
			if (taim < PlayerPrefs.GetFloat("times" + CarMain.ntrack, 10000))
				PlayerPrefs.SetFloat("times" + CarMain.ntrack, taim);
			// Place is the number of cars, the driver included, with at least as many laps. For
			// example, with the driver on 2 and others on 3, 2 and 1, the place is 3.
			int theLap = 0;
			for (int i = 0; i < 8; i++)
				if (laps[i] >= laps[ncar])
					theLap++;
			if (ilang == 0)
			{
				if (theLap == 1)
					lapplace = "1st";
				else
					if (theLap == 2)
						lapplace = "2nd";
					else
						if (theLap == 3)
							lapplace = "3rd";
						else
							lapplace = theLap + "th";
			}
			else
			{
				if (theLap == 1)
					lapplace = "1";
				else
					if (theLap == 2)
						lapplace = "2";
					else
						if (theLap == 3)
							lapplace = "3";
						else
							lapplace = theLap + "";
			}
			// Resetting here makes the next lap's time start from this lap's end.
			lastlaptime = Time.realtimeSinceStartup;
			lapstime[laps[ncar] - 1] = taim;
			int ctaim = (int)Mathf.Floor(taim);
			float timm = Mathf.Floor(ctaim / 60);
			float tims = ctaim - timm * 60;
			float timh = taim - timm * 60 - tims;
			float taim2;
			if (timm > 9)
			{
				taim2 = Mathf.Floor(timm / 10);
				laptimest = taim2.ToString() + (timm - taim2 * 10);
			}
			else
			{
				laptimest = "0" + timm;
			}
			if (tims > 9)
			{
				taim2 = Mathf.Floor(tims / 10);
				laptimest = laptimest + ":" + taim2 + (tims - taim2 * 10) + "";
			}
			else
			{
				laptimest = laptimest + ":0" + tims;
			}
			laptimest = laptimest + ":" + Mathf.Floor(timh * 100).ToString("00");
			// A best lap needs at least one earlier lap and no earlier lap faster. For example,
			// 62.1 after 63.4 sets it.
			if (laps[ncar] > 1)
			{
				bestlap = true;
			}
			else
			{
				bestlap = false;
			}
			for (int i = 0; i < laps[ncar] - 1; i++)
			{
				if (lapstime[i] < taim)
				{
					bestlap = false;
				}
			}
			interrank = true;
			intertime = Time.realtimeSinceStartup;
		}
	}

	public virtual void ApplyEnabled(CarWheel Wheel, bool enable)
	{
		if (Wheel != null)
			Wheel.enabled = enable;
	}

	public virtual void ApplyCommonParameters(CarWheel Wheel)
	{
		Wheel.ForwardWheelFriction = ForwardWheelFriction;
		Wheel.SidewaysWheelFriction = SidewaysWheelFriction;
		Wheel.brakeForceFactor = brakeForceFactor;
		Wheel.motorForceFactor = motorForceFactor;
		Wheel.performancePeak = motorPerformancePeak;
		Wheel.sidewaysDriftFriction = sidewaysDriftFriction;
		Wheel.staticFrictionMax = staticFrictionMax;
		Wheel.serviceMode = serviceMode;
		Wheel.optimized = optimized;
	}

	public virtual void ApplyFrontParameters(CarWheel Wheel)
	{
		Wheel.sidewaysForceFactor = frontSidewaysGrip;
	}

	public virtual void ApplyRearParameters(CarWheel Wheel)
	{
		Wheel.sidewaysForceFactor = rearSidewaysGrip;
	}

	/// <summary>
	/// Sets the wheel's motor and brake input from the requested slips, the ground speed at the
	/// contact and the wheel's forward peak and max slip.
	/// </summary>
	public virtual void ApplyTraction(CarWheel Wheel, float motorSlip, float brakeSlip, float handBrakeInput)
	{
		float peak = Wheel.getForwardPeakSlip();
		float max = Wheel.getForwardMaxSlip();

		WheelHit localGroundHit = new WheelHit();
		float motorOutput = 0;
		float theAbsoluteMotorSlip = Mathf.Abs(motorSlip);
		bool grounded = Wheel.getWheelCollider().GetGroundHit(out localGroundHit);

		if (grounded)
		{
			// Speed is the contact-point velocity, minus the ground body's velocity if any, taken
			// along the wheel's steered forward direction.
			Quaternion WheelRotation = Quaternion.AngleAxis(Wheel.getWheelCollider().steerAngle, Wheel.transform.up);
			Vector3 WheelForward = WheelRotation * Wheel.transform.forward;
			Vector3 localTangent = this.rigidbody.GetPointVelocity(localGroundHit.point);

			if (localGroundHit.collider.attachedRigidbody)
				localTangent  -= localGroundHit.collider.attachedRigidbody.GetPointVelocity(localGroundHit.point);

			float recieved = Mathf.Abs(Vector3.Dot(localTangent, WheelForward));
			// Near top speed, tractionV3 fades the peak to 0 between motorMax-peak and maxSpeed.
			// For example, peak 2, motorMax 12, maxSpeed 40 and speed 25 give 1, so full slip 12
			// yields output 1.
			if (recieved + peak > motorMax)
			{
				float theMotorPeak;
				if (tractionV3)
				{
					theMotorPeak = Mathf.Lerp(peak, 0, Mathf.InverseLerp(motorMax - peak, maxSpeed, recieved));
				}
				else
				{
					theMotorPeak = peak;
				}
				motorOutput = theMotorPeak * theAbsoluteMotorSlip / motorMax;
			}
			else
			{
				// Below that, output is slip minus speed, floored at 0 and capped at peak. For
				// example, slip 12, speed 5 and peak 2 give 2.
				motorOutput = theAbsoluteMotorSlip - recieved;
				if (motorOutput < 0)
				{
					motorOutput = 0;
				}
				else if (autoMotorMax && motorOutput > peak)
				{
					motorOutput = peak;
				}
			}
			if(motorSlip < 0)
			{
				motorOutput = -motorOutput;
			}
		}
		else
		{
			// Airborne wheels get the raw slip.
			motorOutput = motorSlip;
		}

		// Brake is capped at peak, raised to handbrake times max slip, and gets rolling drag when
		// the car's motorInput is zero.
		if (autoBrakeMax && brakeSlip > peak)
		{
			brakeSlip = peak;
		}

		brakeSlip = Mathf.Max(brakeSlip, handBrakeInput * max);
		if (motorInput == 0)
		{// apply rolling drag when not motoring
			brakeSlip += rollingFrictionSlip / brakeForceFactor;
		}
        if(!grounded)
        {
            // Airborne wheels get extra brake growing with rpm squared. For example, 600 rpm adds
            // about 0.088 with brakeForceFactor 1.
            float rpmInRadians = Wheel.getWheelCollider().rpm * Mathf.Deg2Rad;
            brakeSlip += rpmInRadians * rpmInRadians * 0.0008f / brakeForceFactor;
        }

		Wheel.motorInput = motorOutput;
		Wheel.brakeInput = brakeSlip;
	}

	/// <summary>
	/// The wheel on the turn side gets steerMax times input, capped by m_steerAngleMax. The other
	/// wheel satisfies cot(outer) = cot(inner) + l/w. For example, 22.5 degrees with l/w 0.6 gives
	/// about 18.4 degrees.
	/// </summary>
	public virtual void CalculateSteerAngles()
	{
		float l = (this.WheelFL.transform.position - this.WheelFR.transform.position).magnitude;
		float w = (this.WheelFR.transform.position - this.WheelRR.transform.position).magnitude;
		if (steerInput > 0)
		{
			m_steerR = steerMax * steerInput;

			if (m_steerR > m_steerAngleMax)
				m_steerR = m_steerAngleMax;

			m_steerL = Mathf.Rad2Deg * Mathf.Atan(1 / ((Mathf.Tan((90 - m_steerR) * Mathf.Deg2Rad)) + (l / w)));
		}
		else
		if (steerInput < 0)
		{
			m_steerL = steerMax * steerInput;

			if (m_steerL < -m_steerAngleMax)
				m_steerL = -m_steerAngleMax;

			m_steerR = -Mathf.Rad2Deg * Mathf.Atan(1 / ((Mathf.Tan((90 + m_steerL) * Mathf.Deg2Rad)) + (l / w)));
		}
		else
		{
			m_steerL = 0f;
			m_steerR = 0f;
		}
	}

	/// <summary>
	/// In a championship, each grid slot i maps to a model number (0 for the driver, then
	/// computer_cars). Unfinished cars get an estimate added to fulltime before the results scene
	/// loads; otherwise the intermediate scene loads.
	/// </summary>
	public virtual void nextLevel()
	{
		float theRaceTime = Time.realtimeSinceStartup - zetimestart;
		if (MenuScript.championship)
		{
			for (int i = 0; i < CarMain.ncar; i++)
			{
				// i is the car's grid index; its model index keys encar, laps and fulltime.
				int m = (i == 0) ? CarMain.driver_car : CarMain.computer_cars[i - 1];
				bool trace = false;
				for (int j = 0; j < nfinished; j++)
				{
					if (encar[j] == m)
						trace = true;
				}
				if (!trace)
				{// Add time for cars who couldn't finish the race.
					// Waypoint 0 is treated as 1 so the waypoint ratio has a nonzero divisor.
					int wp = AIDriverController.currentwps[i];
					if (wp == 0)
						wp = 1;
					float time = theRaceTime;
					float laps1 = CarMain.totallap - laps[m];
					float cwps = AIDriverController.wps.Count;
					float cwpneeded = wp;
					// Estimate: elapsed + (elapsed/laps)*(waypoints/current waypoint)*laps left.
					// For example, 120 seconds, 2 of 3 laps, 40 waypoints at waypoint 20 gives
					// 240.
					if (laps[m] > 0)
						time = time + (time / laps[m]) * (cwps / cwpneeded) * laps1;
					else
						time = time * (cwps / cwpneeded) * laps1;
					fulltime[m] = fulltime[m] + time;
				}
			}
			Application.LoadLevel("Results");
		}
		else
		{
			Application.LoadLevel("Inter");
		}
	}

	public virtual void OnGUI()
	{
		float theRaceTime = Time.realtimeSinceStartup - zetimestart;
		int tiam = (int)Mathf.Floor(theRaceTime);
		GUI.skin = guiSkin;
		// The exit button sets step 1 so the loading label shows, then loads the intermediate
		// scene.
		if (GUI.Button(new Rect(Screen.width - 80 * size, 5 * size, 70 * size, 30 * size), exitbutton, tStyle))
		{
			exited = true;
            SmoothFollow2D.stopMusic();
            step = 1;
            Application.LoadLevel("Inter");
        }
		// After finishing, a next button appears below the finish table; it sets step 2 and calls
		// nextLevel.
		if (finished)
		{
			exited = true;
			if (GUI.Button(new Rect(Screen.width / 2 - 35 * size, Screen.height / 2 + 12 * size * CarMain.ncar - 10 * size, 70 * size, 30 * size), nextbutton, tStyle))
			{
				SmoothFollow2D.stopMusic();
                step = 2;
                nextLevel();
			}
		}
		if (mobileDevice)
		{
			if (left == 1)
			{
				GUI.DrawTexture(new Rect(10 * size, Screen.height / 2 - 30 * size + dfl * size, 60 * size, 60 * size), leftarrowhoover, ScaleMode.ScaleToFit, true, 0.0f);
			}
			else
			{
				GUI.DrawTexture(new Rect(10 * size, Screen.height / 2 - 30 * size + dfl * size, 60 * size, 60 * size), leftarrow, ScaleMode.ScaleToFit, true, 0.0f);
			}
			if (right == 1)
			{
				GUI.DrawTexture(new Rect(Screen.width - 70 * size, Screen.height / 2 - 30 * size + dfl * size, 60 * size, 60 * size), rightarrowhoover, ScaleMode.ScaleToFit, true, 0.0f);
			}
			else
			{
				GUI.DrawTexture(new Rect(Screen.width - 70 * size, Screen.height / 2 - 30 * size + dfl * size, 60 * size, 60 * size), rightarrow, ScaleMode.ScaleToFit, true, 0.0f);
			}
		}
		// Both brake buttons share one state, since either zone sets brake.
		if (brake == 1)
		{
			GUI.DrawTexture(new Rect((dbr - 70) * size, Screen.height - 60 * size, 70 * size, 50 * size), brakereversehoover, ScaleMode.ScaleToFit, true, 0.0f);
			GUI.DrawTexture(new Rect(Screen.width - dbr * size, Screen.height - 60 * size, 70 * size, 50 * size), brakereversehoover, ScaleMode.ScaleToFit, true, 0.0f);
		}
		else
		{
			GUI.DrawTexture(new Rect((dbr - 70) * size, Screen.height - 60 * size, 70 * size, 50 * size), brakereverse, ScaleMode.ScaleToFit, true, 0.0f);
			GUI.DrawTexture(new Rect(Screen.width - dbr * size, Screen.height - 60 * size, 70 * size, 50 * size), brakereverse, ScaleMode.ScaleToFit, true, 0.0f);
		}
		// Same mm:ss:hh formatting as Completed, applied to the running race time.
		float taim = Mathf.Floor((tiam / 60));
		float tims = tiam - taim * 60;
		float timh = theRaceTime - taim * 60 - tims;
		String tss = null;
        float taim2;
        if (taim > 9)
        {
            taim2 = Mathf.Floor(taim / 10);
            tss = taim2.ToString() + (taim - taim2 * 10);
        }
        else
        {
            tss = tss + "0" + taim;
        }
        if (tims > 9)
        {
            taim2 = Mathf.Floor(tims / 10);
            tss = tss + ":" + taim2 + (tims - taim2 * 10);
        }
        else
        {
            tss = tss + ":0" + tims;
        }
        tss = tss + ":" + Mathf.Floor(timh * 100).ToString("00");
        GUIStyle tStyle1 = new GUIStyle();
		tStyle1.font = font0[size];
        // Tracks below 5 get black text, the rest white.
        if (CarMain.ntrack < 5)
			tStyle1.normal.textColor = Color.black;
		else
			tStyle1.normal.textColor = Color.white;
        if (started == true)
        {
            GUI.Label(new Rect(0, 0, 360 * size, 30 * size), text[0] + ": " + nlap + "/" + CarMain.totallap + " - " + tss, tStyle1);
        }
        if (nfinished > 0)
		{
			tStyle1.font = font0[size - 1];
			for (int i = 0; i < nfinished; i++)
			{
				if (encar[i] == CarMain.driver_car)
				{
					tStyle1.normal.textColor = Color.yellow;
				}
				else
				{
					tStyle1.normal.textColor = Color.cyan;
				}
				// Rows are centred vertically for CarMain.ncar entries, 24*size apart; the
				// driver's row is yellow and others cyan.
				GUI.Label(new Rect(Screen.width / 2 - 130 * size, Screen.height / 2 - 14 * size - 12 * size * CarMain.ncar + 24 * size * i, 40 * size, 20 * size), es1[i], tStyle1);
				GUI.Label(new Rect(Screen.width / 2 - 95 * size, Screen.height / 2 - 14 * size - 12 * size * CarMain.ncar + 24 * size * i, 140 * size, 20 * size), es2[i], tStyle1);
				GUI.Label(new Rect(Screen.width / 2 + 70 * size, Screen.height / 2 - 14 * size - 12 * size * CarMain.ncar + 24 * size * i, 80 * size, 20 * size), es3[i], tStyle1);
			}
		}
		if (interrank)
		{
			tStyle1.font = font0[size-1];
			tStyle1.normal.textColor = Color.yellow;
			tStyle1.alignment = TextAnchor.MiddleCenter;
			GUI.Label(new Rect(Screen.width / 2 - 100 * size, Screen.height / 2 - 50 * size, 200 * size, 20 * size), text[1] + " : " + lapplace, tStyle1);
			GUI.Label(new Rect(Screen.width / 2 - 80 * size, Screen.height / 2 - 20 * size, 160 * size, 20 * size), laptimest, tStyle1);
			if (bestlap)
				GUI.Label(new Rect(Screen.width / 2 - 70 * size, Screen.height / 2 + 10 * size, 140 * size, 20 * size), text[2], tStyle1);
			if (Time.realtimeSinceStartup - intertime > 8)
				interrank = false;
		}

		if (wrong)
		{
			tStyle1.font = font0[size];
			tStyle1.normal.textColor = Color.red;
			tStyle1.alignment = TextAnchor.MiddleCenter;
			GUI.Label(new Rect(Screen.width / 2 - 130 * size, Screen.height / 2 - 25 * size, 260 * size, 20 * size), text[3], tStyle1);
			GUI.Label(new Rect(Screen.width / 2 - 130 * size, Screen.height / 2, 260 * size, 20 * size), text[4], tStyle1);
		}

		// The countdown runs here. From 0 to 1 second it shows 3, then 2, then 1, then text[5]. At
		// 4 seconds the car is released and the race clocks start, so the race cannot start
		// without OnGUI calls.
		if (!started)
		{
			startime = Time.time;
			startime -= bstartime;
			if (startime >= 4)
			{
				started = true;
				Car.rigidbody.isKinematic = false;
				zetimestart = Time.realtimeSinceStartup;
				lastlaptime = zetimestart;
			}
			else
			{
				int ctim = (int)(3 - Mathf.Floor(startime));
				tStyle1.font = font0[size + 2];
				tStyle1.normal.textColor = Color.magenta;
				tStyle1.alignment = TextAnchor.MiddleCenter;
				if (ctim == 0)
					GUI.Label(new Rect(Screen.width / 2 - 50 * size, Screen.height / 2 - 25 * size, 100 * size, 50 * size), text[5], tStyle1);
				else
					GUI.Label(new Rect(Screen.width / 2 - 50 * size, Screen.height / 2 - 25 * size, 100 * size, 50 * size), "" + ctim, tStyle1);
			}
		}
		// Any nonzero step shows the loading text while a scene change is pending.
		if (step >0)
		{
			GUIStyle tStyle2 = new GUIStyle();
			tStyle2.font = font0[size];
			tStyle2.normal.textColor = Color.red;
			GUI.Label(new Rect(0, 26*size, 200 * size, 30 * size), text[6], tStyle2);
		}
	}

	/// <summary>
	/// Set true in OnGUI on exit or once finished, and cleared in Awake.
	/// </summary>
	public static bool exited;

    /// <summary>
    /// Produces steering, pedal and gear inputs and always returns true. Keyboard: Horizontal
    /// steers, and Vertical splits into motor above zero and brake below. Mobile: the motor runs at
    /// full unless a brake zone is held, which gives brake 0.8.
    /// </summary>
    public virtual bool SendInput()
    {
		float theSteer;
		float theMotor;
		float theBrake;
		if (mobileDevice == false)
		{
			theSteer = Mathf.Clamp(Input.GetAxis("Horizontal"), -1, 1);
			theMotor = Mathf.Clamp(Input.GetAxis("Vertical"), 0, 1);
			theBrake = -1 * Mathf.Clamp(Input.GetAxis("Vertical"), -1, 0);
		}
		else
		{
            Gyroscope gyro = Input.gyro;
            gyro.enabled = true;
            Quaternion attitude = gyro.attitude;
			Vector3 rotation = attitude.eulerAngles;
			float referenceAngle = rotation.z + rotation.x - arzx;
			while (referenceAngle > 180)
			{
				referenceAngle = referenceAngle - 360f;
			}
			if (gcontrol)
			{
                // Tilt steering has a 4 degree dead zone and full lock 45 degrees further. For
                // example, an angle of 26.5 gives left 0.5.
                right = (((referenceAngle <= -90f)) || ((referenceAngle >= -4f))) ? 0f : Mathf.Clamp((-(referenceAngle + 4f) / 45), 0, 1.01f);
                left = (((referenceAngle <= 4f)) || ((referenceAngle >= 90.01f))) ? 0f : Mathf.Clamp(((referenceAngle - 4f) / 45), 0, 1.01f);
			}
			theSteer = right - left;
			if (brake == 0)
			{
				theMotor = 1.0f;
				theBrake = 0.0f;
			}
			else
			{
				theMotor = 0;
				theBrake = 0.8f;
			}
        }
        float theHandbrake = 0.0f;

        float forwardVelocity = Vector3.Dot(Car.rigidbody.velocity, Car.transform.forward);
		float theGas;
		float theBrakes;

		// Gear choice: forward speed above 0.2 drives normally. Otherwise a brake above 0.2
		// selects reverse, using the brake amount as gas. A motor above 0.2 with no brake drives
		// forward. A motor with a small brake selects drive with no gas, and anything else is
		// neutral.
		if (forwardVelocity > GEARSPEEDMIN)
		{
			gearInput = 1;
			theGas = theMotor;
			theBrakes = theBrake;
		}
		else
		if ((forwardVelocity <= GEARSPEEDMIN) && theBrake > GEARSPEEDMIN)
		{
			gearInput = -1;
			theGas = theBrake;
			theBrakes = 0.0f;
		}
		else
		if (theMotor > GEARSPEEDMIN && theBrake <= 0)
		{
			gearInput = 1;
			theGas = theMotor;
			theBrakes = 0.0f;
		}
		else
		if (theMotor > GEARSPEEDMIN)
		{
			gearInput = 1;
			theGas = 0.0f;
			theBrakes = 0.0f;
		}
		else
		{
			gearInput = 0;
			theGas = 0.0f;
			theBrakes = 0.0f;
		}
		steerInput = theSteer;
		motorInput = theGas;
		brakeInput = theBrakes;
		handbrakeInput = theHandbrake;
		return true;
	}
}
