// The daily bonus popup's prefab parts (3_Core HUD): the row of day rewards it shows and the button
// that collects today's.
using UnityEngine;

public static partial class Scenes
{
	static void DailyBonusPopup(HUDManager hudManager)
	{
		Popup_Daily_Bonus dailyBonus = (Popup_Daily_Bonus)hudManager.popupList.Find(p => p.name == "Daily_Bonus").popupPrefab;
		dailyBonus.bonusRewards.Add(new Popup_Daily_Bonus_Reward_Item { furnitureDefID = "-1", giveGems = 5 });
		dailyBonus.bonusRewards.Add(new Popup_Daily_Bonus_Reward_Item { furnitureDefID = "-1", giveStars = 1 });
		dailyBonus.bonusRewards.Add(new Popup_Daily_Bonus_Reward_Item { furnitureDefID = "-1", giveGems = 10 });
		dailyBonus.bonusRewards.Add(new Popup_Daily_Bonus_Reward_Item { furnitureDefID = "5300" });
		dailyBonus.bonusRewards.Add(new Popup_Daily_Bonus_Reward_Item { furnitureDefID = "-1", giveStars = 3 });
		TapButton(Placeholders.Blank<Button>(dailyBonus.gameObject, "buttonCollect"), "Hide", 0f, -300f);
		// Each day's card says which day is today and which is tomorrow.
		Button_Daily_Bonus_Item card = dailyBonus.dailyBonusItemTemplate.GetComponent<Button_Daily_Bonus_Item>();
		Localized(Placeholders.Blank<TextMesh>(card.groupToday, "labelToday"), LocalizationDefIds.C_DAILY_BONUS_TODAY);
		Localized(Placeholders.Blank<TextMesh>(card.groupTomorrow, "labelTomorrow"), LocalizationDefIds.C_DAILY_BONUS_TOMORROW);
	}
}
