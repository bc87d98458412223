/*
 * Declares the protobuf-net contracts of a save. GlobalState is the root, holding the account
 * fields, a GameState of saved object states grouped by kind, and a PlayerDataObj with the
 * player's counts and inventory. Each field's ProtoMember number is what identifies it in the
 * written bytes. Numbers must therefore stay unique within a class, and a number must not be given
 * a new meaning once saves exist, while field names can change without touching old files. Field
 * initialisers supply the value for any member a save does not contain.
 */
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// The save models: what a player's den and account are written to disk as, through protobuf-net.
/// </summary>
namespace BVModels
{
	/// <summary>
	/// One save file: the account, the den (gameData) and the player (playerData).
	/// </summary>
	[ProtoContract]
	public class GlobalState
	{
		[ProtoMember(1)] public string bvId = string.Empty;
		[ProtoMember(2)] public string saveAlias = string.Empty;
		[ProtoMember(3)] public string dataVersion = string.Empty;
		/// <summary>
		/// The list of linked accounts sits beside the single socialAccountType and socialId kept
		/// in members 12 and 13.
		/// </summary>
		[ProtoMember(4)] public List<SocialAccount> socialAccounts = new List<SocialAccount>();
		[ProtoMember(5)] public double lastSystemTime;
		[ProtoMember(6)] public double timeInfractionAmount;
		[ProtoMember(7)] public int timeInfractionCount;
		[ProtoMember(8)] public double lastStateTs;
		[ProtoMember(9)] public int stateId;
		/// <summary>
		/// gameData and playerData start as new objects, so a GlobalState built in code can be
		/// filled and written without creating them first.
		/// </summary>
		[ProtoMember(10)] public GameState gameData = new GameState();
		[ProtoMember(11)] public PlayerDataObj playerData = new PlayerDataObj();
		[ProtoMember(12)] public string socialAccountType = string.Empty;
		[ProtoMember(13)] public string socialId = string.Empty;
	}

	/// <summary>
	/// A list of saved states keyed by the guid of the object they belong to.
	/// </summary>
	[ProtoContract]
	public class SerializableList<T>
	{
		/// <summary>
		/// Keys are the owning objects' guids, so only one state per guid can be held;
		/// Dictionary.Add throws on a repeated key, while the indexer replaces the earlier state.
		/// </summary>
		[ProtoMember(1)] public Dictionary<int, T> serializableItems = new Dictionary<int, T>();
	}

	[ProtoContract]
	public class GameState
	{
		/// <summary>
		/// Without an initialiser, gameCamera stays null on a new GameState and on a read save that
		/// holds no camera, so readers must check it.
		/// </summary>
		[ProtoMember(1)] public GameCameraState gameCamera;
		[ProtoMember(2)] public SerializableList<BunnyState> bunnyList = new SerializableList<BunnyState>();
		[ProtoMember(3)] public SerializableList<BunnyState> bunnyInteractingList = new SerializableList<BunnyState>();
		[ProtoMember(4)] public SerializableList<BugState> bugList = new SerializableList<BugState>();
		[ProtoMember(5)] public SerializableList<CountState> countStateList = new SerializableList<CountState>();
		[ProtoMember(6)] public SerializableList<DanceFloorState> danceFloorList = new SerializableList<DanceFloorState>();
		[ProtoMember(7)] public SerializableList<FurnitureState> furnitureList = new SerializableList<FurnitureState>();
		[ProtoMember(8)] public SerializableList<PlantPatchState> plantPatchList = new SerializableList<PlantPatchState>();
		[ProtoMember(9)] public SerializableList<QuestState> questList = new SerializableList<QuestState>();
		[ProtoMember(10)] public SerializableList<SeqPopUpState> seqPopUpList = new SerializableList<SeqPopUpState>();
		[ProtoMember(11)] public SerializableList<ZoneGridState> zoneList = new SerializableList<ZoneGridState>();
	}

	[ProtoContract]
	public class PositionState
	{
		[ProtoMember(1)] public float x;
		[ProtoMember(2)] public float y;
		[ProtoMember(3)] public float z;
	}

	[ProtoContract]
	public class GameCameraState
	{
		[ProtoMember(1)] public PositionState position;
		[ProtoMember(2)] public float zoom;
	}

	[ProtoContract]
	public class PlayerDataObj
	{
		[ProtoMember(1)] public int gems;
		[ProtoMember(2)] public int stars;
		[ProtoMember(3)] public int experience;
		[ProtoMember(4)] public int level;
		[ProtoMember(5)] public int starGifts;
		[ProtoMember(6)] public long playerFlags;
		[ProtoMember(7)] public string newsVersionSeen = string.Empty;
		[ProtoMember(8)] public InventoryItemList inventory = new InventoryItemList();
	}

	[ProtoContract]
	public class InventoryItemList
	{
		/// <summary>
		/// Unlike the guid-keyed lists in GameState, this is a plain list, so repeated guids or
		/// defIDs are not prevented here.
		/// </summary>
		[ProtoMember(1)] public List<InventoryItemObj> serializableItems = new List<InventoryItemObj>();
	}

