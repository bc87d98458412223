/// <summary>
/// Kind of a decoration; the chart's DecorationType column holds these names.
/// </summary>
public enum DecorationType
{
	Wallpaper,
	Floor,
	Pipe,
	Kiosk,
	Stone,
	Clear,
	Fill
}
