/*
 * Track selection screen drawn with Unity's immediate-mode GUI. Awake picks four localized strings
 * from MenuScript.ilang and a size tier from the screen width. OnGUI rebuilds every frame from the
 * current index. It draws that track's preview under the select_screen overlay, and left and right
 * arrows step through Textures with wraparound. The select button writes index into CarMain.ntrack
 * and loadLevel.index, then loads the "LoadLevel" scene, which reads loadLevel.index in its Start.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectTrack : MonoBehaviour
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

    public int nsentences;

    public int ilang;

    /// <summary>
    /// The constructor runs before Awake, which sizes the text array from nsentences, so each
    /// language case can fill all four slots.
    /// </summary>
    public SelectTrack()
    {
        nsentences = 4;
    }

    public virtual void Awake()
    {
        ilang = MenuScript.ilang;
        text = new string[nsentences];
        // An ilang outside 0 to 5 matches no case and leaves every text entry null.
        switch (ilang) {
            case 0:
                text[0] = "pro only";
                text[1] = "select your track";
                text[2] = "select";
                text[3] = "loading";
                break;
            case 1:
                text[0] = "pro seulement";
                text[1] = "votre circuit";
                text[2] = "selectionner";
                text[3] = "chargement";
                break;
            case 2:
                text[0] = "solo pro";
                text[1] = "tu pista";
                text[2] = "seleccionar";
                text[3] = "cargando";
                break;
            case 3:
                text[0] = "Nur Pro";
                text[1] = "Deine Strecke";
                text[2] = "Auswahlen";
                text[3] = "Laden";
                break;
            case 4:
                text[0] = "apenas na pro";
                text[1] = "a tua pista";
                text[2] = "selecionar";
                text[3] = "a carregar";
                break;
            case 5:
                text[0] = "solo pro";
                text[1] = "la tua pista";
                text[2] = "seleziona";
                text[3] = "in caricamento";
                break;
        }
        // The size tier, from 1 to 3, scales the button rectangles and, minus one, indexes font0.
        // For example, a width of 1280 gives size 2 and font0[1], while a width of exactly 900
        // stays at size 1.
        size = 1;
        if (Screen.width > 900) size = 2;
        if (Screen.width > 1600) size = 3;
        Debug.Log("size:" + size);
        index = 0;
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        var robotoStyle = new GUIStyle();
        robotoStyle.font = font0[size - 1];
        robotoStyle.normal.textColor = Color.yellow;
        robotoStyle.alignment = TextAnchor.MiddleCenter;
        var robotoStyle2 = new GUIStyle();
        robotoStyle2.font = font0[size - 1];
        robotoStyle2.normal.textColor = Color.black;
        robotoStyle2.alignment = TextAnchor.MiddleCenter;
        var myButtonStyle = new GUIStyle();
        myButtonStyle.padding = new RectOffset();
        myButtonStyle.contentOffset = Vector2.zero;
        // Using the smaller of the two ratios against a 2520 by 1890 reference fits the layout in
        // both dimensions. For example, at 1920 by 1080, factorw is about 0.762 and factorh about
        // 0.571, so factor is 0.571.
        float factorw = Screen.width / 2520f;
        float factorh = Screen.height / 1890f;
        float factor = factorw >= factorh ? factorh : factorw;
        // The preview is centred horizontally with an aspect of 1560/1200 = 1.3. The select_screen
        // overlay is drawn after it, so the overlay sits on top.
        GUI.DrawTexture(
            new Rect(
                Mathf.Round((Screen.width - 1560 * factor) / 2),
                -15 * factor + 280 * factor,
                Mathf.Round(1560 * factor),
                Mathf.Round(1200 * factor)),
            Textures[index],
            ScaleMode.ScaleToFit,
            true,
            1560 * factor / (1200 * factor));
        GUI.DrawTexture(new Rect((Screen.width - 1980 * factor) / 2, -15 * factor, 2000 * factor, 1680 * factor), select_screen, ScaleMode.ScaleToFit, true, 0);
        // Stepping left from 0 wraps to the last texture. With 10 textures, index goes from 0 to
        // 9, and the right arrow takes 9 back to 0.
        if (GUI.Button(new Rect(20 * size, Screen.height / 2 - 25 * size, 50 * size, 50 * size), bleft, myButtonStyle)) {
            index--;
            if (index < 0) index = Textures.Length - 1;
        }

        if (GUI.Button(new Rect(Screen.width - 70 * size, Screen.height / 2 - 25 * size, 50 * size, 50 * size), bright, myButtonStyle)) {
            index++;
            if (index > Textures.Length - 1) index = 0;
        }

        if (GUI.Button(new Rect((Screen.width - 147 * size) / 2, -15 * factor + 1670 * factor, 147 * size, 38 * size), bselect, myButtonStyle)) {
            // The loaded flag stops later clicks from starting another load. Both static fields
            // are set before the scene change so the next scene can read them.
            if (!loaded) {
                loaded = true;
                CarMain.ntrack = index;
                loadLevel.index = index;
                Application.LoadLevel("LoadLevel");
                step = 1;
            }
        }

        // This uses the same rectangle as the select button, so the localized caption sits centred
        // on the button image.
        GUI.Label(new Rect((Screen.width - 147 * size) / 2, -15 * factor + 1670 * factor, 147 * size, 38 * size), text[2], robotoStyle);
        GUI.Label(new Rect((Screen.width - 530 * size) / 2, -15 * factor + 60 * factor, 500 * size, 38 * size), text[1], robotoStyle2);
        // Once select has been clicked, the loading text shows in red at the top left, in
        // font0[size], the font one tier above the other labels.
        if (step == 1) {
            var robotoStyle3 = new GUIStyle();
            robotoStyle3.font = font0[size];
            robotoStyle3.normal.textColor = Color.red;
            GUI.Label(new Rect(0, 4 * size, 200 * size, 30 * size), text[3], robotoStyle3);
        }
    }

    public virtual void Main()
    {
    }
}
