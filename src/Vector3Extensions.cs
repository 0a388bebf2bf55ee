using UnityEngine;

public static class Vector3Extensions
{
	/// <summary>
	/// Returns a copy of the vector with z replaced.
	/// </summary>
	public static Vector3 CopyChangeZ(this Vector3 vector, float z)
	{
		vector.z = z;
		return vector;
	}
}
