/*
 * An empty behaviour, which Scenes adds only to the first eight player cars.
 */
using System;
using UnityEngine;

[Serializable]
public class CarSound : MonoBehaviour
{
}
