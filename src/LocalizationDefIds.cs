/// <summary>
/// This class contains references to ids in the localization csv database(s)
/// You can check names in .csv files in Assets/Data
/// </summary>
public class LocalizationDefIds
{
	//action
	public const string C_ACTION_BREED = "4441";
	/// <summary>
	/// Each value is a string of digits, not an int. Because these fields are const, the compiler
	/// copies each value into every place it is used, so a changed value reaches callers only when
	/// they are compiled again.
	/// </summary>
	public const string C_ACTION_MINE_GEMS = "4442";

	//breeding
	public const string C_BREED_ANNOUNCEMENT = "4257";
	/// <summary>
	/// Within this group the names run in alphabetical order, not in order of value: INCOMING is
	/// 4270 while ANNOUNCEMENT is 4257. Read each value from its own line.
	/// </summary>
	public const string C_BREED_INCOMING = "4270";
	/// <summary>
	/// The singular and plural wordings get separate ids, 4474 for STARS and 4473 for STAR, so
	/// picking one by count is left to the code that uses them.
	/// </summary>
	public const string C_BREED_STARS_FOR_FIRST = "4474";
	public const string C_BREED_STAR_FOR_FIRST = "4473";
	/// <summary>
	/// USE_ONE_STAR (4471) and USE_STARS (4470) form another singular/plural pair, again with the
	/// plural id numbered one lower.
	/// </summary>
	public const string C_BREED_USE_ONE_STAR = "4471";
	public const string C_BREED_USE_STARS = "4470";

	//bug collection
	public const string C_BUG_COLLECTION_CAUGHT_START = "4431";
	/// <summary>
	/// The bug-collection ids are split up: this group holds 4431 and 4237, and
	/// C_BUG_COLLECTION_RARE (5617) is declared near the end of the class under its own heading.
	/// </summary>
	public const string C_BUG_COLLECTION_TITLE = "4237";

	//bunny collection
	public const string C_BUNNY_COLLECTION_TITLE = "4223";

	//common
	public const string C_COMMON_ALERT = "4426";
	/// <summary>
	/// The three store ids take consecutive values: APP_STORE is 4401, AMAZON_STORE is 4402, and
	/// PLAY_STORE, further down this group, is 4403.
	/// </summary>
	public const string C_COMMON_AMAZON_STORE = "4402";
	public const string C_COMMON_APP_STORE = "4401";
	public const string C_COMMON_BUY = "4493";
	public const string C_COMMON_CANCEL = "4218";
	public const string C_COMMON_CLOSE = "4233";
	public const string C_COMMON_CONGRATULATIONS = "4475";
	public const string C_COMMON_CREATE = "4290";
	public const string C_COMMON_DELETE = "4254";
	public const string C_COMMON_DESCRIPTION = "4285";
	public const string C_COMMON_DONE = "4252";
	public const string C_COMMON_EARNED = "4248";
	public const string C_COMMON_EDIT_NAME = "4169";
	public const string C_COMMON_EMAIL = "4501";
	public const string C_COMMON_ENERGY = "4200";
	public const string C_COMMON_EXP = "4301";
	public const string C_COMMON_FACEBOOK = "4272";
	public const string C_COMMON_FEEDBACK = "4503";
	public const string C_COMMON_FINISH_NOW = "4212";
	public const string C_COMMON_GAMECENTER = "4463";
	/// <summary>
	/// GEM (4181) and GEMS (4180) are a singular/plural pair with the plural id one lower, and STAR
	/// (4239) and STARS (4238) below follow the same pattern.
	/// </summary>
	public const string C_COMMON_GEM = "4181";
	public const string C_COMMON_GEMS = "4180";
	public const string C_COMMON_INVITE = "4203";
	/// <summary>
	/// The level label has three separate ids (plain 4174, ABBR 4191, CAPS 4227), so each form is
	/// its own entry.
	/// </summary>
	public const string C_COMMON_LEVEL = "4174";
	public const string C_COMMON_LEVEL_ABBR = "4191";
	public const string C_COMMON_LEVEL_CAPS = "4227";
	public const string C_COMMON_LOADING = "4419";
	/// <summary>
	/// LOGIN (4258) and LOG_IN (4261) differ in name only by an underscore but hold different ids,
	/// and using one in place of the other still compiles.
	/// </summary>
	public const string C_COMMON_LOGIN = "4258";
	public const string C_COMMON_LOG_IN = "4261";
	public const string C_COMMON_NAME = "4214";
	public const string C_COMMON_NO = "4188";
	/// <summary>
	/// The NOT_ENOUGH pair separates MSG (4429) from TITLE (4430), the MSG/TITLE naming used by
	/// many groups below. Here TITLE is the higher id.
	/// </summary>
	public const string C_COMMON_NOT_ENOUGH_MSG = "4429";
	public const string C_COMMON_NOT_ENOUGH_TITLE = "4430";
	public const string C_COMMON_NOT_NOW = "4507";
	public const string C_COMMON_OK = "4190";
	/// <summary>
	/// PER_HOUR (4546) and PER_MIN (4547) are adjacent and are the highest values in this group.
	/// </summary>
	public const string C_COMMON_PER_HOUR = "4546";
	public const string C_COMMON_PER_MIN = "4547";
	public const string C_COMMON_PLAY = "4201";
	public const string C_COMMON_PLAY_STORE = "4403";
	public const string C_COMMON_REMOVE = "4500";
	public const string C_COMMON_RETRY = "4408";
	public const string C_COMMON_SAVE = "4219";
	public const string C_COMMON_SELECT = "4210";
	public const string C_COMMON_SELECT_ALL = "4502";
	public const string C_COMMON_SELL = "4184";
	public const string C_COMMON_SHARE = "4269";
	public const string C_COMMON_STAR = "4239";
	public const string C_COMMON_STARS = "4238";
	public const string C_COMMON_TELL_FRIENDS = "4173";
	public const string C_COMMON_TOO_LOW_LEVEL = "4467";
	public const string C_COMMON_TOUCH_HERE = "4168";
	public const string C_COMMON_UH_OH = "4434";
	public const string C_COMMON_UNKNOWN = "4304";
	public const string C_COMMON_YES = "4187";
	public const string C_COMMON_YOU_NEED_MORE = "4302";
	
