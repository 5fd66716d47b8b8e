using System;
using UnityEngine;

[Serializable]
public class AIRespawnController : MonoBehaviour
{
	[NonSerialized]
	public static int ncar;
}
