using UnityEngine;

/// <summary>
/// Steps through a list of colour groups with "Next" and "Previous"; the label shows the current one.
/// </summary>
public class Spinner_Box : ButtonResponder
{
	public int[] groupIDs = new int[] { 0, 1, 2, 3 };
	public TextMesh label;

	private int current;

	public int GetCurrentGroupID()
	{
		return groupIDs.Length == 0 ? 0 : groupIDs[current];
	}

	public override void ButtonRelease(string inAction)
	{
		if (groupIDs.Length == 0)
		{
			return;
		}
		if (inAction == "Next")
		{
			current = (current + 1) % groupIDs.Length;
		}
		else if (inAction == "Previous")
		{
			current = (current + groupIDs.Length - 1) % groupIDs.Length;
		}
		if (label != null)
		{
			label.text = GetCurrentGroupID().ToString();
		}
	}
}