	//confirmation
	public const string C_CONFIRM_ACCOUNT_CURRENTLY_LINKED = "4307";
	/// <summary>
	/// The four confirmation ids cover 4305 to 4308 but are declared alphabetically: LOAD_BURROW is
	/// 4305, LINK_WITH 4306, CURRENTLY_LINKED 4307 and UNLINK_FROM 4308.
	/// </summary>
	public const string C_CONFIRM_ACCOUNT_LINK_WITH = "4306";
	public const string C_CONFIRM_ACCOUNT_LOAD_BURROW = "4305";
	public const string C_CONFIRM_ACCOUNT_UNLINK_FROM = "4308";

	//conflicting states between server and local burrow
	public const string C_CONFLICTING_STATES_MSG = "4276";
	/// <summary>
	/// MSG (4276) and TITLE (4278) are not adjacent, because 4277 belongs to C_WRONG_USER_MSG1 near
	/// the end of the class.
	/// </summary>
	public const string C_CONFLICTING_STATES_TITLE = "4278";
	
	//daily bonus
	public const string C_DAILY_BONUS_THE_MORE_YOU_PLAY = "4268";
	public const string C_DAILY_BONUS_TITLE = "4260";
	public const string C_DAILY_BONUS_TODAY = "4246";
	public const string C_DAILY_BONUS_TOMORROW = "4209";
	
	//dance floor
	public const string C_DANCE_FLOOR_BREEDING = "4284";
	public const string C_DANCE_FLOOR_PLACE_BUNNIES = "4213";
	public const string C_DANCE_FLOOR_POSSIBLE_BABIES = "4283";
	public const string C_DANCE_FLOOR_SELECT_SONG = "4235";
	public const string C_DANCE_FLOOR_SUBMIT = "4263";
	
	//delete account
	public const string C_DELETE_ACCOUNT_BUTTON = "4281";

	//error
	public const string C_ERROR_CANNOT_CREATE_ACCOUNT = "4406";
	public const string C_ERROR_CANNOT_LOAD_BURROW = "4407";
	public const string C_ERROR_CANT_AFFORD = "4492";
	/// <summary>
	/// There are three numbered CHEAT_TIME message ids, 4412 to 4414, next to a single title id,
	/// 4415.
	/// </summary>
	public const string C_ERROR_CHEAT_TIME1 = "4412";
	public const string C_ERROR_CHEAT_TIME2 = "4413";
	public const string C_ERROR_CHEAT_TIME3 = "4414";
	public const string C_ERROR_CHEAT_TIME_TITLE = "4415";
	public const string C_ERROR_CONNECTING_TO = "4462";
	public const string C_ERROR_COULD_NOT_CONNECT_TO = "4489";
	public const string C_ERROR_DIG_ALL_THOSE = "4485";
	public const string C_ERROR_GENERIC = "4447";
	/// <summary>
	/// Here TITLE (4417) is one below MSG (4418), the reverse of the NOT_ENOUGH pair, so the order
	/// of a MSG/TITLE pair can't be assumed from its names.
	/// </summary>
	public const string C_ERROR_INVALID_SAVE_FILE_MSG = "4418";
	public const string C_ERROR_INVALID_SAVE_FILE_TITLE = "4417";
	public const string C_ERROR_LINK_FAILED = "4488";
	/// <summary>
	/// The three breeding errors use 4519 to 4521 in alphabetical order, not by value: NEED_GEMS is
	/// 4519, NEED_TWO_BUNNIES 4521 and PUT_AWAY_BUNNIES 4520.
	/// </summary>
	public const string C_ERROR_NEED_GEMS_TO_BREED = "4519";
	public const string C_ERROR_NEED_TWO_BUNNIES = "4521";
	public const string C_ERROR_NOT_CONNECTED_VISIT = "4182";
	public const string C_ERROR_NO_ACCOUNT = "4170";
	public const string C_ERROR_POST_NOT_CONFIRMED = "4487";
	public const string C_ERROR_PUT_AWAY_BUNNIES_TO_BREED = "4520";
	public const string C_ERROR_PUT_AWAY_SOME_BUNNIES = "4490";
	public const string C_ERROR_PUT_AWAY_SOME_FURNITURE = "4491";

