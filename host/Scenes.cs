// The host's part of the scenes: scenes are not part of the project, so this builds each scene's
// objects and fills what the engine's inspector would, with blank placeholder art named after its
// field.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>The intro's flag for a phone's touch controls.</summary>
	public static bool mobile;

	/// <summary>
	/// Engine.Load calls this with each scene's name: each case makes the scene's objects, fills
	/// their fields, then joins them so that Awake sees the fields set; "Inter" builds nothing, and
	/// any other name starting with "sc" is a race.
	/// </summary>
	public static void Build(string name)
	{
		switch (name)
		{
		case "intro":
			((intro)Join("intro", typeof(intro))).mobile = mobile;
			break;
		case "Menu":
		case "MenuMute":
			// Menu and MenuMute build the same menu; only Menu gets a music clip, so MenuMute's
			// stays null.
			MenuScript menu = (MenuScript)Make("Menu", null, typeof(MenuScript));
			if (name == "Menu")
			{
				menu.muzik = new AudioClip { name = "muzik" };
			}
			Engine.Join(menu.gameObject);
			break;
		case "select_cars":
			SelectCar cars = (SelectCar)Make("SelectCar", null, typeof(SelectCar));
			// Eight car objects named Car1 to Car8 stand alone in the scene, each joined as its
			// own root.
			cars.Cars = new GameObject[8];
			for (int i = 0; i < 8; i++)
			{
				cars.Cars[i] = new GameObject("Car" + (i + 1));
				Engine.Join(cars.Cars[i]);
			}
			Engine.Join(cars.gameObject);
			break;
		case "select_tracks":
			SelectTrack tracks = (SelectTrack)Make("SelectTrack", null, typeof(SelectTrack));
			tracks.Textures = Textures("track", 10);
			Engine.Join(tracks.gameObject);
			break;
		case "select_champs":
			SelectChamp champs = (SelectChamp)Make("SelectChamp", null, typeof(SelectChamp));
			champs.Textures = Textures("championship", 3);
			Engine.Join(champs.gameObject);
			break;
		case "LoadLevel":
			Join("LoadLevel", typeof(loadLevel));
			break;
		case "Results":
			Join("Results", typeof(ResultsScript));
			break;
		case "Inter":
			break;
		default:
			if (name.StartsWith("sc"))
			{
				Race();
			}
			break;
		}
	}

	private static Component Join(string name, Type script)
	{
		// Make then Join: the object enters the scene with its fields and art already set.
		Component c = Make(name, null, script);
		Engine.Join(c.gameObject);
		return c;
	}

	/// <summary>A new object outside the scene, with its script and the script's art.</summary>
	private static Component Make(string name, Transform parent, Type script)
	{
		GameObject go = new GameObject(name);
		// A child is put at its parent's origin and turned with it.
		if (parent != null)
		{
			go.transform.parent = parent;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}
		// Art runs right after AddComponent, before Join sends Awake, so the script's Awake finds
		// the placeholders.
		Component c = go.AddComponent(script);
		Art(c);
		return c;
	}

	private static Texture[] Textures(string name, int count)
	{
		Texture[] textures = new Texture[count];
		for (int i = 0; i < count; i++)
		{
			textures[i] = new Texture { name = name + (i + 1) };
		}
		return textures;
	}

	/// <summary>Placeholder textures, fonts and skins for the script's empty fields.</summary>
	private static void Art(Component c)
	{
		foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// Fields already set by the script's own initializer are left as they are.
			if (field.GetValue(c) != null)
			{
				continue;
			}
			// Types must match exactly: a Texture[] field or a field of a derived type is not
			// filled.
			if (field.FieldType == typeof(Texture))
			{
				field.SetValue(c, new Texture { name = field.Name });
			}
			else if (field.FieldType == typeof(GUISkin))
			{
				field.SetValue(c, new GUISkin { name = field.Name });
			}
			else if (field.FieldType == typeof(Font[]))
			{
				// The code reads up to font0[size + 2]: six sizes cover every screen.
				Font[] fonts = new Font[6];
				for (int i = 0; i < fonts.Length; i++)
				{
					fonts[i] = new Font { name = field.Name + "_" + i };
				}
				field.SetValue(c, fonts);
			}
		}
	}

	private static void Race()
	{
		CarMain main = (CarMain)Make("CarMain", null, typeof(CarMain));
		// Sixteen player cars, the first eight with a CarSound, and eight AI cars are made but not
		// joined; they are only held in CarMain's arrays.
		main.Cars = new GameObject[16];
		for (int i = 0; i < 16; i++)
		{
			main.Cars[i] = PlayerCar(i < 8);
		}
		main.AICars = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			main.AICars[i] = AICar();
		}
		// CarMain.Awake sets the track's finish box, which the waypoints start from.
		Engine.Join(main.gameObject);
		Waypoints("Waypoints1", 400f);
		Waypoints("Waypoints2", 410f);
		SmoothFollow2D follow = (SmoothFollow2D)Make("Main Camera", null, typeof(SmoothFollow2D));
		follow.gameObject.AddComponent(typeof(Camera));
		follow.clip = new AudioClip { name = "clip" };
		Engine.Join(follow.gameObject);
		Join("Skidmarks", typeof(Skidmarks));
	}

	/// <summary>
	/// A loop of 48 waypoints "WP1".."WP48" of the given radius, leaving the track's finish box in
	/// its grid's heading and coming back to the box's centre.
	/// </summary>
	private static void Waypoints(string folderName, float radius)
	{
		// CarMain's private start tables are read by reflection; the first entry for the current
		// track, CarMain.ntrack, gives the grid's heading and height.
		UnityScript.Lang.Array[] rotations = (UnityScript.Lang.Array[])typeof(CarMain).GetField("start_rotations", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		UnityScript.Lang.Array[] positions = (UnityScript.Lang.Array[])typeof(CarMain).GetField("start_positions", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		float yaw = ((Vector3)rotations[CarMain.ntrack][0]).y * Mathf.Deg2Rad;
		Vector3 heading = new Vector3((float)Math.Sin(yaw), 0f, (float)Math.Cos(yaw));
		// side lies to the right of heading: a yaw of 0 gives heading (0, 0, 1) and side (1, 0,
		// 0).
		Vector3 side = new Vector3(heading.z, 0f, -heading.x);
		Vector3 box = new Vector3((CarMain.endx1 + CarMain.endx2) / 2f, ((Vector3)positions[CarMain.ntrack][0]).y, (CarMain.endz1 + CarMain.endz2) / 2f);
		GameObject folder = new GameObject(folderName);
		const int count = 48;
		for (int k = 1; k <= count; k++)
		{
			double angle = 2 * Math.PI * k / count;
			// The points lie on a circle centred radius units to the side of the box: k = 12 puts
			// a point radius ahead and radius aside, k = 24 puts it 2 × radius aside, and k = 48,
			// an angle of 2π, brings it back to the box.
			Vector3 point = box + side * radius * (1f - (float)Math.Cos(angle)) + heading * radius * (float)Math.Sin(angle);
			// direction is the circle's tangent, so each waypoint faces along the loop; at the box
			// it faces heading.
			Vector3 direction = side * (float)Math.Sin(angle) + heading * (float)Math.Cos(angle);
			GameObject wp = new GameObject("WP" + k);
			wp.transform.parent = folder.transform;
			wp.transform.position = point;
			wp.transform.rotation = Quaternion.Euler(0f, Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg, 0f);
		}
		Engine.Join(folder);
	}

	private static GameObject PlayerCar(bool sound)
	{
		CarControl control = (CarControl)Make("PlayerCar", null, typeof(CarControl));
		GameObject car = control.gameObject;
		car.AddComponent(typeof(Rigidbody));
		car.AddComponent(typeof(CarSettings));
		if (sound)
		{
			car.AddComponent(typeof(CarSound));
		}
		control.Car = car.transform;
		control.CenterOfMass = new GameObject("CenterOfMass").transform;
		control.CenterOfMass.parent = car.transform;
		// The centre of mass is a child placed 0.2 below and 0.1 ahead of the car's origin.
		control.CenterOfMass.localPosition = new Vector3(0f, -0.2f, 0.1f);
		control.WheelFL = (CarWheel)Wheel(car, "WheelFL", -0.8f, 1.3f, typeof(CarWheel));
		control.WheelFR = (CarWheel)Wheel(car, "WheelFR", 0.8f, 1.3f, typeof(CarWheel));
		control.WheelRL = (CarWheel)Wheel(car, "WheelRL", -0.8f, -1.3f, typeof(CarWheel));
		control.WheelRR = (CarWheel)Wheel(car, "WheelRR", 0.8f, -1.3f, typeof(CarWheel));
		CarCameras cameras = (CarCameras)car.AddComponent(typeof(CarCameras));
		cameras.FixedCameras = new Camera[2];
		for (int i = 0; i < 2; i++)
		{
			cameras.FixedCameras[i] = (Camera)Make("FixedCamera" + (i + 1), car.transform, typeof(Camera));
		}
		// The race is seen from the follow camera: no fixed camera until Next picks one.
		cameras.startupFixedCam = 2;
		cameras.showFixedCams = true;
		return car;
	}

	private static GameObject AICar()
	{
		GameObject car = Make("AICar", null, typeof(AIDriverController)).gameObject;
		car.AddComponent(typeof(Rigidbody));
		car.AddComponent(typeof(AIWaypointEditor));
		car.AddComponent(typeof(AIDriverMotor));
		car.AddComponent(typeof(AIRespawnController));
		// As on the player's cars, the front pair sits at z 1.3, so AIDriverController.Awake,
		// which keeps wheels with positive local z, steers those two.
		Wheel(car, "WheelFL", -0.8f, 1.3f, null);
		Wheel(car, "WheelFR", 0.8f, 1.3f, null);
		Wheel(car, "WheelRL", -0.8f, -1.3f, null);
		Wheel(car, "WheelRR", 0.8f, -1.3f, null);
		return car;
	}

	private static Component Wheel(GameObject car, string name, float x, float z, Type script)
	{
		// Make with the car as parent makes the wheel a child, so Join adds it with the car; its
		// local position is set after.
		GameObject wheel = Make(name, car.transform, typeof(WheelCollider)).gameObject;
		wheel.transform.localPosition = new Vector3(x, 0f, z);
		WheelCollider collider = (WheelCollider)wheel.GetComponent(typeof(WheelCollider));
		collider.radius = 0.35f;
		collider.suspensionDistance = 0.2f;
		// Without a script the collider itself is returned, as AICar uses; otherwise the new
		// script.
		return script == null ? collider : wheel.AddComponent(script);
	}
}
