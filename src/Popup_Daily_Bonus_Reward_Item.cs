/*
 * Serializable description of one daily bonus reward, together with the code that draws it on its
 * Button_Daily_Bonus_Item template and grants it. Every method uses the same priority to pick the
 * reward kind: gems if giveGems is not -1, else stars if giveStars is not -1, else a furniture
 * item if furnitureDefID is not "-1". With giveGems 5 and giveStars 10, only the 5 gems are shown
 * and given. SetState sets the template's day styling, separately from the reward that UpdateUI
 * draws.
 */
using UnityEngine;
using System;

[Serializable]
public class Popup_Daily_Bonus_Reward_Item
{
	public string				furnitureDefID;
	public int 					giveGems = -1;
	public int 					giveStars = -1;

	public Button_Daily_Bonus_Item		template;

	/// <summary>
	/// Turns off all five state objects first, so only the chosen state's objects end up visible.
	/// Tomorrow reuses the not-today background plus its own group, and an unknown state leaves
	/// everything off.
	/// </summary>
	public void SetState(Popup_Daily_Bonus_Reward_Item_State inState)
	{
		template.bgComplete.SetActive(false);
		template.bgNotToday.SetActive(false);
		template.iconCheckbox.SetActive(false);
		template.groupToday.SetActive(false);
		template.groupTomorrow.SetActive(false);

		switch (inState)
		{
			case Popup_Daily_Bonus_Reward_Item_State.Today:
				template.groupToday.SetActive(true);
				break;
			case Popup_Daily_Bonus_Reward_Item_State.Complete:
				template.bgComplete.SetActive(true);
				template.iconCheckbox.SetActive(true);
				break;
			case Popup_Daily_Bonus_Reward_Item_State.NotToday:
				template.bgNotToday.SetActive(true);
				break;
			case Popup_Daily_Bonus_Reward_Item_State.Tomorrow:
				template.bgNotToday.SetActive(true);
				template.groupTomorrow.SetActive(true);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Hides all three icons before showing the one for this reward. A furniture reward always
	/// shows a count of 1, and its icon is loaded through UpdateTextureLoader.
	/// </summary>
	public void UpdateUI()
	{
		template.iconGems.SetActive(false);
		template.iconStars.SetActive(false);
		template.iconLoader.gameObject.SetActive(false);

		if (giveGems != -1)
		{
			template.labelCount.text = giveGems.ToString();
			template.iconGems.SetActive(true);
		}
		else if (giveStars != -1)
		{
			template.labelCount.text = giveStars.ToString();
			template.iconStars.SetActive(true);
		}
		else if (furnitureDefID != "-1")
		{
			template.labelCount.text = "1";
			template.iconLoader.gameObject.SetActive(true);
			UpdateTextureLoader(template.iconLoader);
		}
	}

	public void UpdateCountLabel(TextMesh inLabel)
	{
		if (giveGems != -1)
		{
			inLabel.text = giveGems.ToString();
		}
		else if (giveStars != -1)
		{
			inLabel.text = giveStars.ToString();
		}
		else if (furnitureDefID != "-1")
		{
			inLabel.text = "1";
		}
	}

	public void UpdateTextureLoader(TextureLoader inLoader)
	{
		if (giveGems != -1)
		{
			inLoader.useColor = Color.white;
			inLoader.useShader = Shader.Find("ex2D/Alpha Blended");
			inLoader.SetTextureAndReload("icn_shop_item_gems");
		}
		else if (giveStars != -1)
		{
			inLoader.useColor = Color.white;
			inLoader.useShader = Shader.Find("ex2D/Alpha Blended");
			inLoader.SetTextureAndReload("icn_shop_item_stars");
		}
		else if (furnitureDefID != "-1")
		{
			// A furniture ID not found in ItemData leaves the loader unchanged. When a colour def
			// exists, the icon is tinted with its colour and iconName plus "_alpha" is loaded as
			// the second texture.
			InventoryItemDef furnitureDef = MonoSingleton<ItemData>.instance.GetItemDefWithDefID(furnitureDefID);
			if (furnitureDef != null)
			{
				FurnitureColorDef colorDef = furnitureDef.furnitureColorDef;
				if (colorDef != null)
				{
					inLoader.useColor = colorDef.color;
					inLoader.useShader = Shader.Find("SBI Mobile/Transparent/Diffuse (Alpha) (Mask Color Tint)");
					inLoader.SetTextureAndReload(furnitureDef.iconName, furnitureDef.iconName + "_alpha");
				}
				else
				{
				inLoader.useColor = Color.white;
				inLoader.useShader = Shader.Find("ex2D/Alpha Blended");
				inLoader.SetTextureAndReload(furnitureDef.iconName);
				}
			}
		}
	}

	/// <summary>
	/// Each grant is logged with the balance read after adding, so the logged balance already
	/// includes the reward.
	/// </summary>
	public void GiveReward()
	{
		if (giveGems != -1)
		{
			PlayerData.instance.AddGems(giveGems, true);
			LoggingControl.logCurrencyAction(LogCurrencyType.Gems, giveGems, PlayerData.instance.gems, LogCurrencySourceType.DailyGift, LogCurrencySourceId.None);
		}
		else if (giveStars != -1)
		{
			PlayerData.instance.AddStars(giveStars, true);
			LoggingControl.logCurrencyAction(LogCurrencyType.Stars, giveStars, PlayerData.instance.stars, LogCurrencySourceType.DailyGift, LogCurrencySourceId.None);
		}
		else if (furnitureDefID != "-1")
		{
			PlayerData.instance.AddInventoryItemWithDefID(furnitureDefID, true);
			LoggingControl.logInventoryAction(-1, LogInvItemType.Furniture, furnitureDefID, LogInvAction.DailyGift);
		}
	}
}
