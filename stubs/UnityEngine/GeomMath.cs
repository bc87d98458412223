// Stand-in helper for the engine's geometry: vector and rotation arithmetic on the fields of
// Vector3 and Quaternion, shared by Bounds, Plane, Camera and Physics.
namespace UnityEngine
{
	internal static class GeomMath
	{
		public static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 Sub(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 Mul(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Length(Vector3 a) { return (float)System.Math.Sqrt(Dot(a, a)); }
		public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Min(a.z, b.z)); }
		public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y), System.Math.Max(a.z, b.z)); }

		public static Vector3 Normalize(Vector3 a)
		{
			float length = Length(a);
			return length > 1e-5f ? Mul(a, 1f / length) : new Vector3(0f, 0f, 0f);
		}

		// Rotates v by the unit quaternion q.
		public static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Mul(Cross(u, v), 2f);
			return Add(Add(v, Mul(t, q.w)), Cross(u, t));
		}

		public static Vector3 InverseRotate(Quaternion q, Vector3 v)
		{
			return Rotate(new Quaternion(-q.x, -q.y, -q.z, q.w), v);
		}

		// A world point in the local space of transform t (position, rotation and scale).
		public static Vector3 ToLocal(Transform t, Vector3 world)
		{
			Vector3 p = InverseRotate(t.rotation, Sub(world, t.position));
			Vector3 s = t.lossyScale;
			return new Vector3(s.x != 0f ? p.x / s.x : 0f, s.y != 0f ? p.y / s.y : 0f, s.z != 0f ? p.z / s.z : 0f);
		}

		public static Vector3 ToWorld(Transform t, Vector3 local)
		{
			return Add(t.position, Rotate(t.rotation, Scale(local, t.lossyScale)));
		}

		// The world-space box around a local box (center, size) under transform t.
		public static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
		{
			Bounds bounds = new Bounds(ToWorld(t, center), new Vector3(0f, 0f, 0f));
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3(center.x + size.x * ((i & 1) == 0 ? -0.5f : 0.5f), center.y + size.y * ((i & 2) == 0 ? -0.5f : 0.5f), center.z + size.z * ((i & 4) == 0 ? -0.5f : 0.5f));
				bounds.Encapsulate(ToWorld(t, corner));
			}
			return bounds;
		}
	}
}