	//feedback
	public const string C_FEEDBACK_HELP = "4250";
	public const string C_FEEDBACK_IDEA = "4273";
	public const string C_FEEDBACK_TITLE = "4309";

	//furniture
	public const string C_FURNITURE_CANT_DANCE_SPECIES = "4440";
	/// <summary>
	/// The six furniture ids fill 4435 to 4440 with no gaps, one per name.
	/// </summary>
	public const string C_FURNITURE_DOESNT_DANCE = "4436";
	public const string C_FURNITURE_LEVEL_TO_DANCE = "4439";
	public const string C_FURNITURE_LOW_LEVEL = "4437";
	public const string C_FURNITURE_NEEDS_ENERGY = "4438";
	public const string C_FURNITURE_TOO_OLD = "4435";

	//gifts
	public const string C_GIFT_HAS_SENT_A_STAR = "4497";
	/// <summary>
	/// Gems and stars each get a singular and a plural gift id. For gems the plural is lower (GEMS
	/// 4495, A_GEM 4496), but for stars it is higher (A_STAR 4497, STARS 4498).
	/// </summary>
	public const string C_GIFT_HAS_SENT_YOU_A_GEM = "4496";
	public const string C_GIFT_HAS_SENT_YOU_GEMS = "4495";
	public const string C_GIFT_HAS_SENT_YOU_STARS = "4498";
	/// <summary>
	/// HERE_ARE_STAR_GIFTS (4420) and HERE_IS_A_STAR_GIFT (4421) form another plural/singular pair.
	/// </summary>
	public const string C_GIFT_HERE_ARE_STAR_GIFTS = "4420";
	public const string C_GIFT_HERE_IS_A_STAR_GIFT = "4421";
	public const string C_GIFT_LOGIN_FOR_MORE = "4230";
	public const string C_GIFT_NEW = "4185";
	public const string C_GIFT_RECEIVED = "4288";
	public const string C_GIFT_REWARD_TITLE = "4291";
	public const string C_GIFT_SEND_BUTTON = "4195";
	public const string C_GIFT_SHARE_TITLE = "4295";
	public const string C_GIFT_THANKS = "4234";
	public const string C_GIFT_THREE_STARS = "4229";

	//help
	public const string C_HELP_DRAG_BUNNY_TO_BURROW = "4480";
	/// <summary>
	/// The four help ids use consecutive values, 4479 to 4482, in an order that differs from their
	/// names: PLANT is 4479, BUNNY 4480, FURNITURE 4481 and FOOD 4482.
	/// </summary>
	public const string C_HELP_DRAG_FOOD_TO_BUNNY = "4482";
	public const string C_HELP_DRAG_FURNITURE_TO_BURROW = "4481";
	public const string C_HELP_PLANT_BY_DRAGGING = "4479";
	public const string C_HELP_TITLE = "4326";

	//internet
	public const string C_INTERNET_REQUIRED_GENERIC = "4464";
	/// <summary>
	/// MSG1 (4409) and MSG2 (4410) are separate ids, so whether they appear together or apart is
	/// decided where they are used.
	/// </summary>
	public const string C_INTERNET_REQUIRED_MSG1 = "4409";
	public const string C_INTERNET_REQUIRED_MSG2 = "4410";
	public const string C_INTERNET_REQUIRED_NEW_PLAYER = "4299";
	public const string C_INTERNET_REQUIRED_OFFLINE_UNAVAILABLE = "4411";
	public const string C_INTERNET_REQUIRED_TITLE = "4298";
	public const string C_INTERNET_REQUIRED_VISIT_MSG = "4416";

