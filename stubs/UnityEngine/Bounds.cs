// Stand-in for Unity's Bounds: an axis-aligned box given by center and extents.
namespace UnityEngine
{
	public struct Bounds
	{
		private Vector3 m_Center;
		private Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = GeomMath.Mul(size, 0.5f);
		}

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
		public Vector3 size { get { return GeomMath.Mul(m_Extents, 2f); } set { m_Extents = GeomMath.Mul(value, 0.5f); } }
		public Vector3 min { get { return GeomMath.Sub(m_Center, m_Extents); } set { SetMinMax(value, max); } }
		public Vector3 max { get { return GeomMath.Add(m_Center, m_Extents); } set { SetMinMax(min, value); } }

		public void SetMinMax(Vector3 min, Vector3 max)
		{
			m_Extents = GeomMath.Mul(GeomMath.Sub(max, min), 0.5f);
			m_Center = GeomMath.Add(min, m_Extents);
		}

		public void Encapsulate(Vector3 point)
		{
			SetMinMax(GeomMath.Min(min, point), GeomMath.Max(max, point));
		}

		public void Encapsulate(Bounds bounds)
		{
			Encapsulate(bounds.min);
			Encapsulate(bounds.max);
		}

		public bool Contains(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}

		public bool Intersects(Bounds other)
		{
			Vector3 lo = min, hi = max, otherLo = other.min, otherHi = other.max;
			return lo.x <= otherHi.x && hi.x >= otherLo.x && lo.y <= otherHi.y && hi.y >= otherLo.y && lo.z <= otherHi.z && hi.z >= otherLo.z;
		}

		// Distance along the ray to where it enters the box; false when it misses.
		public bool IntersectRay(Ray ray, out float distance)
		{
			return Physics.RayBox(ray.origin, ray.direction, min, max, out distance);
		}

		public override string ToString()
		{
			return "Center: " + m_Center + ", Extents: " + m_Extents;
		}
	}
}
