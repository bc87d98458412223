using UnityEngine;

public static class MathHelper
{
	public struct BoundingBox
	{
		public Vector3 min;

		public Vector3 max;

		public BoundingBox(Vector3 inMin, Vector3 inMax)
		{
			min = inMin;
			max = inMax;
		}
	}

	public static class CollisionHelper
	{
		/// <summary>
		/// Boxes that only touch at a face do not count as intersecting.
		/// </summary>
		public static bool BoxIntersectsBox(ref BoundingBox a, ref BoundingBox b)
		{
			return a.min.x < b.max.x && a.max.x > b.min.x &&
				a.min.y < b.max.y && a.max.y > b.min.y &&
				a.min.z < b.max.z && a.max.z > b.min.z;
		}
	}
}