	//inventory
	public const string C_INVENTORY_BUNNY_TITLE = "4517";
	/// <summary>
	/// The four inventory TITLE ids cover 4515 to 4518: FURNITURE is 4515, PLANT 4516, BUNNY 4517
	/// and PIPES 4518.
	/// </summary>
	public const string C_INVENTORY_EMPTY = "4242";
	public const string C_INVENTORY_FURNITURE_MODE = "4172";
	public const string C_INVENTORY_FURNITURE_TITLE = "4515";
	public const string C_INVENTORY_PIPES_TITLE = "4518";
	public const string C_INVENTORY_PLANT_TITLE = "4516";
	public const string C_INVENTORY_PUT_IN_TITLE = "4432";
	public const string C_INVENTORY_WAS_PUT_IN = "4433";
	
	//levelup
	public const string C_LEVELUP_BUNNY_UNLOCK = "4316";
	public const string C_LEVELUP_FOOD_UNLOCK = "4318";
	public const string C_LEVELUP_FURNITURE_UNLOCK = "4317";
	/// <summary>
	/// GRATS_1 to GRATS_5 map to consecutive ids 4508 to 4512, so GRATS_n holds 4507 + n, and
	/// GRATS_3, for example, is 4510.
	/// </summary>
	public const string C_LEVELUP_GRATS_1 = "4508";
	public const string C_LEVELUP_GRATS_2 = "4509";
	public const string C_LEVELUP_GRATS_3 = "4510";
	public const string C_LEVELUP_GRATS_4 = "4511";
	public const string C_LEVELUP_GRATS_5 = "4512";
	/// <summary>
	/// Plural and singular unlock wordings are separate, and each singular id is one below its
	/// plural: ONE_MORE_ACTIVE_BUNNY is 4313 against 4314, and ONE_MORE_GARDEN_PLOT is 4311 against
	/// 4312.
	/// </summary>
	public const string C_LEVELUP_MORE_ACTIVE_BUNNIES = "4314";
	public const string C_LEVELUP_MORE_GARDEN_PLOTS = "4312";
	public const string C_LEVELUP_NEW_DIG_LAYER = "4315";
	public const string C_LEVELUP_ONE_MORE_ACTIVE_BUNNY = "4313";
	public const string C_LEVELUP_ONE_MORE_GARDEN_PLOT = "4311";
	public const string C_LEVELUP_STAR_BONUS = "4205";
	public const string C_LEVELUP_TITLE = "4217";

	//maintenance
	public const string C_MAINTENANCE_MSG = "4405";
	/// <summary>
	/// TITLE (4404) sits one below MSG (4405).
	/// </summary>
	public const string C_MAINTENANCE_TITLE = "4404";

	//main menu
	public const string C_MENU_CHANGE_PLAYER = "4175";
	public const string C_MENU_CONFIRM_DELETE = "4222";
	public const string C_MENU_ENTER_NAME = "4183";
	public const string C_MENU_IS_LOGGED_IN = "4208";
	public const string C_MENU_LOAD_PLAYER = "4236";
	public const string C_MENU_LOGIN_TO_INVITE = "4262";
	public const string C_MENU_LOGOUT = "4202";
	public const string C_MENU_MAKE_NEW_PLAYER = "4207";
	public const string C_MENU_NEW_PLAYER = "4177";
	public const string C_MENU_NEW_USER = "4247";
	/// <summary>
	/// C_MENU_PLAY (4193) is a different id from C_COMMON_PLAY (4201), so the two constants are not
	/// interchangeable.
	/// </summary>
	public const string C_MENU_PLAY = "4193";
	public const string C_MENU_SELECT_PLAYER = "4226";
	public const string C_MENU_TAP_TO_ENTER_NAME = "4319";
	public const string C_MENU_USE_THIS_ACCOUNT = "4274";
	public const string C_MENU_WELCOME = "4300";

	//modes
	public const string C_MODE_COLLECTIONS_TITLE = "4293";
	/// <summary>
	/// One more MODE_ title id, C_MODE_FILL_TITLE (5618), is declared near the end of the class
	/// under a dance-floor heading, not in this group.
	/// </summary>
	public const string C_MODE_DECORATION_TITLE = "4286";
	public const string C_MODE_DIG_TITLE = "4259";
	public const string C_MODE_FLOORS_TITLE = "4243";
	public const string C_MODE_FURNITURE_TITLE = "4264";
	public const string C_MODE_PIPES_TITLE = "4206";
	public const string C_MODE_WALLPAPER_TITLE = "4271";

	//news
	public const string C_NEWS_TITLE = "4287";

