using System.Collections.Generic;

/// <summary>
/// Edits the hue or the lightness of the colour group colorID; values are kept per group.
/// </summary>
public class Slider_Color : Slider_Base
{
	public int colorID;
	public bool isLightness;

	private static Dictionary<string, float> values = new Dictionary<string, float>();

	private string Key()
	{
		return colorID + (isLightness ? "L" : "H");
	}

	protected override float ReadValue()
	{
		float stored;
		return values.TryGetValue(Key(), out stored) ? stored : 0.5f;
	}

	protected override void ApplyValue()
	{
		values[Key()] = value;
	}
}
