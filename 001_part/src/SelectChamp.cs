/*
 * Lets the player pick a championship type, shown as preview images, and starts its first race.
 * Awake localizes the strings and sets the GUI size. OnGUI draws Textures[index] under the shared
 * frame and cycles index with the arrow buttons. On select it writes the static starttrack,
 * endtrack and typetrack read by the results screen, sets CarMain.ntrack, then loads the LoadLevel
 * scene.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SelectChamp : MonoBehaviour
{
	public int index;

	public int size;

	public Texture[] Textures;

	public bool loaded;

	public Texture select_screen;

	public Texture bleft;

	public Texture bright;

	public Texture bselect;

	public Font[] font0;

	public int step;

	public string[] text;

	public int nsentences = 10;

	public int ilang;

	[NonSerialized]
	public static int starttrack;

	[NonSerialized]
	public static int endtrack;

	[NonSerialized]
	public static int typetrack;

	public virtual void Awake()
	{
		ilang = MenuScript.ilang;
		// Ten slots are allocated but only 0–6 are filled; slots 4–6 hold the names shown for
		// index 0–2.
		text = new string[nsentences];
		switch (ilang)
		{
		case 0:
			text[0] = "pro only";
			text[1] = "select your car";
			text[2] = "select";
			text[3] = "loading";
			text[4] = "day";
			text[5] = "night";
			text[6] = "DAY AND night";
			break;
		case 1:
			text[0] = "pro seulement";
			text[1] = "votre voiture";
			text[2] = "selectionner";
			text[3] = "chargement";
			text[4] = "jour";
			text[5] = "nuit";
			text[6] = "jour et nuit";
			break;
		case 2:
			text[0] = "solo pro";
			text[1] = "tu pista";
			text[2] = "seleccionar";
			text[3] = "cargando";
			text[4] = "de dia";
			text[5] = "por noche";
			text[6] = "de dia y noche";
			break;
		case 3:
			text[0] = "Nur Pro";
			text[1] = "Deine Strecke";
			text[2] = "Auswahlen";
			text[3] = "Laden";
			text[4] = "Tag";
			text[5] = "Nacht";
			text[6] = "Tag und Nacht";
			break;
		case 4:
			text[0] = "apenas na pro";
			text[1] = "a tua pista";
			text[2] = "selecionar";
			text[3] = "a carregar";
			text[4] = "dia";
			text[5] = "noite";
			text[6] = "DIA E noite";
			break;
		case 5:
			text[0] = "solo pro";
			text[1] = "la tua pista";
			text[2] = "seleziona";
			text[3] = "in caricamento";
			text[4] = "giorno";
			text[5] = "notte";
			text[6] = "giorno e notte";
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
		Debug.Log(RuntimeServices.op_Addition("size:", size));
		index = 0;
	}

	public virtual void Update()
	{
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
		float scale = ((!(scaleX < scaleY)) ? scaleY : scaleX);
		// The preview is drawn first so the frame drawn next covers its edges; its aspect ratio is
		// 1560/1200 = 1.3.
		GUI.DrawTexture(new Rect(Mathf.Round((Screen.width - 1560f * scale) / 2f), -15f * scale + 280f * scale, Mathf.Round(1560f * scale), Mathf.Round(1200f * scale)), Textures[index], ScaleMode.StretchToFill, true, 1560f * scale / (1200f * scale));
		GUI.DrawTexture(new Rect((Screen.width - 1980f * scale) / 2f, -15f * scale, 2000f * scale, 1680f * scale), select_screen, ScaleMode.StretchToFill, true, 0f);
		if (GUI.Button(new Rect(20 * size, Screen.height / 2 - 25 * size, 50 * size, 50 * size), bleft, buttonStyle))
		{
			index--;
			if (index < 0)
			{
				// The arrows wrap over the whole Textures array.
				index = Textures.Length - 1;
			}
		}
		if (GUI.Button(new Rect(Screen.width - 70 * size, Screen.height / 2 - 25 * size, 50 * size, 50 * size), bright, buttonStyle))
		{
			index++;
			if (index > Textures.Length - 1)
			{
				index = 0;
			}
		}
		// loaded is tested after the button call, so the button still draws but only the first
		// click acts.
		if (GUI.Button(new Rect((Screen.width - 147 * size) / 2, -15f * scale + 1670f * scale, 147 * size, 38 * size), bselect, buttonStyle) && !loaded)
		{
			loaded = true;
			// Index 0 plays tracks 0–4 (start 0, end 5), index 1 tracks 5–9, and index 2 all of
			// 0–9. The results screen adds one to ntrack after each race and shows final results
			// when it equals endtrack.
			if (index == 0 || index == 2)
			{
				starttrack = 0;
			}
			else
			{
				starttrack = 5;
			}
			if (index == 1 || index == 2)
			{
				endtrack = 10;
			}
			else
			{
				endtrack = 5;
			}
			// typetrack is added to 10 to form the results screen's PlayerPrefs key suffix.
			typetrack = index;
			CarMain.ntrack = starttrack;
			loadLevel.index = starttrack;
			Application.LoadLevel("LoadLevel");
			step = 1;
		}
		GUI.Label(new Rect((Screen.width - 147 * size) / 2, -15f * scale + 1670f * scale, 147 * size, 38 * size), text[2], labelStyle);
		// The title reads text[4 + index], so each preview needs a matching string from slot 4
		// onward.
		GUI.Label(new Rect((Screen.width - 530 * size) / 2, -15f * scale + 60f * scale, 500 * size, 38 * size), text[4 + index], titleStyle);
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
