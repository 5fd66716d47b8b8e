using System;

/// <summary>
/// A tyre's friction against its slip (m/s): it rises to grip at gripRange, then falls back to
/// drift, past which it changes by driftSlope.
/// </summary>
[Serializable]
public struct CarFrictionCurve
{
	public float grip;

	public float gripRange;

	public float drift;

	public float driftSlope;
}
