/*
 * Splash screen that records its start time and flags devices with under 320 MB of RAM. OnGUI
 * draws the logo as a square scaled to the screen height and copies the inspector's mobile flag to
 * CarMain.mobile.
 */
using System;
using UnityEngine;

[Serializable]
public class intro : MonoBehaviour
{
    public Texture zelogo;

    public bool mutesc;

    public float myTime;

    public bool mobile;

    public virtual void Start()
    {
        Debug.Log("RAM:" + SystemInfo.systemMemorySize + " MB");
        mutesc = false;
        if (SystemInfo.systemMemorySize < 320) mutesc = true;
        myTime = Time.time;
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        CarMain.mobile = mobile;
        float factorh = Screen.height / 1024f;
        GUI.DrawTexture(new Rect(Screen.width / 2 - 1024 * factorh / 2, Screen.height / 2 - 1024 * factorh / 2, 1024 * factorh, 1024 * factorh), zelogo, ScaleMode.ScaleToFit, false, 0);
        // After four seconds, low-memory devices load "MenuMute" and the rest load "Menu".
        if (Time.time > myTime + 4f) {
            if (mutesc) Application.LoadLevel("MenuMute"); else Application.LoadLevel("Menu");
        }
    }

    public virtual void Main()
    {
    }
}