	//objects
	public const string C_OBJECTS_COLLECT_GEMS = "4251";
	public const string C_OBJECTS_PUT_AWAY = "4198";

	//plant
	public const string C_PLANT_GROWING = "4320";
	public const string C_PLANT_OVERRIPE = "4240";
	public const string C_PLANT_PICK_PLUS_BONUS = "4282";
	public const string C_PLANT_TITLE = "4192";
	
	//popup message errors
	public const string C_POPUP_INTERNET_REQUIRED_FEEDBACK = "4443";
	public const string C_POPUP_INTERNET_REQUIRED_NEWS = "4303";

	//products
	public const string C_PRODUCT_GEMS1_DESC = "4523";
	/// <summary>
	/// Each product has a NAME id exactly one below its DESC id, and the ten pairs run without gaps
	/// from 4522 to 4541. For example, GEMS3 is 4526/4527 and STARS1 is 4532/4533.
	/// </summary>
	public const string C_PRODUCT_GEMS1_NAME = "4522";
	public const string C_PRODUCT_GEMS2_DESC = "4525";
	public const string C_PRODUCT_GEMS2_NAME = "4524";
	public const string C_PRODUCT_GEMS3_DESC = "4527";
	public const string C_PRODUCT_GEMS3_NAME = "4526";
	public const string C_PRODUCT_GEMS4_DESC = "4529";
	public const string C_PRODUCT_GEMS4_NAME = "4528";
	public const string C_PRODUCT_GEMS5_DESC = "4531";
	public const string C_PRODUCT_GEMS5_NAME = "4530";
	public const string C_PRODUCT_STARS1_DESC = "4533";
	public const string C_PRODUCT_STARS1_NAME = "4532";
	public const string C_PRODUCT_STARS2_DESC = "4535";
	public const string C_PRODUCT_STARS2_NAME = "4534";
	public const string C_PRODUCT_STARS3_DESC = "4537";
	public const string C_PRODUCT_STARS3_NAME = "4536";
	public const string C_PRODUCT_STARS4_DESC = "4539";
	public const string C_PRODUCT_STARS4_NAME = "4538";
	public const string C_PRODUCT_STARS5_DESC = "4541";
	public const string C_PRODUCT_STARS5_NAME = "4540";

	//prompt
	public const string C_PROMPT_ARE_YOU_SURE = "4280";
	public const string C_PROMPT_DELETE_BURROW = "4469";
	public const string C_PROMPT_REMOVE_ACCOUNT = "4275";
	public const string C_PROMPT_REMOVE_ACCOUNT_MSG = "4296";
	public const string C_PROMPT_REMOVE_BURROW = "4468";
	public const string C_PROMPT_SELL_BUNNY = "4472";
	public const string C_PROMPT_SELL_GENERIC = "4476";
	public const string C_PROMPT_UNLINK = "4297";
	/// <summary>
	/// The speed and grow prompts come in singular/plural pairs, with each plural id one below its
	/// singular: 4477/4478 for speed and 4483/4484 for grow.
	/// </summary>
	public const string C_PROMPT_USE_ONE_STAR_FOR_SPEED = "4478";
	public const string C_PROMPT_USE_ONE_STAR_TO_GROW = "4484";
	public const string C_PROMPT_USE_STARS_FOR_SPEED = "4477";
	public const string C_PROMPT_USE_STARS_TO_GROW = "4483";

	//quest
	public const string C_QUEST_COMPLETE = "4194";
	public const string C_QUEST_MY_GOALS = "4178";

	//select
	public const string C_SELECT_ACCOUNT_TYPE = "4294";
	public const string C_SELECT_USER_TITLE = "4279";

	//settings
	public const string C_SETTINGS_BURROW_NOT_SAVED = "4324";
	public const string C_SETTINGS_BURROW_SAVED_ONLINE = "4186";
	public const string C_SETTINGS_CURRENT_USER = "4220";
	/// <summary>
	/// C_SETTINGS_FACEBOOK_NAME (4211) is a separate id from C_COMMON_FACEBOOK (4272).
	/// </summary>
	public const string C_SETTINGS_FACEBOOK_NAME = "4211";
	public const string C_SETTINGS_GAME_CENTER_NAME = "4179";
	public const string C_SETTINGS_LINK_BUTTON = "4505";
	public const string C_SETTINGS_MUSIC = "4197";
	public const string C_SETTINGS_MY_ACCOUNT = "4256";
	public const string C_SETTINGS_NEWS = "4189";
	public const string C_SETTINGS_SEND_FEEDBACK = "4255";
	public const string C_SETTINGS_SOUND = "4171";
	public const string C_SETTINGS_SUPPORT = "4231";
	public const string C_SETTINGS_SWITCH_USER = "4244";
	public const string C_SETTINGS_TITLE = "4504";
	public const string C_SETTINGS_UNLINK = "4199";
	