	[ProtoContract]
	public class InventoryItemObj
	{
		[ProtoMember(1)] public string defID = string.Empty;
		[ProtoMember(2)] public int guid;
		[ProtoMember(3)] public int ownedNumber;
		[ProtoMember(4)] public string bunnyName = string.Empty;
		[ProtoMember(5)] public float bunnyEnergy;
		[ProtoMember(6)] public int bunnyExperience;
	}

	[ProtoContract]
	public class SocialAccount
	{
		[ProtoMember(1)] public string accountType = string.Empty;
		[ProtoMember(2)] public string socialId = string.Empty;
		[ProtoMember(3)] public string userName = string.Empty;

		/// <summary>
		/// protobuf-net creates each object through this parameterless constructor when reading and
		/// then sets the members found in the data; without it, loading this type fails.
		/// </summary>
		public SocialAccount()
		{
		}

		public SocialAccount(string inAccountType, string inSocialId, string inUserName)
		{
			accountType = inAccountType;
			socialId = inSocialId;
			userName = inUserName;
		}
	}

	[ProtoContract]
	public class BunnyState
	{
		[ProtoMember(1)] public int guid;
		[ProtoMember(2)] public string bunnyDefID = string.Empty;
		[ProtoMember(3)] public string name = string.Empty;
		[ProtoMember(4)] public float tileX;
		[ProtoMember(5)] public float tileY;
		[ProtoMember(6)] public int experience;
		[ProtoMember(7)] public float energy;
	}

	[ProtoContract]
	public class BugState
	{
		[ProtoMember(1)] public int guid;
		[ProtoMember(2)] public int patternID;
		[ProtoMember(3)] public float x;
		[ProtoMember(4)] public float y;
	}

	[ProtoContract]
	public class DanceFloorState
	{
		[ProtoMember(1)] public int guid;
		[ProtoMember(2)] public string speciesId = string.Empty;
		[ProtoMember(3)] public int state;
		[ProtoMember(4)] public double breedTime;
	}

	[ProtoContract]
	public class FurnitureState
	{
		[ProtoMember(1)] public int guid;
		[ProtoMember(2)] public string furnitureDefID = string.Empty;
		[ProtoMember(3)] public float tileX;
		[ProtoMember(4)] public float tileY;
		[ProtoMember(5)] public float gameRotation;
		[ProtoMember(6)] public float rotationX;
		[ProtoMember(7)] public float rotationY;
		[ProtoMember(8)] public float rotationZ;
		[ProtoMember(9)] public float rotationW;
		[ProtoMember(10)] public bool didSetPlaceQuest;
		[ProtoMember(11)] public bool didSetInteractQuest;
		[ProtoMember(12)] public int currentGems;
	}

	[ProtoContract]
	public class PlantPatchState
	{
		[ProtoMember(1)] public int guid;
		[ProtoMember(2)] public int worldID;
		[ProtoMember(3)] public int state;
		[ProtoMember(4)] public string plantDefId = string.Empty;
		[ProtoMember(5)] public int reservedFoodGuid;
		[ProtoMember(6)] public double timeSincePlanted;
		[ProtoMember(7)] public int growthTime;
		[ProtoMember(8)] public int pickTime;
		[ProtoMember(9)] public int bonusTime;
		[ProtoMember(10)] public string name = string.Empty;
	}

	[ProtoContract]
	public class QuestState
	{
		[ProtoMember(1)] public int guid;
		[ProtoMember(2)] public string defID = string.Empty;
		[ProtoMember(3)] public bool isCompleted;
		[ProtoMember(4)] public bool isCollected;
		[ProtoMember(5)] public int progress;
		/// <summary>
		/// On reading, protobuf-net appends to the list the initialiser created; that list starts
		/// empty, so entries are not doubled.
		/// </summary>
		[ProtoMember(6)] public List<int> progressByGUID = new List<int>();
		[ProtoMember(7)] public bool isActiveQuest;
	}

	[ProtoContract]
	public class SeqPopUpState
	{
		[ProtoMember(1)] public int guid;
		[ProtoMember(2)] public int seqType;
		[ProtoMember(3)] public string titleText = string.Empty;
		[ProtoMember(4)] public string dialogText = string.Empty;
		[ProtoMember(5)] public int value;
		[ProtoMember(6)] public string questID = string.Empty;
		[ProtoMember(7)] public string giftID = string.Empty;
	}

	[ProtoContract]
	public class ZoneGridState
	{
		/// <summary>
		/// Unlike the other states, a zone cell has no guid member; it carries its grid x and y,
		/// and its dictionary key is kept apart from it.
		/// </summary>
		[ProtoMember(1)] public int x;
		[ProtoMember(2)] public int y;
		[ProtoMember(3)] public int digState;
		[ProtoMember(4)] public string floorId = string.Empty;
		[ProtoMember(5)] public string pipeId = string.Empty;
		[ProtoMember(6)] public string wallPaperId = string.Empty;
	}
}
