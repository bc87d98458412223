/// <summary>
/// Named string IDs for quests, kept as text in the same form as the string quest references that
/// the loaders read from CSV, such as DecorateQuestRef. Because these are C# const fields, their
/// values are compiled into any code that uses them, so changing a value means rebuilding that code
/// as well.
/// </summary>
public class QuestDefIds
{
	/// <summary>
	/// Numeric order does not follow the order of this list; for example, TUT_COMPLETE is 704 while
	/// TUT_PICK_CARROT is 242.
	/// </summary>
	public const string TUT_BABY_BUNNY = "266";

	public const string TUT_BUY_DANCE_FLOOR = "252";

	public const string TUT_COMPLETE = "704";

	public const string TUT_DIG_ANOTHER_ROOM = "573";

	public const string TUT_DIG_BEGIN = "699";

	public const string TUT_DIG_END = "702";

	public const string TUT_FEED_CARROT = "243";

	public const string TUT_FIND_FURNITURE_INVENTORY = "254";

	public const string TUT_FIND_GIFT_FROM_PECK = "268";

	public const string TUT_FINISH_BREED = "572";

	public const string TUT_FOLLOW_BUNNY = "248";

	public const string TUT_GEM_COLLECT = "246";

	public const string TUT_GET_GIFT_FROM_PECK = "267";

	public const string TUT_GIVE_MINI_TRAMP = "262";

	public const string TUT_HOW_TO_SHOP = "251";

	public const string TUT_INTERACT_GEM_DIG = "245";

	public const string TUT_INTERACT_TRAMP = "264";

	public const string TUT_OUT_OF_ENERGY = "700";

	public const string TUT_PECK_DISAPPEAR = "250";

	public const string TUT_PICK_CARROT = "242";

	public const string TUT_PLACE_DANCE_FLOOR = "256";

	public const string TUT_PLACE_FIRST_FURN_ITEM = "255";

	public const string TUT_PLACE_MINI_TRAMP = "263";

	public const string TUT_PLANT_CARROT = "701";

	/// <summary>
	/// The "2" suffix does not mean a higher ID: TUT_PLANT_CARROT2 is 269, while TUT_PLANT_CARROT
	/// is 701.
	/// </summary>
	public const string TUT_PLANT_CARROT2 = "269";

	public const string TUT_PORTAL = "697";

	public const string TUT_PORTAL_BUNNY = "247";

	public const string TUT_QUEST_LOG = "703";

	public const string TUT_RENAME_BUNNY = "698";

	public const string TUT_START_BREED = "261";

	public const string TUT_USE_DANCE_FLOOR = "257";

	public const string TUT_USE_DANCE_FLOOR_2 = "259";
}
