/*
 * Store upsell tile that shows one item's name, price and icon, and buys the item on the Buy
 * action. BuyItem reports back through onPurchaseComplete, which refreshes the tile and plays a
 * sound only on success.
 */
using UnityEngine;

public class Button_Upsell : Button_RubberBandBase
{
	public InventoryItemDef itemDef;

	public exSpriteBorder spriteBG;

	public TextureLoader iconLoader;

	public TextMesh labelName;

	public TextMesh labelPrice;

	public override void ButtonRelease(string inAction)
	{
		switch (inAction)
		{
		case "Buy":
			PlayerData.instance.BuyItem(itemDef, onPurchaseComplete);
			break;
		}
		base.ButtonRelease(inAction);
	}

	public void onPurchaseComplete(bool success)
	{
		if (success)
		{
			UpdateUI();
			AudioManager.PlaySound("Buy");
		}
	}

	public override void UpdateUI()
	{
		if (itemDef.itemType == InventoryType.StarStore)
		{
			string arg;
			// Star-store items show a quantity: stars when starGiveStars is not -1, otherwise
			// gems. The number is formatted with group separators, e.g. 12500 as 12,500 in English
			// cultures.
			if (itemDef.starGiveStars != -1)
			{
				arg = itemDef.starGiveStars.ToString("N0");
				labelName.text = arg + " " + LocalizationData.GetString("4238");
			}
			else
			{
				arg = itemDef.starGiveGems.ToString("N0");
				labelName.text = arg + " " + LocalizationData.GetString("4180");
			}
		}
		else
		{
			labelName.text = itemDef.inGameName;
		}
		labelPrice.text = itemDef.starRealMoneyCurrencyCodePlusCost;
		iconLoader.SetTextureAndReload(itemDef.iconName, string.Empty);
	}
}
