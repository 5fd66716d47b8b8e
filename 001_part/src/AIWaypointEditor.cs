using System;
using UnityEngine;

[Serializable]
public class AIWaypointEditor : MonoBehaviour
{
	public string folderName;

	public string preName;
}
