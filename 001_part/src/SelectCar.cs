/*
 * Lets the player browse and pick a car, then sets up the random field for the race. Start
 * localizes the strings, picks a GUI size and parks every car in Cars along z at 10, 20, 30 and so
 * on, then brings Cars[0] to z 0; Update spins them all. In OnGUI, the arrow buttons change index
 * and re-park the cars, after which Cars[index] is moved back to z 0. Select stores the choice in
 * CarMain, draws distinct computer cars and a start order, then loads the track or championship
 * picker.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SelectCar : MonoBehaviour
{
	public GameObject[] Cars;

	public int index;

	public int size;

	public bool mobile;

	public bool loaded;

	public Texture select_screen;

	public Texture bleft;

	public Texture bright;

	public Texture bselect;

	public Font[] font0;

	public bool lowpoly;

	public int step;

	public string[] text;

	public int nsentences = 4;

	public int ilang;

	[NonSerialized]
	public static bool championship;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		ilang = MenuScript.ilang;
		text = new string[nsentences];
		switch (ilang)
		{
		case 0:
			text[0] = "pro only";
			text[1] = "select your car";
			text[2] = "select";
			text[3] = "loading";
			break;
		case 1:
			text[0] = "pro seulement";
			text[1] = "votre voiture";
			text[2] = "selectionner";
			text[3] = "chargement";
			break;
		case 2:
			text[0] = "solo pro";
			text[1] = "tu coche";
			text[2] = "seleccionar";
			text[3] = "cargando";
			break;
		case 3:
			text[0] = "Nur Pro";
			text[1] = "Dein Auto";
			text[2] = "Auswahlen";
			text[3] = "Laden";
			break;
		case 4:
			text[0] = "apenas na pro";
			text[1] = "o teu carro";
			text[2] = "selecionar";
			text[3] = "a carregar";
			break;
		case 5:
			text[0] = "solo pro";
			text[1] = "la tua macchina";
			text[2] = "seleziona";
			text[3] = "in caricamento";
			break;
		}
		size = 1;
		if (Screen.width > 900)
		{
			size = 2;
		}
		if (Screen.width > 1600)
		{
			size = 3;
		}
		// n starts at 1, so no parked car lands on z 0, which is kept for the car on show.
		int n = 1;
		IEnumerator enumerator = Cars.GetEnumerator();
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject))
			{
				current = RuntimeServices.Coerce(current, typeof(GameObject));
			}
			GameObject car = (GameObject)current;
			car.transform.position = new Vector3(car.transform.position.x, car.transform.position.y, 10 * n);
			n++;
		}
		GameObject first = Cars[0];
		first.transform.position = new Vector3(first.transform.position.x, first.transform.position.y, 0f);
		index = 0;
	}

	public virtual void Update()
	{
		GameObject[] cars = Cars;
		foreach (GameObject car in cars)
		{
			// Turns 100 degrees per second about the world up axis; deltaTime makes the speed
			// independent of frame rate.
			car.transform.Rotate(Vector3.up * 100f * Time.deltaTime);
		}
	}

	public virtual void OnGUI()
	{
		GUIStyle labelStyle = new GUIStyle();
		labelStyle.font = font0[size - 1];
		labelStyle.normal.textColor = Color.yellow;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		GUIStyle titleStyle = new GUIStyle();
		titleStyle.font = font0[size - 1];
		titleStyle.normal.textColor = Color.black;
		titleStyle.alignment = TextAnchor.MiddleCenter;
		GUIStyle buttonStyle = new GUIStyle();
		buttonStyle.padding = new RectOffset();
		buttonStyle.contentOffset = default(Vector2);
		float scaleX = (float)Screen.width / 2520f;
		float scaleY = (float)Screen.height / 1890f;
		// The art is laid out for 2520x1890 and scaled by the smaller ratio so it fits both ways;
		// 1280x720 gives min(0.508, 0.381) = 0.381.
		float scale = ((!(scaleX < scaleY)) ? scaleY : scaleX);
		GUI.DrawTexture(new Rect((Screen.width - 1980f * scale) / 2f, -15f * scale, 2000f * scale, 1680f * scale), select_screen, ScaleMode.StretchToFill, true, 0f);
		int n = 1;
		GameObject car = null;
		if (GUI.Button(new Rect(20 * size, Screen.height / 2 - 25 * size, 50 * size, 50 * size), bleft, buttonStyle))
		{
			// index wraps between 0 and 7 whatever Cars.Length is.
			index--;
			if (index < 0)
			{
				index = 7;
			}
			// Every car goes back to its parked z; the chosen one is brought forward further down.
			n = 1;
			IEnumerator enumerator = Cars.GetEnumerator();
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is GameObject))
				{
					current = RuntimeServices.Coerce(current, typeof(GameObject));
				}
				car = (GameObject)current;
				car.transform.position = new Vector3(car.transform.position.x, car.transform.position.y, 10 * n);
				n++;
			}
		}
		if (GUI.Button(new Rect(Screen.width - 70 * size, Screen.height / 2 - 25 * size, 50 * size, 50 * size), bright, buttonStyle))
		{
			index++;
			if (index > 7)
			{
				index = 0;
			}
			n = 1;
			IEnumerator enumerator2 = Cars.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				object current2 = enumerator2.Current;
				if (!(current2 is GameObject))
				{
					current2 = RuntimeServices.Coerce(current2, typeof(GameObject));
				}
				car = (GameObject)current2;
				car.transform.position = new Vector3(car.transform.position.x, car.transform.position.y, 10 * n);
				n++;
			}
		}
		// This runs on every GUI pass, so the car at index sits at z 0 while the rest stay parked.
		car = Cars[index];
		car.transform.position = new Vector3(car.transform.position.x, car.transform.position.y, 0f);
		if (GUI.Button(new Rect((Screen.width - 147 * size) / 2, -15f * scale + 1670f * scale, 147 * size, 38 * size), bselect, buttonStyle))
		{
			loaded = true;
			CarMain.driver_car = index;
			// One computer car fewer than ncar, because the player fills the remaining slot.
			CarMain.computer_cars = new int[MenuScript.ncar - 1];
			int count = 0;
			while (count < CarMain.computer_cars.Length)
			{
				// A draw of 0.12345 gives 12345 % totalcar, which is car 5 when totalcar is 10.
				// The player's car and repeats are rejected, so totalcar must be at least ncar for
				// this loop to end.
				int pick = (int)(Mathf.Floor(UnityEngine.Random.value * 100000f) % MenuScript.totalcar);
				bool free = false;
				if (pick != CarMain.driver_car)
				{
					free = true;
					for (int i = 0; i < count; i++)
					{
						if (pick == CarMain.computer_cars[i])
						{
							free = false;
						}
					}
					if (free)
					{
						CarMain.computer_cars[count] = pick;
						count++;
					}
				}
			}
			// Allocated as totalcar zeros; nothing here fills it.
			CarMain.computer_index = new int[MenuScript.totalcar];
			int posCount = 0;
			// Random permutation of 0..ncar-1, built the same way by retrying taken draws.
			CarMain.computer_pos = new int[MenuScript.ncar];
			while (posCount < CarMain.computer_pos.Length)
			{
				int pick = (int)(Mathf.Floor(UnityEngine.Random.value * 100000f) % MenuScript.ncar);
				bool free = true;
				for (int j = 0; j < posCount; j++)
				{
					if (pick == CarMain.computer_pos[j])
					{
						free = false;
					}
				}
				if (free)
				{
					CarMain.computer_pos[posCount] = pick;
					posCount++;
				}
			}
			// A single race goes to the track picker; a championship first resets the track
			// counter and the loading index to 0.
			if (!MenuScript.championship)
			{
				Application.LoadLevel("select_tracks");
				step = 1;
			}
			else
			{
				int firstTrack = 0;
				CarMain.ntrack = firstTrack;
				loadLevel.index = firstTrack;
				step = 1;
				Application.LoadLevel("select_champs");
			}
		}
		// Drawn after the button, so the caption sits on top of the button art.
		GUI.Label(new Rect((Screen.width - 147 * size) / 2, -15f * scale + 1670f * scale, 147 * size, 38 * size), text[2], labelStyle);
		GUI.Label(new Rect((Screen.width - 530 * size) / 2, -15f * scale + 60f * scale, 500 * size, 38 * size), text[1], titleStyle);
		if (step == 1)
		{
			GUIStyle loadingStyle = new GUIStyle();
			loadingStyle.font = font0[size];
			loadingStyle.normal.textColor = Color.red;
			GUI.Label(new Rect(0f, 4 * size, 200 * size, 30 * size), text[3], loadingStyle);
		}
	}

	public virtual void Main()
	{
	}
}
