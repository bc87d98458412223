/// <summary>
/// Kind of item a currency change paid for, logged by name.
/// </summary>
public enum LogCurrencySourceId
{
	None,
	Bunny,
	Food,
	Furniture,
	Seed
}
