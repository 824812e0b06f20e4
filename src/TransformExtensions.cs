/*
 * Short helpers for a transform: read a component's world x, replace only the local z, and set a
 * rotation about z alone.
 */
using UnityEngine;

public static class TransformExtensions
{
	public static float GetPositionX(this Component c)
	{
		return c.transform.position.x;
	}

	public static void SetLocalPositionZ(this Transform t, float z)
	{
		Vector3 position = t.localPosition;
		t.localPosition = new Vector3(position.x, position.y, z);
	}

	public static void SetRotationZ(this Transform t, float z)
	{
		// This sets the world rotation, not the local one, and any x or y tilt is dropped.
		t.rotation = Quaternion.Euler(0, 0, z);
	}
}
