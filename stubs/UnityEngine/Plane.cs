// Stand-in for Unity's Plane: points p with Dot(normal, p) + distance == 0.
namespace UnityEngine
{
	public struct Plane
	{
		private Vector3 m_Normal;
		private float m_Distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			m_Normal = GeomMath.Normalize(inNormal);
			m_Distance = -GeomMath.Dot(m_Normal, inPoint);
		}

		public Plane(Vector3 inNormal, float d)
		{
			m_Normal = GeomMath.Normalize(inNormal);
			m_Distance = d;
		}

		// The normal follows the clockwise order a, b, c as Unity's does.
		public Plane(Vector3 a, Vector3 b, Vector3 c)
		{
			m_Normal = GeomMath.Normalize(GeomMath.Cross(GeomMath.Sub(b, a), GeomMath.Sub(c, a)));
			m_Distance = -GeomMath.Dot(m_Normal, a);
		}

		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }

		public float GetDistanceToPoint(Vector3 point)
		{
			return GeomMath.Dot(m_Normal, point) + m_Distance;
		}

		public bool GetSide(Vector3 point)
		{
			return GetDistanceToPoint(point) > 0f;
		}

		public bool Raycast(Ray ray, out float enter)
		{
			float along = GeomMath.Dot(ray.direction, m_Normal);
			float toPlane = -GeomMath.Dot(ray.origin, m_Normal) - m_Distance;
			if (System.Math.Abs(along) < 1e-6f)
			{
				enter = 0f;
				return false;
			}
			enter = toPlane / along;
			return enter > 0f;
		}
	}
}