	//share
	public const string C_SHARE_BIRTH_SUCCESS_MSG = "4459";
	/// <summary>
	/// Both share pairs put TITLE one below MSG: 4458/4459 for birth and 4456/4457 for burrow.
	/// </summary>
	public const string C_SHARE_BIRTH_SUCCESS_TITLE = "4458";
	public const string C_SHARE_BURROW_SUCCESS_MSG = "4457";
	public const string C_SHARE_BURROW_SUCCESS_TITLE = "4456";

	//social
	public const string C_SOCIAL_ALREADY_LINKED = "4486";
	public const string C_SOCIAL_BUDDY_LIST = "4221";
	public const string C_SOCIAL_GIFT_BUTTON = "4499";
	public const string C_SOCIAL_INVITE_FAILED = "4454";
	public const string C_SOCIAL_INVITE_FRIENDS = "4224";
	public const string C_SOCIAL_INVITE_SEND = "4245";
	public const string C_SOCIAL_INVITE_SUCCESS_MSG = "4453";
	public const string C_SOCIAL_INVITE_SUCCESS_TITLE = "4452";
	public const string C_SOCIAL_LIKE_US = "4249";
	public const string C_SOCIAL_LINK_SUCCESS = "4461";
	public const string C_SOCIAL_LINK_TO_FACEBOOK = "4451";
	public const string C_SOCIAL_LINK_TO_INVITE = "4450";
	public const string C_SOCIAL_LINK_TO_USE_FEATURE = "4455";
	/// <summary>
	/// SAVED uses TITLE 4322 and MSG 4323. The SAVEDFAILED counterparts, 5613 for TITLE and 5614
	/// for MSG, are declared near the end of the class.
	/// </summary>
	public const string C_SOCIAL_SCREENSHOT_SAVED_MSG = "4323";
	public const string C_SOCIAL_SCREENSHOT_SAVED_TITLE = "4322";
	public const string C_SOCIAL_SHARE_SCREENSHOT = "4310";
	public const string C_SOCIAL_SMS = "4225";
	public const string C_SOCIAL_SUCCESS_TITLE = "4460";
	public const string C_SOCIAL_TITLE = "4506";
	/// <summary>
	/// The unlink ids fill 4444 to 4449 except 4447, which belongs to C_ERROR_GENERIC.
	/// </summary>
	public const string C_SOCIAL_UNLINK_FAILED_MSG = "4449";
	public const string C_SOCIAL_UNLINK_SUCCESS = "4448";
	public const string C_SOCIAL_UNLINK_SUCCESS_MSG = "4445";
	public const string C_SOCIAL_UNLINK_SUCCESS_PROGRESS_NOT_SAVED = "4446";
	public const string C_SOCIAL_UNLINK_SUCCESS_TITLE = "4444";
	public const string C_SOCIAL_VISIT = "4289";
	public const string C_SOCIAL_VISIT_RANDOM = "4176";

	//store
	public const string C_STORE_BUY_INFO = "4215";
	public const string C_STORE_CATEGORY_BUNNIES = "4494";
	public const string C_STORE_CATEGORY_FOOD = "4216";
	public const string C_STORE_CATEGORY_FURNITURE_TITLE = "4253";
	public const string C_STORE_CATEGORY_GEMS = "4196";
	public const string C_STORE_CATEGORY_MARKETPLACE = "4241";
	public const string C_STORE_CATEGORY_REMODELING = "4514";
	public const string C_STORE_CATEGORY_SEEDS = "4513";
	public const string C_STORE_FREE = "4330";
	public const string C_STORE_HIDE_INFO = "4325";
	public const string C_STORE_LEVEL_UP_FIRST = "4329";
	public const string C_STORE_NOT_ENOUGH_STARS = "4204";
	public const string C_STORE_SHOW_INFO = "4232";
	/// <summary>
	/// The two purchase-limit ids are adjacent: 4327 for ONE and 4328 for 99.
	/// </summary>
	public const string C_STORE_YOU_CAN_ONLY_BUY_99 = "4328";
	public const string C_STORE_YOU_CAN_ONLY_BUY_ONE = "4327";
	
	//time
	public const string C_TIME_HRS = "4267";
	/// <summary>
	/// The unit ids run SEC 4265, MIN 4266 and HRS 4267. LEFT, at 4321, is numbered apart from
	/// them.
	/// </summary>
	public const string C_TIME_LEFT = "4321";
	public const string C_TIME_MIN = "4266";
	public const string C_TIME_SEC = "4265";

