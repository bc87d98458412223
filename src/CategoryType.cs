/*
 * Serializable store category record linking an ID and label to an inventory type.
 */
using System;
[Serializable]
public class CategoryType {
	public string ID;
	public string labelName;
	public InventoryType inventoryType;
	public bool showBuySell = true;
}
