/*
 * A behaviour holding only the bypassABS flag, false by default.
 */
using System;
using UnityEngine;

[Serializable]
public class CarSettings : MonoBehaviour
{
	public bool bypassABS;
}
