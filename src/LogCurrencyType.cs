/// <summary>
/// Currency a metrics line counts; BuyItem picks Stars when stars were spent.
/// </summary>
public enum LogCurrencyType
{
	Gems,
	Stars
}
