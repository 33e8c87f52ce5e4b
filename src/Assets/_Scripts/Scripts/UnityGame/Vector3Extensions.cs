using UnityEngine;

public static class Vector3Extensions
{
	// The point in the 2D plane of the fights: x and y, without the depth.
	public static Vector2 to2D(this Vector3 vector)
	{
		return new Vector2(vector.x, vector.y);
	}
}
