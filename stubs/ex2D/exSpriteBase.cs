// Stand-in for ex2D's sprite base (exPlane/exSpriteBase): keeps colour, size and render camera so the game can read them back. Nothing is drawn.
using UnityEngine;

public class exSpriteBase : MonoBehaviour
{
	public Color color = Color.white;
	public float width;
	public float height;
	public Camera renderCamera;

	// The sprite's rectangle in local space, centred on the transform (ex2D's default middle-center anchor).
	public Rect boundingRect
	{
		get { return new Rect(-width * 0.5f, -height * 0.5f, width, height); }
	}
}
