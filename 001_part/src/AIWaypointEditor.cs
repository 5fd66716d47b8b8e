using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AIWaypointEditor : MonoBehaviour
{
	public string folderName;

	public string preName;

	/// <summary>
	/// The children of the scene object named folderName that are named preName followed by a
	/// number, in number order.
	/// </summary>
	public virtual List<Transform> getWaypoints()
	{
		SortedList<int, Transform> found = new SortedList<int, Transform>();
		Transform folder = GameObject.Find(folderName).transform;
		for (int i = 0; i < folder.childCount; i++)
		{
			Transform child = folder.GetChild(i);
			int number;
			if (child.name.StartsWith(preName) && int.TryParse(child.name.Substring(preName.Length), out number))
			{
				found[number] = child;
			}
		}
		return new List<Transform>(found.Values);
	}
}
