/// <summary>
/// Graphics quality a device gets, lowest first, so levels compare with &lt; and &gt;.
/// </summary>
public enum PlatformQualityLevel
{
	Low,
	Medium,
	High,
	Ultra
}
