using UnityEngine;

/// <summary>
/// A bar filled to percentage (0 to 1) by scaling its fill along x.
/// </summary>
public class ProgressBar : MonoBehaviour
{
	public Transform fill;
	public float percentage;

	private Vector3 fullScale = Vector3.one;
	private bool initted = false;

	/// <summary>
	/// Shows the current percentage at once; the first call takes the fill's scale as full.
	/// </summary>
	public void InitProgressBarOnSelect()
	{
		if (!initted && fill != null)
		{
			fullScale = fill.localScale;
			initted = true;
		}
		UpdateBar();
	}

	void Update()
	{
		UpdateBar();
	}

	private void UpdateBar()
	{
		if (fill == null || !initted)
		{
			return;
		}
		fill.localScale = new Vector3(fullScale.x * Mathf.Clamp01(percentage), fullScale.y, fullScale.z);
	}
}
