using UnityEngine;

/// <summary>
/// Keeps a HUD object at its own depth after something moved it.
/// </summary>
public class ZLayer : MonoBehaviour
{
	public float z = 0f;

	public void UpdatePosition()
	{
		transform.position = new Vector3(transform.position.x, transform.position.y, z);
	}
}
