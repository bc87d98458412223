/// <summary>
/// The charts' SaleStatus column: 0 normal, 1 new, 2 on sale at the OnSale price.
/// </summary>
public enum eSaleStatus
{
	NORMAL = 0,
	NEW = 1,
	SALE = 2
}
