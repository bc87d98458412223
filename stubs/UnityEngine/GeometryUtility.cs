// Stand-in for Unity's GeometryUtility: the six frustum planes of a camera (left, right, bottom,
// top, near, far), normals pointing inwards, and the box test against them.
namespace UnityEngine
{
	public static class GeometryUtility
	{
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			float near = camera.nearClipPlane, far = camera.farClipPlane;
			Vector3 nbl = camera.ViewportToWorldPoint(new Vector3(0f, 0f, near));
			Vector3 nbr = camera.ViewportToWorldPoint(new Vector3(1f, 0f, near));
			Vector3 ntl = camera.ViewportToWorldPoint(new Vector3(0f, 1f, near));
			Vector3 ntr = camera.ViewportToWorldPoint(new Vector3(1f, 1f, near));
			Vector3 fbl = camera.ViewportToWorldPoint(new Vector3(0f, 0f, far));
			Vector3 fbr = camera.ViewportToWorldPoint(new Vector3(1f, 0f, far));
			Vector3 ftl = camera.ViewportToWorldPoint(new Vector3(0f, 1f, far));
			Vector3 ftr = camera.ViewportToWorldPoint(new Vector3(1f, 1f, far));
			Vector3 inside = camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, (near + far) / 2f));
			return new Plane[]
			{
				Facing(nbl, ntl, fbl, inside),
				Facing(nbr, fbr, ntr, inside),
				Facing(nbl, fbl, nbr, inside),
				Facing(ntl, ntr, ftl, inside),
				Facing(nbl, nbr, ntl, inside),
				Facing(fbl, ftl, fbr, inside)
			};
		}

		private static Plane Facing(Vector3 a, Vector3 b, Vector3 c, Vector3 inside)
		{
			Plane plane = new Plane(a, b, c);
			if (plane.GetDistanceToPoint(inside) < 0f)
			{
				plane = new Plane(GeomMath.Mul(plane.normal, -1f), -plane.distance);
			}
			return plane;
		}

		// True when the box is at least partly on the inner side of every plane.
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane plane in planes)
			{
				Vector3 n = plane.normal, e = bounds.extents;
				float reach = System.Math.Abs(n.x) * e.x + System.Math.Abs(n.y) * e.y + System.Math.Abs(n.z) * e.z;
				if (plane.GetDistanceToPoint(bounds.center) + reach < 0f)
				{
					return false;
				}
			}
			return true;
		}
	}
}
