using UnityEngine;

/// <summary>
/// Grows a popup's bubble with the number of lines in its label.
/// </summary>
public class ResizeToLabel : MonoBehaviour
{
	public TextMesh label;
	public exSpriteBorder background;
	public float baseHeight = 100f;
	public float lineHeight = 30f;

	public void UpdateSize()
	{
		if (label == null || background == null)
		{
			return;
		}
		int lines = string.IsNullOrEmpty(label.text) ? 1 : label.text.Split('\n').Length;
		background.height = baseHeight + (lines - 1) * lineHeight;
	}
}
