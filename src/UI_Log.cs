using UnityEngine;

/// <summary>
/// The ads debug log: lines added with AddToLog show in the label while it is open.
/// </summary>
public class UI_Log : MonoBehaviour
{
	public TextMesh label;
	public int maxLines = 20;

	private string log = string.Empty;

	public void AddToLog(string inText)
	{
		Debug.Log("UI_Log: " + inText);
		log += inText + "\n";
		string[] lines = log.Split('\n');
		if (lines.Length > maxLines + 1)
		{
			log = string.Join("\n", lines, lines.Length - maxLines - 1, maxLines + 1);
		}
		if (label != null) label.text = log;
	}

	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
