using UnityEngine;

/// <summary>
/// Angles in degrees, counter-clockwise from the x axis, from -180 to 180.
/// </summary>
public static class MathExtensions
{
	public static float Vector2ToAngle(this Vector2 v)
	{
		return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
	}

	public static float Vector3ToAngle(this Vector3 v)
	{
		return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
	}

	public static Vector2 AngleToVector2(this float angle)
	{
		return new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad));
	}

	public static Vector3 AngleToVector3(this float angle)
	{
		return AngleToVector2(angle);
	}
}
