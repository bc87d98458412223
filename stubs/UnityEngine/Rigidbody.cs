// Stand-in for Unity's Rigidbody: keeps the body's state; forces change its velocity by
// force / mass over one fixed step (Time.fixedDeltaTime), as Unity's default ForceMode.Force does.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity = new Vector3(0f, 0f, 0f);
		public Vector3 angularVelocity = new Vector3(0f, 0f, 0f);
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		public bool useGravity = true;

		public void AddForce(Vector3 force)
		{
			if (!isKinematic && mass > 0f)
			{
				velocity = GeomMath.Add(velocity, GeomMath.Mul(force, Time.fixedDeltaTime / mass));
			}
		}
	}
}
