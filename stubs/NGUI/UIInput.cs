// Stand-in for NGUI's UIInput: a text field whose label shows the default text while nothing is typed.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public string value = string.Empty;
	string mDefaultText = string.Empty;

	public string defaultText
	{
		get { return mDefaultText; }
		set
		{
			mDefaultText = value;
			if (label != null && string.IsNullOrEmpty(this.value))
			{
				label.text = value;
			}
		}
	}
}
