// Stand-in for Unity's TextMesh: keeps its text, colour and size so the game can read them back.
// With no font to measure, each character is taken as 0.6 of a line high; a line is
// characterSize * 0.1 * fontSize (13 when 0) world units, centred on the transform.
namespace UnityEngine
{
	[RequireComponent(typeof(Renderer))]
	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
		public float characterSize = 1f;
		public int fontSize;
		public float lineSpacing = 1f;

		internal Bounds WorldBounds(Transform t)
		{
			string[] lines = (text ?? string.Empty).Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				longest = System.Math.Max(longest, line.Length);
			}
			float lineHeight = characterSize * 0.1f * (fontSize > 0 ? fontSize : 13);
			Vector3 size = new Vector3(longest * lineHeight * 0.6f, longest > 0 ? lines.Length * lineHeight * lineSpacing : 0f, 0f);
			return GeomMath.WorldBox(t, new Vector3(0f, 0f, 0f), size);
		}
	}
}
