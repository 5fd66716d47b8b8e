/*
 * Bridge scene that picks the concrete track scene. Start fills three parallel ten-entry tables
 * and chooses one from device checks. It then indexes that table by the static index that
 * SelectTrack set before loading this scene.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class loadLevel : MonoBehaviour
{
    /// <summary>
    /// The static index holds a boxed int and is unboxed with RuntimeServices.UnboxInt32. Its value
    /// must be between 0 and 9 to fit the tables.
    /// </summary>
    [NonSerialized]
    public static object index;

    public string[] sceneshigh;

    public string[] sceneslow;

    public string[] scenesmute;

    public bool lowpoly;

    public bool mutesc;

    public float myTime;

    public virtual void Start()
    {
        sceneshigh = new string[10];
        sceneshigh[0] = "sc2";
        sceneshigh[1] = "sc1";
        sceneshigh[2] = "sc3";
        sceneshigh[3] = "sc4";
        sceneshigh[4] = "sc9";
        sceneshigh[5] = "sc5";
        sceneshigh[6] = "sc6";
        sceneshigh[7] = "sc7";
        sceneshigh[8] = "sc8";
        sceneshigh[9] = "sc10";
        sceneslow = new string[10];
        sceneslow[0] = "sc2";
        sceneslow[1] = "sc101";
        sceneslow[2] = "sc3";
        sceneslow[3] = "sc104";
        sceneslow[4] = "sc9";
        sceneslow[5] = "sc105";
        sceneslow[6] = "sc6";
        sceneslow[7] = "sc7";
        sceneslow[8] = "sc8";
        sceneslow[9] = "sc10";
        scenesmute = new string[10];
        scenesmute[0] = "sc202";
        scenesmute[1] = "sc201";
        scenesmute[2] = "sc203";
        scenesmute[3] = "sc204";
        scenesmute[4] = "sc209";
        scenesmute[5] = "sc205";
        scenesmute[6] = "sc206";
        scenesmute[7] = "sc207";
        scenesmute[8] = "sc208";
        scenesmute[9] = "sc210";
        // This uses the same memory threshold as intro. The mute table wins over lowpoly, and the
        // high table is used only when neither flag is set. For example, track 1 gives sc201,
        // sc101 or sc1 in that order of precedence.
        mutesc = false;
        if (SystemInfo.systemMemorySize < 320) mutesc = true;
        // Lowpoly is set only when the character at position 11 of the operating system string
        // equals "2".
        if (SystemInfo.operatingSystem.Substring(11, 1) == "2") lowpoly = true;
        string lvl = null;
        if (mutesc)
            lvl = scenesmute[RuntimeServices.UnboxInt32(index)];
        else if (lowpoly) lvl = sceneslow[RuntimeServices.UnboxInt32(index)]; else lvl = sceneshigh[RuntimeServices.UnboxInt32(index)];
        Application.LoadLevel(lvl);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
