/*
 * Ranks the cars after a race and shows the table with a button to go on. Awake fills the
 * localized strings and picks a size of 1 to 3 from screen width; size picks the font and
 * multiplies every GUI rectangle. Start advances CarMain.ntrack, sorts the cars by
 * CarControl.fulltime into encar, and fills the parallel rank, name and time strings es1, es2 and
 * es3. On the last track it also stores the player's best rank and time per championship type in
 * PlayerPrefs. OnGUI draws those rows and, on the button, loads the next track or the Inter scene.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ResultsScript : MonoBehaviour
{
	public bool lowpoly;

	public bool loaded;

	public Texture select_screen;

	public Texture bselect;

	public Font[] font0;

	public string[] sceneshigh;

	public string[] sceneslow;

	public int size;

	public string[] es1;

	public string[] es2;

	public string[] es3;

	public int[] encar;

	public Texture nextbutton;

	public string[] text;

	public int nsentences = 3;

	public int ilang;

	public int step;

	public virtual void Awake()
	{
		ilang = MenuScript.ilang;
		text = new string[nsentences];
		// Any ilang outside 0–5 leaves every text slot null.
		switch (ilang)
		{
		case 0:
			text[0] = "championship intermediate results";
			text[1] = "championship final results";
			text[2] = "loading";
			break;
		case 1:
			text[0] = "championnat resultats intermediaires";
			text[1] = "championnat resultats definitifs";
			text[2] = "chargement";
			break;
		case 2:
			text[0] = "resultados intermedios del campeonato";
			text[1] = "resultados finales del campeonato";
			text[2] = "cargando";
			break;
		case 3:
			text[0] = "Zwischenergebnisse der Meisterschaften";
			text[1] = "Endergebnisse der Meisterschaften";
			text[2] = "Laden";
			break;
		case 4:
			text[0] = "resultados intermedios do campeonato";
			text[1] = "resultados finais do campeonato";
			text[2] = "a carregar";
			break;
		case 5:
			text[0] = "risultati parziali del campionato";
			text[1] = "risultati finali del campionato";
			text[2] = "in caricamento";
			break;
		}
		// Only the first six of the ten scene slots are filled; the rest stay null.
		sceneshigh = new string[10];
		sceneshigh[0] = "sc1";
		sceneshigh[1] = "sc2";
		sceneshigh[2] = "sc3";
		sceneshigh[3] = "sc4";
		sceneshigh[4] = "sc5";
		sceneshigh[5] = "sc6";
		sceneslow = new string[10];
		sceneslow[0] = "sc101";
		sceneslow[1] = "sc2";
		sceneslow[2] = "sc3";
		sceneslow[3] = "sc104";
		sceneslow[4] = "sc105";
		sceneslow[5] = "sc6";
		// A width of 1000 gives 2 and a width of 1700 gives 3; fonts are read as font0[size - 1].
		size = 1;
		if (Screen.width > 900)
		{
			size = 2;
		}
		if (Screen.width > 1600)
		{
			size = 3;
		}
		Debug.Log(RuntimeServices.op_Addition("size:", size));
		lowpoly = false;
		string operatingSystem = SystemInfo.operatingSystem;
		// The Length check keeps Substring(11, 1) from throwing on short OS strings; lowpoly turns
		// true only when the twelfth character is "2".
		if (operatingSystem.Length > 11 && operatingSystem.Substring(11, 1) == "2")
		{
			lowpoly = true;
		}
	}

	public virtual void Start()
	{
		// Counting the finished race here is what OnGUI and the record check compare with
		// SelectChamp.endtrack.
		CarMain.ntrack++;
		es1 = new string[8];
		es2 = new string[8];
		es3 = new string[8];
		encar = new int[8];
		for (int i = 0; i < 8; i++)
		{
			// -1 marks an unfilled rank; car indices start at 0, so contains never matches it.
			encar[i] = -1;
		}
		float best = 1000000f;
		float lapTime = default(float);
		// Selection sort: each pass i scans all eight cars for the smallest positive fulltime not
		// already placed. For times {95.2, 0, 88.1, ...}, pass 0 takes car 2 and pass 1 takes car
		// 0; car 1, with 0, is never ranked.
		for (int i = 0; i < 8; i++)
		{
			int bestCar = -1;
			for (int j = 0; j < 8; j++)
			{
				lapTime = CarControl.fulltime[j];
				Debug.Log(RuntimeServices.op_Addition(string.Empty, lapTime));
				if (lapTime > 0f && lapTime < best && !contains(encar, j))
				{
					best = lapTime;
					bestCar = j;
				}
			}
			// When no car is left, the slot keeps -1 and its es entries stay null; best was not
			// lowered, so it still holds the start value.
			if (bestCar <= -1)
			{
				continue;
			}
			encar[i] = bestCar;
			// Records are written only for the player's car, and only on the championship's last
			// track.
			if (bestCar == CarMain.driver_car && CarMain.ntrack == SelectChamp.endtrack)
			{
				// The key is "ranks" plus 10 + typetrack, so type 1 uses "ranks11". A missing key
				// reads as 100, so any rank beats it; after that only a lower rank is stored.
				if (i + 1 < PlayerPrefs.GetInt(RuntimeServices.op_Addition("ranks", 10 + SelectChamp.typetrack), 100))
				{
					PlayerPrefs.SetInt(RuntimeServices.op_Addition("ranks", 10 + SelectChamp.typetrack), i + 1);
				}
				// Same key scheme with "times"; a missing key reads as 10000, and only a smaller
				// time replaces the stored one.
				if (best < PlayerPrefs.GetFloat(RuntimeServices.op_Addition("times", 10 + SelectChamp.typetrack), 10000f))
				{
					PlayerPrefs.SetFloat(RuntimeServices.op_Addition("times", 10 + SelectChamp.typetrack), best);
				}
			}
			string rank = null;
			switch (ilang)
			{
			case 0:
				// English adds ordinal suffixes (4 gives "4th :"); every other language shows the
				// plain number.
				rank = ((i + 1 != 1) ? ((i + 1 != 2) ? ((i + 1 != 3) ? RuntimeServices.op_Addition(i + 1, "th :") : "3rd :") : "2nd :") : "1st :");
				break;
			default:
				rank = ((i + 1 != 1) ? ((i + 1 != 2) ? ((i + 1 != 3) ? RuntimeServices.op_Addition(i + 1, " :") : "3 :") : "2 :") : "1 :");
				break;
			}
			es1[i] = rank;
			// Rejection sampling builds a random permutation of 0..ncar-1 by retrying any draw
			// already taken. It is rebuilt on every pass, so the one from the last ranked car is
			// what remains.
			CarMain.computer_pos = new int[MenuScript.ncar];
			int k = 0;
			while (k < CarMain.computer_pos.Length)
			{
				float pos = Mathf.Floor(UnityEngine.Random.value * 100000f) % MenuScript.ncar;
				bool free = true;
				for (int l = 0; l < k; l++)
				{
					if (pos == CarMain.computer_pos[l])
					{
						free = false;
					}
				}
				if (free)
				{
					CarMain.computer_pos[k] = (int)pos;
					k++;
				}
			}
			es2[i] = CarMain.cars_name[bestCar];
			float time = best;
			// Splits seconds into mm:ss:cc; 83.456 gives "01:23:45" and 0.05 gives "00:00:05".
			int seconds = (int)Mathf.Floor(time);
			float minutes = Mathf.Floor(seconds / 60);
			float secs = seconds - minutes * 60f;
			float fraction = time - minutes * 60f - secs;
			string timeText;
			// Minutes print as two digits from floor(m/10) and m - 10*floor(m/10); under ten a "0"
			// is prefixed instead.
			timeText = ((!(minutes <= 9f)) ? RuntimeServices.op_Addition(Mathf.Floor(minutes / 10).ToString(), (minutes - Mathf.Floor(minutes / 10) * 10f).ToString()) : RuntimeServices.op_Addition("0", minutes));
			timeText = ((!(secs <= 9f)) ? RuntimeServices.op_Addition(timeText, RuntimeServices.op_Addition(RuntimeServices.op_Addition(":", Mathf.Floor(secs / 10).ToString()), (secs - Mathf.Floor(secs / 10) * 10f).ToString())) : RuntimeServices.op_Addition(timeText, RuntimeServices.op_Addition(":0", secs)));
			// Hundredths come from the leftover fraction, padded to two digits by the "00" format.
			timeText = RuntimeServices.op_Addition(timeText, RuntimeServices.op_Addition(":", Mathf.Floor(fraction * 100f).ToString("00")));
			es3[i] = timeText;
			// The next pass only accepts times below best, so without this reset no slower car
			// could ever be found.
			best = 1000000f;
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(es1[i], es2[i]), es3[i]));
		}
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		GUIStyle style = new GUIStyle();
		style.font = font0[size - 1];
		style.normal.textColor = Color.red;
		style.alignment = TextAnchor.MiddleCenter;
		GUIStyle buttonStyle = new GUIStyle();
		buttonStyle.padding = new RectOffset();
		buttonStyle.contentOffset = default(Vector2);
		style.font = font0[size - 1];
		// ntrack was already advanced in Start, so the final-results title shows once it reaches
		// endtrack.
		if (CarMain.ntrack < SelectChamp.endtrack)
		{
			// The vertical offset grows by 12*size per car, which keeps the whole table centered.
			GUI.Label(new Rect(Screen.width / 2 - 220 * size, Screen.height / 2 - 50 * size - 12 * size * CarMain.ncar, 420 * size, 20 * size), text[0], style);
		}
		else
		{
			GUI.Label(new Rect(Screen.width / 2 - 220 * size, Screen.height / 2 - 50 * size - 12 * size * CarMain.ncar, 420 * size, 20 * size), text[1], style);
		}
		style.alignment = TextAnchor.MiddleLeft;
		// Rows are 24*size apart; with size 1, ncar 8 and height 600, the first row sits at 300 -
		// 14 - 96 = 190.
		for (int i = 0; i < CarMain.ncar; i++)
		{
			// The player's row is yellow; every other row is cyan.
			if (encar[i] == CarMain.driver_car)
			{
				style.normal.textColor = Color.yellow;
			}
			else
			{
				style.normal.textColor = Color.cyan;
			}
			GUI.Label(new Rect(Screen.width / 2 - 130 * size, Screen.height / 2 - 14 * size - 12 * size * CarMain.ncar + 24 * size * i, 40 * size, 20 * size), es1[i], style);
			GUI.Label(new Rect(Screen.width / 2 - 95 * size, Screen.height / 2 - 14 * size - 12 * size * CarMain.ncar + 24 * size * i, 140 * size, 20 * size), es2[i], style);
			GUI.Label(new Rect(Screen.width / 2 + 70 * size, Screen.height / 2 - 14 * size - 12 * size * CarMain.ncar + 24 * size * i, 80 * size, 20 * size), es3[i], style);
		}
		if (GUI.Button(new Rect(Screen.width / 2 - 35 * size, Screen.height / 2 + 12 * size * CarMain.ncar - 10 * size, 70 * size, 30 * size), nextbutton, buttonStyle))
		{
			if (CarMain.ntrack < SelectChamp.endtrack)
			{
				int ntrack = CarMain.ntrack;
				// loadLevel.index takes the next track number before the LoadLevel scene is
				// requested.
				loadLevel.index = ntrack;
				Application.LoadLevel("LoadLevel");
				step = 1;
			}
			else
			{
				Application.LoadLevel("Inter");
				step = 1;
			}
		}
		// step stays 1 after the click, so the loading text shows on later GUI passes while this
		// scene is still up.
		if (step == 1)
		{
			GUIStyle loadingStyle = new GUIStyle();
			loadingStyle.font = font0[size];
			loadingStyle.normal.textColor = Color.red;
			GUI.Label(new Rect(0f, 4 * size, 160 * size, 30 * size), text[2], loadingStyle);
		}
	}

	/// <summary>
	/// Linear scan that returns true at the first element equal to o under the runtime's equality;
	/// an empty array gives false.
	/// </summary>
	public virtual bool contains(UnityScript.Lang.Array a, int o)
	{
		for (int i = 0; i < a.length; i++)
		{
			if (RuntimeServices.EqualityOperator(a[i], o))
			{
				return true;
			}
		}
		return false;
	}

	public virtual void Main()
	{
	}
}
