// Stand-in for NGUI's UILabel: a widget holding text.
public class UILabel : UIWidget
{
	public string text = string.Empty;
}
