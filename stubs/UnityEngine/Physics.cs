// Stand-in for Unity's Physics queries: rays are tested against the enabled BoxColliders of active
// objects on the layer mask (each box in world space from its transform), nearest hit first.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(ray, out hit, maxDistance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		// All hits along the ray, sorted nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				if (box == null || !box.enabled || !box.gameObject.activeInHierarchy || ((1 << box.gameObject.layer) & layerMask) == 0)
				{
					continue;
				}
				RaycastHit hit;
				if (box.Raycast(ray, out hit, maxDistance))
				{
					hits.Add(hit);
				}
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		// Slab test of a ray against an axis-aligned box: the entry distance (negative when the
		// origin is inside) and the axis of the entered face (0..2, or -1 when inside).
		internal static bool RayBox(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max, out float enter, out int axis, out float exit)
		{
			enter = float.NegativeInfinity;
			exit = float.PositiveInfinity;
			axis = -1;
			for (int i = 0; i < 3; i++)
			{
				float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z;
				float d = i == 0 ? direction.x : i == 1 ? direction.y : direction.z;
				float lo = i == 0 ? min.x : i == 1 ? min.y : min.z;
				float hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
				if (System.Math.Abs(d) < 1e-9f)
				{
					if (o < lo || o > hi)
					{
						return false;
					}
					continue;
				}
				float t1 = (lo - o) / d;
				float t2 = (hi - o) / d;
				if (t1 > t2)
				{
					float swap = t1; t1 = t2; t2 = swap;
				}
				if (t1 > enter)
				{
					enter = t1;
					axis = i;
				}
				exit = System.Math.Min(exit, t2);
				if (enter > exit)
				{
					return false;
				}
			}
			if (exit < 0f)
			{
				return false;
			}
			if (enter < 0f)
			{
				axis = -1;
			}
			return true;
		}

		internal static bool RayBox(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max, out float distance)
		{
			int axis;
			float exit;
			bool hit = RayBox(origin, direction, min, max, out distance, out axis, out exit);
			if (distance < 0f)
			{
				distance = 0f;
			}
			return hit;
		}
	}
}
