using System;
using UnityEngine;

/// <summary>
/// One section of a skid mark strip, joined to the section at lastIndex (-1 for a strip's first).
/// </summary>
[Serializable]
public class markSection
{
	public Vector3 pos;

	public Vector3 normal;

	public Vector4 tangent;

	public Vector3 posl;

	public Vector3 posr;

	public float intensity;

	public int lastIndex;
}
