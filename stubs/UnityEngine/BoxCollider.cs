// Stand-in for Unity's BoxCollider: a box (center, size) in the local space of its transform.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = new Vector3(0f, 0f, 0f);
		public Vector3 size = new Vector3(1f, 1f, 1f);

		// Half the size (Unity's old extents property).
		public Vector3 extents { get { return GeomMath.Mul(size, 0.5f); } set { size = GeomMath.Mul(value, 2f); } }

		// The world-space box around the collider.
		public override Bounds bounds { get { return GeomMath.WorldBox(transform, center, size); } }

		public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Transform t = transform;
			Vector3 localOrigin = GeomMath.ToLocal(t, ray.origin);
			Vector3 localDirection = GeomMath.Sub(GeomMath.ToLocal(t, GeomMath.Add(ray.origin, ray.direction)), localOrigin);
			Vector3 half = extents;
			Vector3 min = GeomMath.Sub(center, new Vector3(System.Math.Abs(half.x), System.Math.Abs(half.y), System.Math.Abs(half.z)));
			Vector3 max = GeomMath.Add(center, new Vector3(System.Math.Abs(half.x), System.Math.Abs(half.y), System.Math.Abs(half.z)));
			float enter, exit;
			int axis;
			// A ray starting inside the box does not hit it, as in Unity.
			if (!Physics.RayBox(localOrigin, localDirection, min, max, out enter, out axis, out exit) || enter < 0f || enter > maxDistance)
			{
				return false;
			}
			Vector3 localPoint = GeomMath.Add(localOrigin, GeomMath.Mul(localDirection, enter));
			float sign = (axis == 0 ? localDirection.x : axis == 1 ? localDirection.y : localDirection.z) > 0f ? -1f : 1f;
			Vector3 localNormal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
			hitInfo.point = GeomMath.ToWorld(t, localPoint);
			hitInfo.normal = GeomMath.Normalize(GeomMath.Rotate(t.rotation, localNormal));
			hitInfo.distance = GeomMath.Length(GeomMath.Sub(hitInfo.point, ray.origin));
			hitInfo.collider = this;
			return true;
		}
	}
}