	//tutorial
	public const string C_TUTORIAL_ANOTHER_ONE = "4359";
	/// <summary>
	/// Every tutorial id lies between 4331 and 4398, except PLACE_DANCE_FLOOR1 and
	/// PLACE_DANCE_FLOOR2.
	/// </summary>
	public const string C_TUTORIAL_BABY_BUNNY = "4386";
	public const string C_TUTORIAL_BUY_DANCE_FLOOR = "4370";
	public const string C_TUTORIAL_CARROTS_READY = "4348";
	public const string C_TUTORIAL_CHECK_BREEDING_PROGRESS = "4381";
	public const string C_TUTORIAL_DIG_NEW_ROOM = "4390";
	public const string C_TUTORIAL_DRAG_CARROTS_TO_BUNNY = "4352";
	public const string C_TUTORIAL_DRAG_CARROT_SEEDS = "4345";
	public const string C_TUTORIAL_DRAG_TO_PLACE = "4398";
	public const string C_TUTORIAL_DRAG_TRAMP = "4392";
	public const string C_TUTORIAL_FIRST_GOAL = "4364";
	public const string C_TUTORIAL_GEM_DIG_FOUND = "4354";
	public const string C_TUTORIAL_GIFT_FROM_PECK = "4387";
	public const string C_TUTORIAL_GROOVY = "4382";
	public const string C_TUTORIAL_GROWN_OWN_FOOD = "4343";
	public const string C_TUTORIAL_HANG_OF_THINGS = "4396";
	public const string C_TUTORIAL_HARVEST_BEFORE_EXPIRE = "4350";
	public const string C_TUTORIAL_HATCH_EGG = "4385";
	public const string C_TUTORIAL_HERE_BE_CARROTS = "4351";
	public const string C_TUTORIAL_HERE_FOR_NOW = "4391";
	public const string C_TUTORIAL_IM_PECK = "4336";
	public const string C_TUTORIAL_LETS_SHOP = "4366";
	public const string C_TUTORIAL_LIFT_BUNNIES = "4377";
	public const string C_TUTORIAL_LONG_WAY_FROM_HOME = "4338";
	public const string C_TUTORIAL_MINING_GEMS = "4356";
	public const string C_TUTORIAL_MORE_TO_LIFE = "4389";
	public const string C_TUTORIAL_MORE_YOU_GROW = "4353";
	public const string C_TUTORIAL_NEED_PLACE_TO_LIVE = "4339";
	public const string C_TUTORIAL_NEW_GOALS = "4397";
	public const string C_TUTORIAL_NEW_GOAL_BREEDING = "4374";
	public const string C_TUTORIAL_NICE_NAME = "4337";
	public const string C_TUTORIAL_NOWHERE_FOR_TRAMP = "4388";
	public const string C_TUTORIAL_OPEN_BREED_MENU = "4380";
	public const string C_TUTORIAL_PICK_UP_FOR_TRAMP = "4393";
	public const string C_TUTORIAL_PLACE_BUNNY_ON_GEMS = "4355";
	/// <summary>
	/// These two are adjacent (4465, 4466) and come just after C_COMMON_GAMECENTER (4463) and
	/// C_INTERNET_REQUIRED_GENERIC (4464), not within the other tutorial values.
	/// </summary>
	public const string C_TUTORIAL_PLACE_DANCE_FLOOR1 = "4465";
	public const string C_TUTORIAL_PLACE_DANCE_FLOOR2 = "4466";
	public const string C_TUTORIAL_PLACE_HAS_POTENTIAL = "4361";
	public const string C_TUTORIAL_PUT_BUNNIES_HERE = "4378";
	public const string C_TUTORIAL_PUT_BUNNY_ON_HERE = "4394";
	public const string C_TUTORIAL_PUT_STUFF_IN_BURROW = "4372";
	public const string C_TUTORIAL_ROMANTIC = "4360";
	public const string C_TUTORIAL_SPECIAL_SEEDS = "4346";
	public const string C_TUTORIAL_SPEED_UP_BREEDING = "4383";
	public const string C_TUTORIAL_STARS_INSTANTLY_GROW = "4349";
	public const string C_TUTORIAL_START_PARTY = "4379";
	public const string C_TUTORIAL_TAP_FOR_GOALS = "4363";
	public const string C_TUTORIAL_TAP_FOR_NEW_GOAL = "4375";
	public const string C_TUTORIAL_TAP_SHOVEL = "4334";
	public const string C_TUTORIAL_TAP_SQUARES = "4340";
	public const string C_TUTORIAL_TAP_SQUARES_THEN_DIG = "4341";
	public const string C_TUTORIAL_TAP_TO_BUY = "4368";
	public const string C_TUTORIAL_TAP_TO_CHANGE_BUNNY_NAME = "4333";
	public const string C_TUTORIAL_TAP_TO_CHECK_CARROTS = "4347";
	public const string C_TUTORIAL_TAP_TO_COLLECT_GEMS = "4357";
	public const string C_TUTORIAL_TAP_TO_OPEN_BUNNY_CARD = "4332";
	public const string C_TUTORIAL_TAP_TO_OPEN_SEEDS_MENU = "4344";
	public const string C_TUTORIAL_TAP_TO_PURCHASE = "4371";
	public const string C_TUTORIAL_TAP_TO_SEE_BUGS = "4331";
	public const string C_TUTORIAL_TAP_TO_SEE_PURCHASE = "4373";
	public const string C_TUTORIAL_TAP_TO_SHOP = "4367";
	public const string C_TUTORIAL_TAP_TO_SPEED_UP = "4365";
	public const string C_TUTORIAL_TIME_TO_DANCE = "4376";
	public const string C_TUTORIAL_TO_GET_YOU_STARTED = "4362";
	public const string C_TUTORIAL_TUCKERED_OUT = "4342";
	public const string C_TUTORIAL_USE_STARS_OR_GEMS = "4369";
	public const string C_TUTORIAL_VISITOR = "4358";
	public const string C_TUTORIAL_VOILA = "4384";
	public const string C_TUTORIAL_WOW = "4335";
	public const string C_TUTORIAL_YAY = "4395";

