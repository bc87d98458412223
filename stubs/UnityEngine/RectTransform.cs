// Stand-in for Unity's RectTransform: the UI rectangle of an object (its size and anchored
// position); here a component beside the object's Transform, as nothing is laid out or drawn.
namespace UnityEngine
{
	public class RectTransform : Component
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 anchoredPosition = new Vector2(0f, 0f);
	}
}
