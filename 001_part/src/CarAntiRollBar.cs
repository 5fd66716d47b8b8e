/*
 * A behaviour holding only AntiRollFactor, 1 by default, with no messages.
 */
using System;
using UnityEngine;

[Serializable]
public class CarAntiRollBar : MonoBehaviour
{
	public float AntiRollFactor = 1f;
}
