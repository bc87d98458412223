using UnityEngine;

public static class ColorUtils
{
	/// <summary>
	/// h in degrees (wrapped into 0-360), s and v from 0 to 1; r, g and b come out from 0 to 255.
	/// </summary>
	public static void HsvToRgb(float h, float s, float v, out int r, out int g, out int b)
	{
		h = Mathf.Repeat(h, 360f);
		float c = v * s;
		float x = c * (1f - Mathf.Abs((h / 60f) % 2f - 1f));
		float m = v - c;
		float rf, gf, bf;

		if (h < 60f) { rf = c; gf = x; bf = 0f; }
		else if (h < 120f) { rf = x; gf = c; bf = 0f; }
		else if (h < 180f) { rf = 0f; gf = c; bf = x; }
		else if (h < 240f) { rf = 0f; gf = x; bf = c; }
		else if (h < 300f) { rf = x; gf = 0f; bf = c; }
		else { rf = c; gf = 0f; bf = x; }

		r = Mathf.Clamp(Mathf.RoundToInt((rf + m) * 255f), 0, 255);
		g = Mathf.Clamp(Mathf.RoundToInt((gf + m) * 255f), 0, 255);
		b = Mathf.Clamp(Mathf.RoundToInt((bf + m) * 255f), 0, 255);
	}
}
