using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Breaks text into lines no wider than a width, measured in the label's font pixels. Existing line
/// breaks are kept; a word longer than the width gets a line of its own.
/// </summary>
public class WordWrap
{
	private static Dictionary<int, float> charWidths = new Dictionary<int, float>();

	public static void clearCharWidth()
	{
		charWidths.Clear();
	}

	// Average character width of the label's font size; useCache keeps it for the next call.
	private static float GetCharWidth(TextMesh label, bool useCache)
	{
		int fontSize = (label != null && label.fontSize > 0) ? label.fontSize : 32;
		float width;
		if (useCache && charWidths.TryGetValue(fontSize, out width))
		{
			return width;
		}
		width = fontSize * 0.55f;
		if (useCache)
		{
			charWidths[fontSize] = width;
		}
		return width;
	}

	public static string WrapText(string inText, TextMesh label, int width, bool useCache = true)
	{
		if (string.IsNullOrEmpty(inText))
		{
			return inText;
		}
		int maxChars = Mathf.Max(1, (int)(width / GetCharWidth(label, useCache)));
		StringBuilder result = new StringBuilder();
		string[] lines = inText.Split('\n');
		for (int l = 0; l < lines.Length; l++)
		{
			if (l > 0)
			{
				result.Append('\n');
			}
			int lineLength = 0;
			foreach (string word in lines[l].Split(' '))
			{
				if (lineLength > 0 && lineLength + 1 + word.Length > maxChars)
				{
					result.Append('\n');
					lineLength = 0;
				}
				else if (lineLength > 0)
				{
					result.Append(' ');
					lineLength++;
				}
				result.Append(word);
				lineLength += word.Length;
			}
		}
		return result.ToString();
	}
}
