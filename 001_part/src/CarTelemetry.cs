/*
 * An empty behaviour, with no fields or messages of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class CarTelemetry : MonoBehaviour
{
}