	//unibill messages
	public const string C_UNIBILL_IAP_DISABLED_MSG = "4423";
	/// <summary>
	/// The purchase ids fill 4422 to 4428 except 4426, which is C_COMMON_ALERT.
	/// </summary>
	public const string C_UNIBILL_IAP_DISABLED_TITLE = "4422";
	public const string C_UNIBILL_PURCHASE_FAILED = "4428";
	public const string C_UNIBILL_PURCHASE_MSG = "4425";
	public const string C_UNIBILL_PURCHASE_SUCCESS = "4427";
	public const string C_UNIBILL_PURCHASE_TITLE = "4424";

	//update
	public const string C_UPDATE_MSG = "4400";
	public const string C_UPDATE_TITLE = "4399";

	//warning
	public const string C_WARNING = "4228";
	public const string C_WRONG_USER_MSG1 = "4277";
	public const string C_WRONG_USER_MSG2 = "4292";

    //reward video
    public const string C_REWARD_VIDEO_STARS = "5602";
    /// <summary>
    /// The reward-video ids move to the 56xx range: 5602 to 5606 here, titles 5609 to 5612 below,
    /// and then TITLE3 and SINGLE at 5630 and 5631.
    /// </summary>
    public const string C_REWARD_VIDEO_BUTTON = "5603";
    public const string C_REWARD_VIDEO_MESSAGE = "5604";
    public const string C_REWARD_VIDEO_ABORTED = "5605";
    public const string C_REWARD_VIDEO_ERROR = "5606";

    /// <summary>
    /// No constant in this class holds 5607 or 5608, so the title ids start three above
    /// C_REWARD_VIDEO_ERROR (5606).
    /// </summary>
    public const string C_REWARD_VIDEO_MESSAGE_TITLE1 = "5609";
    public const string C_REWARD_VIDEO_MESSAGE_TITLE2 = "5610";
    public const string C_REWARD_VIDEO_ABORTED_TITLE = "5611";
    public const string C_REWARD_VIDEO_ERROR_TILE = "5612";

    //Screenshot taken but not saved to Gallery
    public const string C_SOCIAL_SCREENSHOT_SAVEDFAILED_TITLE = "5613";
    public const string C_SOCIAL_SCREENSHOT_SAVEDFAILED_MSG = "5614";

    //Bunnies limit
    public const string C_ACTIVE_BUNNIES_TITLE = "5615";


    //Determine Rarity of bugs
    public const string C_BUG_COLLECTION_RARE = "5617";


    //Dance floor
    public const string C_MODE_FILL_TITLE = "5618";

    //active mobile device check
    public const string C_WARNING_MULTIPLE_DEVICES= "5620";

    //reward video more translations
    public const string C_REWARD_VIDEO_MESSAGE_TITLE3 = "5630";
    /// <summary>
    /// SINGLE (5631) directly follows TITLE3 (5630), while TITLE1 and TITLE2 are 5609 and 5610
    /// above.
    /// </summary>
    public const string C_REWARD_VIDEO_MESSAGE_SINGLE = "5631";

    //New widget and sale widget in store
    public const string C_STORE_NEW = "5632";
    /// <summary>
    /// STORE_NEW (5632) and STORE_SALE (5633) are the highest values in the class.
    /// </summary>
    public const string C_STORE_SALE = "5633";
}
