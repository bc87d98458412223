/// <summary>
/// Four states for a daily bonus reward item, numbered 0 to 3 in declaration order.
/// </summary>
public enum Popup_Daily_Bonus_Reward_Item_State
{
	NotToday,
	Complete,
	Today,
	Tomorrow
}
