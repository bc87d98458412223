using UnityEngine;
using System.Collections.Generic;
using BVModels;

public class SaveIDs2NewIDs  {

	/// <summary>
	/// Signature for logCallback, which receives each log line with its trailing newline.
	/// </summary>
	public delegate void logDelegate(string log);
	
	/// <summary>
	/// This records the data version the table converts from. The code does not check saves against
	/// it before converting.
	/// </summary>
	static string oldDataVersion = "0.3";
	/// <summary>
	/// Written into globalState.dataVersion on every non-null save passed to ShowIds.
	/// </summary>
	static string newDataVersion = "0.4";
	private static string log;
	private static bool showDebugLog = true;

	/// <summary>
	/// Read-only view of the text built by the latest ShowIds run.
	/// </summary>
	public static string Log{
		get {return log;}

	}

	public static bool ShowDebugLog{
		get{return showDebugLog;}
		set{showDebugLog = value;}
	}

	private static bool conversionComplete = false;
	/// <summary>
	/// True once any non-null save has been fully processed, and it stays true afterwards.
	/// </summary>
	public static bool ConverstionComplete{
		get{return conversionComplete;}
		
	}

	/// <summary>
	/// This is shared across all lists and calls, so concurrent ShowIds runs would mix their
	/// counts.
	/// </summary>
	private static int convertCount = 0;
	public static logDelegate logCallback = null;

	/// <summary>
	/// Rewrites every definition id in the save in place and returns the same object. A null
	/// globalState is returned as null with nothing logged and conversionComplete left unchanged.
	/// Each list is handled only if it is non-null, so missing lists are skipped silently.
	/// </summary>
	public static GlobalState ShowIds(GlobalState globalState , bool showLog = false)
	{
		// The initial value is always replaced before it is logged, because each list sets its own
		// count.
		int dataListCount = 1;
		int convertCounter = 0;

		// The flag is overwritten on every call, so the caller's showLog choice persists for later
		// reads of ShowDebugLog.
		showDebugLog = showLog;
		// The log is cleared for each run, so Log holds only the output of the latest call.
		log = string.Empty;
		
		if(globalState != null)
	    {
			LogAdd("\n{}{}{}{}{}{}{}{}{}{}{}{}{}{}{}{}{}{}{}");
			LogAdd("Data Version: " + globalState.dataVersion); 
			// The version is stamped before any entry is converted. A save whose ids were not
			// found is still marked as the new version.
			globalState.dataVersion = newDataVersion;
			
			//---- bunny list
			if(globalState.gameData.bunnyInteractingList != null)
			{
				// This logs the number of entries in the list. The convert count below can be
				// lower, because null, unknown or blank ids are skipped, or higher in the zone
				// list, where each entry has up to three ids.
				dataListCount = globalState.gameData.bunnyInteractingList.serializableItems.Count;
				LogAdd("\nBunny Interacting List Count: " + dataListCount);
				
				// convertCount is a static field that ValidateNewDifId increments, so it is zeroed
				// before each list to give a per-list figure. That figure is then added into
				// convertCounter for the total.
				convertCount = 0;
				foreach(KeyValuePair<int,BunnyState> entry in globalState.gameData.bunnyInteractingList.serializableItems)
		      	{
					BunnyState state = entry.Value;        	
					state.bunnyDefID = ValidateNewDifId(state.bunnyDefID);
		      	}
				
				LogAdd("Count: " + dataListCount + " Convert Count: " + convertCount);
				convertCounter += convertCount;
			}
			//---- bunny  list
			if(globalState.gameData.bunnyList != null)
			{
				dataListCount = globalState.gameData.bunnyList.serializableItems.Count;
				LogAdd("\nBunny List Count: " + dataListCount);
				
				convertCount = 0;
				foreach(KeyValuePair<int,BunnyState> entry in globalState.gameData.bunnyList.serializableItems)
		      	{
					BunnyState state = entry.Value;        	
					state.bunnyDefID = ValidateNewDifId(state.bunnyDefID);
		      	}
				
				LogAdd("Count: " + dataListCount + " Convert Count: " + convertCount);
				convertCounter += convertCount;
			}
			//---- count state
			if(globalState.gameData.countStateList != null)
			{
				dataListCount = globalState.gameData.countStateList.serializableItems.Count;
				LogAdd("\nCount State List Count: " + dataListCount);
				
				convertCount = 0;
				foreach(KeyValuePair<int,CountState> entry in globalState.gameData.countStateList.serializableItems)
		      	{
					CountState state = entry.Value;        	
					state.defID = ValidateNewDifId(state.defID);
		      	}
				
				LogAdd("Count: " + dataListCount + " Convert Count: " + convertCount);
				convertCounter += convertCount;
			}
			//---- dance floor
			if(globalState.gameData.danceFloorList != null)
			{
				dataListCount = globalState.gameData.danceFloorList.serializableItems.Count;
				LogAdd("\nDance Floor List Count: " + dataListCount);
				
				convertCount = 0;
				foreach(KeyValuePair<int,DanceFloorState> entry in globalState.gameData.danceFloorList.serializableItems)
		      	{
					DanceFloorState state = entry.Value;        	
					state.speciesId = ValidateNewDifId(state.speciesId);
		      	}
					
				
				LogAdd("Count: " + dataListCount + " Convert Count: " + convertCount);
				convertCounter += convertCount;
			}
			//---- furniture
			if(globalState.gameData.furnitureList != null)
			{
				dataListCount = globalState.gameData.furnitureList.serializableItems.Count;
				LogAdd("\nFurniture List Count: " + dataListCount);

				convertCount = 0;
				foreach(KeyValuePair<int,FurnitureState> entry in globalState.gameData.furnitureList.serializableItems)
		      	{
					FurnitureState state = entry.Value;        

					state.furnitureDefID = ValidateNewDifId(state.furnitureDefID);
		      	}
				
				LogAdd("Count: " + dataListCount + " Convert Count: " + convertCount);
				convertCounter += convertCount;
			}
			//---- plant patch
			if(globalState.gameData.plantPatchList != null)
			{
				dataListCount = globalState.gameData.plantPatchList.serializableItems.Count;
				LogAdd("\nPlant Patch List Count: " + dataListCount);
				
				convertCount = 0;
				foreach(KeyValuePair<int,PlantPatchState> entry in globalState.gameData.plantPatchList.serializableItems)
		      	{
					PlantPatchState state = entry.Value;        
					
					state.plantDefId = ValidateNewDifId(state.plantDefId);
		      	}
				
				LogAdd("Count: " + dataListCount + " Convert Count: " + convertCount);
				convertCounter += convertCount;
			}
			//---- quest list
			if(globalState.gameData.questList != null)
			{
				dataListCount = globalState.gameData.questList.serializableItems.Count;
				LogAdd("\nQuest List Count: " + dataListCount);
				convertCount = 0;
				
				foreach(KeyValuePair<int,QuestState> entry in globalState.gameData.questList.serializableItems)
		      	{
					QuestState state = entry.Value;        
					state.defID = ValidateNewDifId(state.defID);
		      	}
				
				LogAdd("Count: " + dataListCount + " Convert Count: " + convertCount);
				convertCounter += convertCount;
			}
			//---- zone list
			if(globalState.gameData.zoneList != null)
			{
				dataListCount = globalState.gameData.zoneList.serializableItems.Count;
				LogAdd("\nZone List Count: " + dataListCount);
				
				convertCount = 0;
				foreach(KeyValuePair<int,ZoneGridState> entry in globalState.gameData.zoneList.serializableItems)
		      	{
					ZoneGridState state = entry.Value; 

					// Empty zone fields are skipped, so blank floor, pipe or wallpaper slots are
					// neither rewritten nor counted. Non-empty ones follow the same rules as the
					// other lists.
					if(state.floorId != string.Empty) state.floorId = ValidateNewDifId(state.floorId);
					if(state.pipeId != string.Empty) state.pipeId = ValidateNewDifId(state.pipeId);
					if(state.wallPaperId != string.Empty) state.wallPaperId = ValidateNewDifId(state.wallPaperId);
		      	}
				
				LogAdd("Count: " + dataListCount + " Convert Count: " + convertCount);
				convertCounter += convertCount;
			}
			//---- player inventory
			if(globalState.playerData.inventory != null)
			{
				dataListCount = globalState.playerData.inventory.serializableItems.Count;
				LogAdd("\nPlayer Data Inventory List Count: " + dataListCount);

				convertCount = 0;
				// The inventory is iterated directly as a collection of items, not as key-value
				// pairs like the other lists.
				foreach(InventoryItemObj item in globalState.playerData.inventory.serializableItems)
				{
					item.defID = ValidateNewDifId(item.defID);
				}
				
				LogAdd("Count: " + dataListCount + " Convert Count: " + convertCount);
				convertCounter += convertCount;
			}


			//----- conversion data complete
			LogAdd("\nTotal Defs Converted: " + convertCounter);
			// This closing banner marks the end of one run's block in the accumulated log text.
			LogAdd("{}{}{}{}{}{}{}{}{}{end}{}{}{}{}{}{}{}{}{}\n\n");

			// This is set only after all present lists have been processed, and nothing in this
			// class resets it to false.
			conversionComplete = true;
	    }	 
	    return globalState;
	}
	
	/// <summary>
	/// Converts one id and keeps the running convertCount for the list currently being processed. A
	/// null input is returned as null and not counted. An id that GetNewDefId reports as "InValid"
	/// is returned unchanged and not counted. Any other result, including the empty string,
	/// replaces the id and adds one to convertCount.
	/// </summary>
	static string ValidateNewDifId(string defId) 
	{
		if(defId == null) return null;

		// This passes the ordinal the next successful conversion would take. The result depends
		// only on defId and the table.
		string newDefId = GetNewDefId(defId , convertCount + 1); 

		// "InValid" is the sentinel GetNewDefId uses for an id with "0x" that is missing from the
		// table. Keeping the old value means the entry still holds something rather than being
		// blanked.
		if(newDefId == "InValid")
		{
			newDefId = defId;
		}else{
			convertCount ++;
		}

		return newDefId;
	}

	/// <summary>
	/// Returns the new id for a hex-style id, "InValid" for a hex-style id not in the table, and
	/// the empty string for anything without "0x". For example, "0x513a046800b00000" gives "137",
	/// and "abc" gives "". A null defId throws here, which is why ValidateNewDifId screens null
	/// first.
	/// </summary>
	public static string GetNewDefId(string defId, int count)
	{
		string newDefId = "InValid";

		// This matches "0x" anywhere in the string, not only at the start, so the full string must
		// still equal a key to be found.
		if(defId.Contains("0x"))
		{
			if(convertData.ContainsKey(defId))
			{
				newDefId = convertData[defId];
			}else{
				LogAdd("+++++++++++++++++++++++++++++++" , true);
				LogAdd("Def Id: " +  defId + " NOT FOUND" , true);
				LogAdd("+++++++++++++++++++++++++++++++" , true);
			}

		}else{
		
			// An empty id is treated as an ordinary blank slot and is not logged. A non-empty id
			// without "0x" is logged as bad before becoming empty.
			if(defId != string.Empty)
			{
				LogAdd("+++++++++++++++++++++++++++++++" , true);
				LogAdd("Bad DefId: " +  defId , false);
				LogAdd("+++++++++++++++++++++++++++++++" , true);

			}
			// Ids without "0x" come back as empty rather than "InValid". ValidateNewDifId
			// therefore stores the empty string and counts it as converted. For example, an entry
			// holding "60" becomes "" and adds one to the count.
			return string.Empty;
		}

		return newDefId;
	}

	/// <summary>
	/// Reverse lookup from a new id to an old key. It returns "NOKEY" when no entry has that value.
	/// If several keys share the value, the first one met while enumerating the dictionary is
	/// returned.
	/// </summary>
	public static string GetKeyFromValue(string v)
	{
		string key = "NOKEY";
		
		// ContainsValue already scans the table, so a missing value costs one pass and a present
		// one up to two.
		if(convertData.ContainsValue(v))
		{
			foreach(KeyValuePair<string, string> entry in convertData) 
			{
				if(entry.Value == v)
				{
					key = entry.Key;
					break;
				}
			}
		}

		return key;
	}

	/// <summary>
	/// Appends a line to the static log and forwards the same line to logCallback if one is set.
	/// The text always ends with a newline in both places.
	/// </summary>
	private static void LogAdd(string text , bool showDebugLogError = false)
	{
		log = log + text + "\n";

		// The callback is read at each call, so assigning or clearing logCallback between lines
		// takes effect immediately.
		if(logCallback != null) logCallback(text + "\n");

	}

	static string GetLog()
	{
		return log;
	}
	
	/// <summary>
	/// Table from old hexadecimal definition ids to new numeric ids, keyed by the exact old string,
	/// so lookups are case- and whitespace-sensitive. For example, "0x512bd78f001c00ac" maps to
	/// "60". A repeated key makes the collection initializer throw ArgumentException when the class
	/// is first used, so every key added here must be unique. Values may repeat, so a reverse
	/// lookup is not guaranteed to be one-to-one.
	/// </summary>
	static Dictionary<string,string> convertData = new Dictionary<string,string>()
	{
		//--------------   bunny
		{"0x512bd78f001c00ac", "60"}, 					// CoffeeTable
		{"0x512bd78f001c00b6", "70"}, 					// TeaTable
		{"0x512bd78f001c008b", "27"}, 					// LuxuryChair2
		{"0x512bd78f001c0089", "127"}, 					// MagicBook
		{"0x513a06e700b00002", "107"}, 					// SandMoleMound
		{"0x512bd78f001c00a3", "130"}, 					// LilyWhite
		{"0x513a046800b00000", "137"}, 					// Rosey
		{"0x5138b75f00b00000", "72"}, 					// SkullBrick
		{"0x5138b78a00b00001", "73"}, 					// SkullBrickWet
		{"0x512bd78f001c00a5", "132"}, 					// LilyTurquoise
		{"0x512bd78f001c00a4", "131"}, 					// LilyPink
		{"0x512bd78f001c00a0", "48"}, 					// BlueLotTree
		{"0x52386d4000b00000", "115"}, 					// Starling
		{"0x513a04b800b00002", "103"}, 					// Salvia	
		{"0x512bd78f001c00a2", "50"}, 					// LilyPurple
		{"0x512bd78f001c00a9", "57"}, 					// OctSquarePanel2
		{"0x513a073500b00003", "108"}, 					// SunnyD
		{"0x513a049700b00001", "102"}, 					// GrassAndFly
		{"0x512bd78f001c00af", "63"}, 					// Plasticpen
		{"0x512bd78f001c00a8", "133"}, 					// Lantana
		{"0x512bd78f001c00aa", "58"}, 					// OctSquarePanel3	
		{"0x5266945f00b00001", "141"}, 					// OakView
		{"0x512bd78f001c00ad", "61"}, 					// BlueLotView
		{"0x513a088e00b00004", "139"}, 					// WizzyThing
		{"0x526ab0fd00b00000", "142"}, 					// PalmTreeView
		{"0x512bd78f001c00ae", "62"}, 					// Copper3wag
		{"0x512bd78f001c00ab", "59"}, 					// OctSquarePanel5
		{"0x512bd78f001c00a1", "49"}, 					// CopperWireTable
		{"0x512bd78f001c00a6", "54"}, 					// OctSquarePanel
		{"0x5138b7fe00b00002", "136"}, 					// FortyFeet
		{"0x512bd78f001c00b1", "65"}, 					// MintballMarchingBand
		{"0x512bd78f001c00a7", "55"}, 					// OctSquarePanel4
		{"0x513a057f00b00001", "106"}, 					// SevenSecondRun
		{"0x513a057e00b00000", "105"}, 					// SevenSecondRun
		{"0x513a04da00b00003", "138"}, 					// GingyberBread
		{"0x512bd78f001c00b0", "134"}, 					// MintballMarchingBand
		{"0x512bd78f001c00b7", "135"}, 					// Meringue
		{"0x512bd78f001c008a", "128"}, 					// HangingPlantDesk
		{"0x528e37fe00b00000", "143"}, 					// EasterlyHellebore
		{"0x512bd78f001c00b2", "66"}, 					// grapetrunkArbor
		{"0x512bd78f001c00b3", "67"}, 					// Loamsplit
		{"0x528e386e00b00002", "144"}, 					// FishieSongbird
		{"0x512bd78f001c00b5", "69"}, 					// Drummer 
		{"0x528e388e00b00003", "125"}, 					// WoadWaxling
		{"0x528e384600b00001", "123"}, 					// Oceonic
		{"0x512bd78f001c00b4", "68"}, 					// Croci
		{"0x528e38ba00b00004", "126"}, 					// Leak
		{"0x513a097000b00000", "110"}, 					// Thistle Junction
		{"0x512bd78f001c008d", "29"}, 					// BoxyTruck
		{"0x512bd78f001c008c", "28"}, 					// Cloudberry
		{"0x5138b85500b00003", "75"}, 					// WindChill
		{"0x526834ee00b00000", "120"}, 					// Robin IX
		{"0x512bd78f001c008e", "129"}, 					// BlackStatue	Removed in 0.4 replaced by down
		{"0x512bd78f001c008f", "31"}, 					// Down
		{"0x512bd78f001c0088", "24"}, 					// Rain Cloud Hat
		{"0x5138b8d300b00005", "77"}, 					// Derailed
		{"0x5138b90c00b00006", "78"}, 					// Sandy Bottom Sweeper
		{"0x5138b89e00b00004", "76"}, 					// Trailblazer
		{"0x5138b97b00b00000", "79"}, 					// Milkchrysalid
		{"0x5138b9c900b00001", "80"}, 					// Frillock Rock
		{"0x52386d9e00b00001", "116"}, 					// Mini Meringue
		{"0x5138bad100b00000", "81"}, 					// Rip Tide
		{"0x5138bb0f00b00001", "82"}, 					// Spinner
		{"0x5138bb4e00b00002", "83"}, 					// Lotus
		{"0x5245abad00b00000", "117"}, 					// Mosey Mould
		{"0x513a0a4f00b00003", "113"}, 					// Flamingo Dango
		{"0x5138bb8d00b00003", "84"}, 					// Jesus Love
		{"0x5138bc9b00b00006", "87"}, 					// ShortBlueCake
		{"0x5138bc0300b00005", "86"}, 					// Nautical N
		{"0x5138bbfb00b00004", "85"}, 					// Ner
		{"0x5138bce600b00000", "88"}, 					// Flamingo Peach
		{"0x512bd78f001c0090", "32"}, 					// Flamingo
		{"0x512bd78f001c0092", "34"}, 					// Flamingo Raspberry
		{"0x512bd78f001c0093", "35"}, 					// Flamingo Lemon
		{"0x5138bd2700b00001", "89"}, 					// Pineapple Express
		{"0x512bd78f001c0094", "36"}, 					// Flamingo Accessories Set
		{"0x512bd78f001c0098", "40"}, 					// Flamingo Orange
		{"0x512bd78f001c0099", "41"}, 					// Flamingo Blue
		{"0x512bd78f001c009a", "42"}, 					// Flamingo Purple
		{"0x512bd78f001c009c", "44"}, 					// Federick
		{"0x5266911500b00000", "118"}, 					// Winkle
		{"0x512bd78f001c009e", "46"}, 					// Frederick Set
		{"0x512bd78f001c009b", "43"}, 					// Flamingo Green
		{"0x513f9c6100b00000", "114"}, 					// Tootsy
		{"0x512bd78f001c009f", "47"}, 					// Flamingo Accessories
		{"0x512bd78f001c009d", "45"}, 					// Flamingo Set
		{"0x5138bd6700b00002", "90"}, 					// Elephant
		{"0x5138bdd100b00004", "92"}, 					// Red Drum
		{"0x5138bd9a00b00003", "91"}, 					// Twangers
		{"0x512bd78f001c0095", "37"}, 					// Flamingo Set II
		{"0x512bd78f001c0091", "33"}, 					// Flamingo Dance Set
		{"0x5138be0000b00005", "93"}, 					// Need a Patch
		{"0x512bd78f001c0096", "38"}, 					// Flamingo Clothes Set
		{"0x5138be3900b00006", "94"}, 					// Purple Haze
		{"0x5138bf0a00b00001", "97"}, 					// Mr Squiggly
		{"0x5138bf0300b00000", "96"}, 					// Gold
		{"0x5138bec400b00007", "95"}, 					// Beyonce
		{"0x513a09b000b00001", "111"}, 					// Tie-Bunny
		{"0x513a0a0200b00002", "140"}, 					// Super Mallow Pony
		{"0x5138bf3d00b00002", "98"}, 					// Sweet Spot
		{"0x5138bf7500b00003", "99"}, 					// GoGo Bunny
		{"0x5138bf7b00b00004", "100"}, 					// The Carrot
		{"0x512bd78f001c0097", "39"}, 					// Flamingo Clothes Set II
		{"0x51fbefd600b00022","176"},					// Boombox
		{"0x51fbbb8800b00000","173"},					// Shusher
		{"0x5282911500b00004","195"},					// Spiral
		{"0x5282901d00b00001","194"},					// Rocker
		{"0x512bd78f001c03b7","167"},					// Juniper
		{"0x512bd78f001c03a3","147"},					// Parsley
		{"0x5266db8500b00000","185"},					// Copper
		{"0x512bd78f001c03b8","168"},					// Lemon
		{"0x512bd78f001c03ad","157"},					// Vermillion
		{"0x5269987a00b00000","190"},					// Cobalt
		{"0x52cf1b4900b00005","198"},					// Zenith Beamer
		{"0x512bd78f001c03a1","145"},					// Periwinkle Alamanda
		{"0x526966f200b00000","189"},					// Watermelon
		{"0x5245b6c100b00003","181"},					// Harmony
		{"0x512bd78f001c03af","159"},					// Attitude
		{"0x51dc92d900b00000","170"},					// Asian Dragon
		{"0x5241b7d000b00002","179"},					// Peppola
		{"0x512bd78f001c03b6","166"},					// Vanilla
		{"0x5267e7b400b00000","187"},					// Gravity
		{"0x52828ddb00b00000","193"},					// Lilac
		{"0x5267005500b00000","186"},					// Isabella
		{"0x512bd78f001c03a4","148"},					// Kale
		{"0x512bd78f001c03a6","150"},					// Oregano
		{"0x512bd78f001c03a8","152"},					// Coriander
		{"0x52cf17d300b00001","197"},					// Orion
		{"0x512bd78f001c03ac","156"},					// Scarlet
		{"0x512bd78f001c03b2","162"},					// Spinach
		{"0x512bd78f001c03a9","153"},					// Jade
		{"0x524ed3e800b00000","182"},					// Half Notes
		{"0x512bd78f001c03ab","155"},					// Gardenia
		{"0x51fae43900b00000","171"},					// Oceonic
		{"0x512bd78f001c03b9","169"},					// Minkore
		{"0x525329bf00b00000","183"},					// Mellow
		{"0x512bd78f001c03a5","149"},					// Basil
		{"0x5241b54300b00000","177"},					// Redolence
		{"0x512bd78f001c03b5","165"},					// Blueberry Blossoms
		{"0x51faeb8c00b00004","172"},					// Euphonies
		{"0x5267f0f300b00002","188"},					// Wisteria
		{"0x512bd78f001c03b1","161"},					// Sempervirens
		{"0x5282916700b00005","196"},					// Plum
		{"0x512bd78f001c03b3","163"},					// Sunflower
		{"0x512bd78f001c03aa","154"},					// Larkspur
		{"0x512bd78f001c03ae","158"},					// Amaranth
		{"0x512bd78f001c03b4","164"},					// Strawberry
		{"0x512bd78f001c03a2","146"},					// Coconut_Heneugea
		{"0x51fbbd9b00b00006","175"},					// Hootsies
		{"0x5245b11500b00000","180"},					// NorthernCrown
		{"0x527c03c100b00000","191"},					// Clear Skies
		{"0x5241b6cb00b00001","178"},					// Metalib
		{"0x512bd78f001c03b0","160"},					// Solstice
		{"0x51fbbce100b00005","174"},					// One
		{"0x527c03eb00b00001","192"},					// Bitsun
		{"0x5253321600b00001","184"},					// Floral
		{"0x512bd78f001c03a7","151"},					// Savory
		{"0x530793de00b00000","654"},					// joy D. zest
		{"0x512bd78f001c037a","430"},					// Latibule bunting
		{"0x512bd78f001c038c","448"},					// Negitful Eyes
		{"0x512bd78f001c033b","367"},					// SanctuaryTree
		{"0x513620a700b00000","461"},					// Marigold
		{"0x512d1a8600b00001","453"},					// Rose Flower
		{"0x512d20c200b00008","460"},					// StobberRing
		{"0x513627a000b00003","465"},					// FallenRain
		{"0x520a686400b00003","565"},					// Tea
		{"0x512d1a8f00b00002","454"},					// Sun Flower
		{"0x516eafb000b00000","520"},					// Disco1
		{"0x512d1a7400b00000","452"},					// Magic Rose
		{"0x513662e900b00000","474"},					// Gordon
		{"0x512d1eb100b00005","457"},					// Dahlia
		{"0x530b6e2f00b00002","679"},					// Blackbull
		{"0x512d1d0f00b00003","455"},					// Lily
		{"0x516eb16500b00002","522"},					// TipsyHexCatcherWinterize
		{"0x5138f5f100b00018","509"},					// Wind Chill
		{"0x512bd78f001c032f","355"},					// Buff
		{"0x5304ce0400b00000","646"},					// Green Drops
		{"0x512bd78f001c0324","344"},					// Tea Leaf
		{"0x512bd78f001c037e","434"},					// Shady Bush
		{"0x512bd78f001c0388","444"},					// Bunny Bush
		{"0x53d7d41f00b00000","691"},					// Cherry
		{"0x528a929900b00000","629"},					// Zephyr
		{"0x512bd78f001c02e6","282"},					// Pink Dragaon Fly
		{"0x5303bff100b00003","641"},					// Water Wells
		{"0x512bd78f001c02e8","284"},					// Peach Dragon Fly
		{"0x51fbdabe00b00018","537"},					// Cold Cash Plant
		{"0x512bd78f001c036b","415"},					// Baby Bird Bath
		{"0x512bd78f001c0363","407"},					// Blooming Fern
		{"0x512bd78f001c0369","413"},					// Bunny Apple Tree
		{"0x51fbd55d00b00010","529"},					// Loosey Goosey
		{"0x512bd78f001c0375","425"},					// Drizzle Spitter
		{"0x512bd78f001c036d","417"},					// Bird's Hang Out
		{"0x512bd78f001c0371","421"},					// Pomeranber
		{"0x512bd78f001c0367","411"},					// Blue Bell
		{"0x512bd78f001c036f","419"},					// Bunny Mini Tiered Fountain
		{"0x51fbda2600b00016","535"},					// Sand Grains
		{"0x51fbd79700b00012","531"},					// Xylo
		{"0x51fbd91300b00014","533"},					// Click_Clack
		{"0x530793fc00b00001","655"},					// Water Drip
		{"0x51fbdae800b00019","538"},					// Seaside Scout
		{"0x512bd78f001c036c","416"},					// MiniRoyalFlushFountain
		{"0x53d7d48600b00001","692"},					// SealingWax
		{"0x512bd78f001c0362","406"},					// Better Fountain
		{"0x512bd78f001c0344","376"},					// Bunny Bunting
		{"0x527a75c300b00013","622"},					// Boing
		{"0x512bd78f001c0364","408"},					// Bunny Rabbit Coat Rack
		{"0x52e98c5b00b00001","637"},					// Lavender Spritz
		{"0x54ca6a7000b00001","696"},					// Red Nipper
		{"0x512bd78f001c0366","410"},					// Baby Bird Baby
		{"0x527a76f400b00015","624"},					// Klink
		{"0x526eacbb00b00005","614"},					// FlagPole
		{"0x512bd78f001c0356","394"},					// Tiled Ivy Planter
		{"0x54888e6c00b00001","694"},					// StalkingCat
		{"0x525c418200b00004","610"},					// Ed
		{"0x512bd78f001c0360","404"},					// Trim Tabbed Succulent Planter
		{"0x512bd78f001c0376","426"},					// Ivy Station
		{"0x527a789e00b00017","626"},					// ZigZagMetal
		{"0x53a9cf4f00b00001","690"},					// Slate
		{"0x526eb21d00b00001","616"},					// Watering Can
		{"0x512bd78f001c0346","378"},					// 	Windsock
		{"0x512bd78f001c0348","380"},					// Bunny Clothesline
		{"0x512bd78f001c034c","384"},					// Carnation Flowerpot
		{"0x5306202400b00001","649"},					// 0x5306202400b00001
		{"0x512bd78f001c0377","427"},					// Rainbow Glow Flower
		{"0x512bd78f001c0352","390"},					// Bunny Wall Hanging
		{"0x512bd78f001c035a","398"},					// Light Bulb Vine Tree
		{"0x512bd78f001c036a","414"},					// Giant Bunny Ear
		{"0x512bd78f001c0350","388"},					// MiniBirdBath
		{"0x51fbd59600b00011","530"},					// Bun Bun Bee
		{"0x512bd78f001c036e","418"},					// Blue Sprinkler
		{"0x526eb29000b00003","618"},					// KitchenSink
		{"0x512bd78f001c0372","422"},					// Lotus Flower
		{"0x512bd78f001c0374","424"},					// Venus Fly Trap
		{"0x512bd78f001c0373","423"},					// Aquarium Duck
		{"0x512bd78f001c0368","412"},					// Red Flowers
		{"0x525c3b7200b00006","606"},					// Geometric
		{"0x512bd78f001c0370","420"},					// Wild Daisies
		{"0x51fbda5600b00017","536"},					// Birdy Boulders
		{"0x527a7af100b00019","628"},					// Henry
		{"0x512bd78f001c035c","400"},					// Ivy Planter
		{"0x512bd78f001c034e","386"},					// Bunny Planter
		{"0x512bd78f001c0379","429"},					// Multi Treetop
		{"0x512bd78f001c0354","392"},					// Tall Bunny Topiary
		{"0x512bd78f001c035e","402"},					// Rabbit Glow Patch Lamp
		{"0x512bd78f001c0342","374"},					// Flower Sign
		{"0x51fbd7a500b00013","532"},					// Door
		{"0x5385fd3f00b00001","688"},					// Succ-ed
		{"0x525c3f8c00b00001","608"},					// Eek
		{"0x512bd78f001c0358","396"},					// Classic Topiary
		{"0x5348465c00b00001","686"},					// Pinch
		{"0x51fbd92c00b00015","534"},					// Made of Metal
		{"0x512bd78f001c034a","382"},					// Bunny Pillow
		{"0x512bd78f001c0378","428"},					// Chirpy Bird House
		{"0x5307d49100b0000a","668"},					// Sunshine Drop
		{"0x51fbe2e600b00020","544"},					// Ribbet
		{"0x51fbde3c00b0001b","540"},					// Super Sizer
		{"0x51fbdef500b0001d","542"},					// Boulder	
		{"0x51fbdd7000b0001a","539"},					// Hexxa
		{"0x51fbdecd00b0001c","541"},					// Whale Watching Wenda
		{"0x51fbe44300b00021","545"},					// Bong Bong
		{"0x530b730800b00006","683"},					// 0x530b730800b00006
		{"0x5307dd4600b00011","675"},					// Candy Apple
		{"0x51fbe1d600b0001f","543"},					// Moss and Stone
		{"0x5307cd7500b00004","662"},					// Ducky
		{"0x5201144500b00007","559"},					// Ch Ch Ch Chips
		{"0x520112f200b00006","558"},					// Pastel Box
		{"0x512bd78f001c0361","405"},					// Splitter Fountain
		{"0x5307d83600b0000e","672"},					// Sunset
		{"0x530675c700b00000","650"},					// Rai
		{"0x516d5ad800b00000","517"},					// floraPomGold
		{"0x512bd78f001c033c","368"},					// Tip To Toe
		{"0x5307d84300b0000f","673"},					// Fortyish
		{"0x51dc9dbd00b00005","528"},					// 0x51dc9dbd00b00005
		{"0x5139107000b0001c","512"},					// Square Piggy
		{"0x512bd78f001c0338","364"},					// Giant Cinnamon Pinecone
		{"0x512bd78f001c033a","366"},					// Sanctuary Tree Ball
		{"0x512bd78f001c033e","370"},					// Gnome
		{"0x530675da00b00001","651"},					// Ayumi
		{"0x516ebd0100b00000","524"},					// Tipsy Hex Catcher
		{"0x516d5af300b00001","518"},					// Marble
		{"0x512bd78f001c0340","372"},					// Bunny Bumble
		{"0x512bd78f001c0384","440"},					// Bunny in Sunglasses
		{"0x51fc2e0800b00004","550"},					// Ribit
		{"0x512bd78f001c0343","375"},					// Eggley
		{"0x527a75a900b00012","621"},					// Knock
		{"0x512bd78f001c02e1","277"},					// Black Shadow
		{"0x512bd78f001c02f3","295"},					// Dust
		{"0x5136775d00b00001","477"},					// Heidenheim
		{"0x5138dbeb00b00002","495"},					// Indiana
		{"0x5138f06200b00013","506"},					// Wristons
		{"0x51368d9b00b00006","487"},					// Socks
		{"0x5138de1400b00009","500"},					// Charles
		{"0x51365d4f00b00000","471"},					// Tack
		{"0x512d20c100b00007","459"},					// SmallIronSwing
		{"0x513620b100b00001","462"},					// Lillian
		{"0x520a687300b00004","566"},					// Floral Table
		{"0x5136630700b00001","475"},					// Power
		{"0x512d1fe700b00006","458"},					// Dune Chair
		{"0x530b6e3b00b00003","680"},					// Ash
		{"0x512d1d1f00b00004","456"},					// Willow
		{"0x52e98c1f00b00000","636"},					// Lilac Sunset
		{"0x512bd78f001c02c9","253"},					// Duck
		{"0x516ebd1700b00001","525"},					// floraDandyGold
		{"0x5137c17600b00000","491"},					// Organizer
		{"0x5138f06800b00014","507"},					// Grace
		{"0x5138f05b00b00012","505"},					// Aptitude
		{"0x512bd78f001c032c","352"},					// WhirlyGig
		{"0x51fc256400b00000","546"},					// Bloob
		{"0x54ca6a1c00b00000","695"},					// Spectacles
		{"0x512bd78f001c0365","409"},					// BunnySwingLoveSeat
		{"0x516d63c600b00002","519"},					// Hoopla
		{"0x5307d39a00b00008","666"},					// Grassy
		{"0x512bd78f001c0313","327"},					// Metal Hanging Bird Nests
		{"0x512bd78f001c02ec","288"},					// Bee Hotel
		{"0x527a76e400b00014","623"},					// 	Klong
		{"0x512bd78f001c0332","358"},					// Climber
		{"0x5136752d00b00000","476"},					// Slients
		{"0x51367b5f00b00000","479"},					// Midnight
		{"0x5138f06d00b00015","508"},					// Rosie
		{"0x513688b200b00001","483"},					// Brownie
		{"0x51365d9200b00001","472"},					// Dull
		{"0x5138e0cc00b0000f","504"},					// Melody
		{"0x5265a0d100b00000","611"},					// ScienceTable	
		{"0x526eacab00b00004","613"},					// FoggyAdgigator
		{"0x512bd78f001c0314","328"},					// Alien Tiki Head
		{"0x5136291700b00004","466"},					// Wanderer
		{"0x512bd78f001c0355","393"},					// LanternUncommon
		{"0x5138dbfc00b00003","496"},						// Briggs
		{"0x51365d9900b00002","473"},					// Bale	
		{"0x5138dbbd00b00000","493"},					// Rufus
		{"0x51dc9d3b00b00004","527"},					// Greenie Memory
		{"0x54888e4e00b00000","693"},					// Mrs
		{"0x525c416f00b00003","609"},					// Lien
		{"0x512bd78f001c035f","403"},					// BunnyRocket
		{"0x527a781a00b00016","625"},					// Löve
		{"0x512bd78f001c02fe","709"},					// Whale Bones
		{"0x5139105d00b0001b","511"},					// Cyclone
		{"0x53a9cec000b00000","689"},					// Tstud
		{"0x526eb20f00b00000","615"},					// AngleBench
		{"0x524ee55a00b00002","587"},					// any song you want_c
		{"0x512bd78f001c02df","275"},					// Dew
		{"0x5252de3200b00000","603"},					// Where The Wild Things Are
		{"0x51375d1900b00000","489"},					// Bowler
		{"0x52016d1c00b0001c","560"},					// Soul Purr
		{"0x5303ba9a00b00000","638"},					// Red Poppers
		{"0x512bd78f001c037b","431"},					// Honey
		{"0x5304cec600b00001","647"},					// Pink Cup
		{"0x512bd78f001c037f","435"},					// Bunny Shaped Tree
		{"0x512bd78f001c0385","441"},					// Foliage Bunting
		{"0x5252de3b00b00001","604"},					// Voice Memo
		{"0x52016d4c00b0001d","561"},					// Bracken
		{"0x5307c8ff00b00001","659"},					// Lookout
		{"0x52d9a9ad00b00001","634"},					// First Time
		{"0x512bd78f001c037d","433"},					// Fly Wheel 
		{"0x512bd78f001c038f","451"},					// Peacock
		{"0x512bd78f001c0381","437"},					// Bunny Mailbox
		{"0x51ffbb2a00b00001","557"},					// Matching Mats
		{"0x512bd78f001c0387","443"},					// Two Tone Bunny Mailbox
		{"0x512bd78f001c0383","439"},					// Bunny Trampoline
		{"0x51fc391a00b0000b","555"},					// Novice Nest
		{"0x52d9a9c100b00002","635"},					// City Limits
		{"0x512bd78f001c0345","377"},					// Giraffe
		{"0x512bd78f001c037c","432"},					// Giant Bunny Doll
		{"0x512bd78f001c0328","348"},					// Stuff2
		{"0x512bd78f001c0347","379"},					// Rope Swing
		{"0x512bd78f001c02db","271"},					// Seeds
		{"0x5138f61700b00019","510"},					// Teasy
		{"0x513ba66600b00001","514"},					// Andean
		{"0x512bd78f001c034b","383"},					// Astroid
		{"0x5306201200b00000","648"},					// 0x5306201200b00000
		{"0x5307d49a00b0000b","669"},					// 0x5307d49a00b0000b
		{"0x524b1aff00b00000","576"},					// Blaze It
		{"0x524b1b3000b00001","577"},					// Amped Up
		{"0x524b1cb000b00007","583"},					// Playing It Loud
		{"0x524b1b6a00b00002","578"},					// Partying Hard
		{"0x524b1bb000b00003","579"},					// Best In Show
		{"0x5307cdf300b00005","663"},					// 0x5307cdf300b00005
		{"0x524b1c1900b00004","580"},					// Big In Japan
		{"0x524b1cf200b00008","584"},					// Escape Artist
		{"0x524b1c6800b00005","581"},					// World Famous
		{"0x530b732000b00007","684"},					// 0x530b732000b00007
		{"0x5307dd6c00b00012","676"},					// 0x5307dd6c00b00012
		{"0x524b1c9100b00006","582"},					// Hot and Happening
		{"0x516eb07e00b00001","521"},					// floraJack
		{"0x512bd78f001c0335","361"},					// SunsetOnTheWater
		{"0x5136776d00b00002","478"},					// Gougey
		{"0x5138dbce00b00001","494"},					// Ashely
		{"0x5137c24200b00001","492"},					// Panda
		{"0x51368bbb00b00004","485"},					// Grace
		{"0x5138de0100b00007","498"},					// Elsey
		{"0x5138e0c600b0000e","503"},					// Vega
		{"0x512bd78f001c0351","389"},					// TriplePumpkinPatch
		{"0x512bd78f001c0320","340"},					// pumpkins
		{"0x512bd78f001c0359","397"},					// SnoopFan
		{"0x512bd78f001c0339","365"},					// 1MagicShrubbery
		{"0x512bd78f001c034f","387"},					// BunnyStool
		{"0x512bd78f001c033d","369"},					// PalmTree
		{"0x524f330c00b00002","596"},					// Safari_07-24
		{"0x5307d66d00b0000c","670"},					// 0x5307d66d00b0000c
		{"0x512bd78f001c02f7","299"},					// Bunny Leaf Bush
		{"0x512bd78f001c031d","337"},						// Sage
		{"0x512bd78f001c0309","711"},						// Tree Bark (V)
		{"0x512bd78f001c02da","270"},						// Dust Bucket
		{"0x512bd78f001c02f5","705"},						// Hanging Teatime
		{"0x520a650f00b00002","564"},						// Clay
		{"0x5307d3ad00b00009","667"},						// 0x5307d3ad00b00009
		{"0x524f39de00b00008","602"},						// 0x524f39de00b00008
		{"0x512bd78f001c02ed","289"},						// Desert Bloom
		{"0x524ee57000b00003","588"},						// 0x524ee57000b00003
		{"0x512bd78f001c0307","315"},						// Bunny Bunting Three Prop
		{"0x512bd78f001c02f1","293"},						// Aloe
		{"0x512bd78f001c02f2","294"},						// Mini Cacti
		{"0x512bd78f001c02f4","296"},						// Cactus
		{"0x524f336800b00004","598"},						// 0x524f336800b00004
		{"0x512bd78f001c02f8","300"},						// Dune Buggy
		{"0x512bd78f001c02f9","301"},						// Dune Chair
		{"0x512bd78f001c02fa","302"},						// Dessert Bush
		{"0x524f334b00b00003","597"},						// 0x524f334b00b00003
		{"0x512bd78f001c0300","308"},						// Tea Leaf Bush
		{"0x524f338500b00005","599"},						// 0x524f338500b00005
		{"0x520a64d000b00001","563"},						// 0x520a64d000b00001
		{"0x524f339400b00006","600"},						// 0x524f339400b00006
		{"0x512bd78f001c02f6","706"},						// 0x512bd78f001c02f6
		{"0x512bd78f001c0308","316"},						// 0x512bd78f001c0308
		{"0x512bd78f001c02ff","307"},						// 0x512bd78f001c02ff
		{"0x524ee11500b00001","586"},						// 0x524ee11500b00001
		{"0x512bd78f001c02e5","281"},						// 0x512bd78f001c02e5
		{"0x512bd78f001c02e4","280"},						// 0x512bd78f001c02e4
		{"0x512bd78f001c02ef","291"},						// 0x512bd78f001c02ef
		{"0x512bd78f001c0301","309"},						// 0x512bd78f001c0301
		{"0x512bd78f001c030a","318"},						// 0x512bd78f001c030a
		{"0x513625c500b00002","464"},						// 0x513625c500b00002
		{"0x524ee91900b00005","590"},						// 0x524ee91900b00005
		{"0x526eb28000b00002","617"},						// 0x526eb28000b00002
		{"0x5138de0b00b00008","499"},						// 0x5138de0b00b00008
		{"0x51367bb900b00002","481"},						// 0x51367bb900b00002
		{"0x5138ddf600b00006","497"},						// 0x5138ddf600b00006
		{"0x512bd78f001c0315","329"},						// 0x512bd78f001c0315
		{"0x5249fbb700b00000","575"},						// 0x5249fbb700b00000
		{"0x512bd78f001c038d","449"},						// 0x512bd78f001c038d
		{"0x5266ab1800b00001","612"},						// 0x5266ab1800b00001
		{"0x512bd78f001c0331","357"},						// 0x512bd78f001c0331
		{"0x5303bade00b00001","639"},						// 0x5303bade00b00001
		{"0x512bd78f001c0326","346"},						// 0x512bd78f001c0326
		{"0x512bd78f001c0333","359"},						// 0x512bd78f001c0333
		{"0x512bd78f001c0389","445"},						// 0x512bd78f001c0389
		{"0x5303c0c300b00004","642"},						// 0x5303c0c300b00004
		{"0x5303c12500b00005","643"},						// 0x5303c12500b00005
		{"0x5303c13c00b00006","644"},						// 0x5303c13c00b00006
		{"0x512bd78f001c031e","338"},						// 0x512bd78f001c031e
		{"0x5213bced00b00002","569"},						// 0x5213bced00b00002
		{"0x512bd78f001c032e","354"},						// 0x512bd78f001c032e
		{"0x51fc26b700b00003","549"},						// 0x51fc26b700b00003
		{"0x512bd78f001c038a","446"},						// 0x512bd78f001c038a
		{"0x5136292800b00005","467"},						// 0x5136292800b00005
		{"0x512bd78f001c0329","349"},						// 0x512bd78f001c0329
		{"0x5213bcf000b00003","570"},						// 0x5213bcf000b00003
		{"0x51375d5000b00001","490"},						// 0x51375d5000b00001
		{"0x512bd78f001c0330","356"},						// 0x512bd78f001c0330
		{"0x51fc267e00b00002","548"},						// 0x51fc267e00b00002
		{"0x51fc2e5b00b00006","552"},						// 0x51fc2e5b00b00006
		{"0x51fc2e4000b00005","551"},						// 0x51fc2e4000b00005
		{"0x512bd78f001c032a","350"},						// 0x512bd78f001c032a
		{"0x512bd78f001c032d","353"},						// 0x512bd78f001c032d
		{"0x512bd78f001c0336","362"},						// 0x512bd78f001c0336
		{"0x51fc2e8900b00007","553"},						// 0x51fc2e8900b00007
		{"0x512bd78f001c0321","341"},						// 0x512bd78f001c0321
		{"0x512bd78f001c0322","342"},						// 0x512bd78f001c0322
		{"0x512bd78f001c0323","343"},						// 0x512bd78f001c0323
		{"0x512bd78f001c038b","447"},						// 0x512bd78f001c038b
		{"0x512bd78f001c0325","345"},						// 0x512bd78f001c0325
		{"0x512bd78f001c031f","339"},						// 0x512bd78f001c031f
		{"0x5303c18700b00007","645"},						// 0x5303c18700b00007
		{"0x512bd78f001c0317","331"},						// 0x512bd78f001c0317
		{"0x512bd78f001c0316","330"},						// 0x512bd78f001c0316
		{"0x512bd78f001c0318","714"},						// 0x512bd78f001c0318
		{"0x512bd78f001c031b","335"},						// 0x512bd78f001c031b
		{"0x512bd78f001c031a","334"},						// 0x512bd78f001c031a
		{"0x512bd78f001c031c","715"},						// 0x512bd78f001c031c
		{"0x512bd78f001c032b","351"},						// 0x512bd78f001c032b
		{"0x5213bcf300b00004","571"},						// 0x5213bcf300b00004
		{"0x512bd78f001c0334","360"},						// 0x512bd78f001c0334
		{"0x53079a2200b00003","657"},						// 0x53079a2200b00003
		{"0x5213bccf00b00001","568"},						// 0x5213bccf00b00001
		{"0x512bd78f001c0327","347"},						// 0x512bd78f001c0327
		{"0x51fc25cf00b00001","547"},						// 0x51fc25cf00b00001
		{"0x524f284e00b00001","592"},						// 0x524f284e00b00001
		{"0x5303bb1300b00002","640"},						// 0x5303bb1300b00002
		{"0x512bd78f001c02e9","285"},						// 0x512bd78f001c02e9
		{"0x512bd78f001c02e2","278"},						// 0x512bd78f001c02e2
		{"0x512bd78f001c030d","321"},						// 0x512bd78f001c030d
		{"0x528a92f300b00003","632"},						// 0x528a92f300b00003
		{"0x512bd78f001c02dc","272"},						// 0x512bd78f001c02dc
		{"0x512bd78f001c02e0","276"},						// 0x512bd78f001c02e0
		{"0x512bd78f001c0303","710"},						// 0x512bd78f001c0303
		{"0x512bd78f001c0305","313"},						// 0x512bd78f001c0305
		{"0x512bd78f001c030c","320"},						// 0x512bd78f001c030c
		{"0x512bd78f001c02de","274"},						// 0x512bd78f001c02de
		{"0x512bd78f001c0310","595"},						// 0x512bd78f001c0310
		{"0x528a92e000b00001","630"},						// 0x528a92e000b00001
		{"0x530b6b0900b00001","678"},						// 0x530b6b0900b00001
		{"0x512bd78f001c02fc","707"},						// 0x512bd78f001c02fc
		{"0x5307d97f00b00010","674"},						// 0x5307d97f00b00010
		{"0x512bd78f001c02e7","283"},						// 0x512bd78f001c02e7
		{"0x512bd78f001c030f","323"},						// 0x512bd78f001c030f
		{"0x5307d69700b0000d","671"},						// 0x5307d69700b0000d
		{"0x528a92ea00b00002","631"},						// 0x528a92ea00b00002
		{"0x512bd78f001c02fd","708"},						// 0x512bd78f001c02fd
		{"0x512bd78f001c0337","363"},						// 0x512bd78f001c0337
		{"0x512bd78f001c0319","333"},						// 0x512bd78f001c0319
		{"0x525c3b5900b00005","605"},						// 0x525c3b5900b00005
		{"0x512bd78f001c0302","310"},						// 0x512bd78f001c0302
		{"0x512bd78f001c0304","312"},						// 0x512bd78f001c0304
		{"0x512bd78f001c030b","712"},						// 0x512bd78f001c030b
		{"0x524f2eb000b00000","593"},						// 0x524f2eb000b00000
		{"0x512bd78f001c02dd","273"},						// 0x512bd78f001c02dd
		{"0x530b685100b00000","677"},						// 0x530b685100b00000
		{"0x5272844100b00000","619"},						// 0x5272844100b00000
		{"0x512bd78f001c02ea","286"},						// 0x512bd78f001c02ea
		{"0x512bd78f001c030e","713"},						// 0x512bd78f001c030e
		{"0x5307c8d500b00000","658"},						// 0x5307c8d500b00000
		{"0x512bd78f001c02f0","292"},						// 0x512bd78f001c02f0
		{"0x527a7ae300b00018","627"},						// 0x527a7ae300b00018
		{"0x5213bc9100b00000","567"},						// 0x5213bc9100b00000
		{"0x5307d03000b00006","664"},						// 0x5307d03000b00006
		{"0x5307cb8400b00002","660"},						// 0x5307cb8400b00002
		{"0x530b70fe00b00004","681"},						// 0x530b70fe00b00004
		{"0x5307d05400b00007","665"},						// 0x5307d05400b00007
		{"0x5272845600b00001","620"},						// 0x5272845600b00001
		{"0x5307cbb300b00003","661"},						// 0x5307cbb300b00003
		{"0x524f2ec600b00001","594"},						// 0x524f2ec600b00001
		{"0x512bd78f001c02eb","287"},						// 0x512bd78f001c02eb
		{"0x53078ede00b00001","653"},						// 0x53078ede00b00001
		{"0x512bd78f001c0312","326"},						// 0x512bd78f001c0312
		{"0x530b711800b00005","682"},						// 0x530b711800b00005
		{"0x512bd78f001c035b","399"},						// 0x512bd78f001c035b
		{"0x524f39b600b00007","601"},						// 0x524f39b600b00007
		{"0x512bd78f001c034d","385"},						// 0x512bd78f001c034d
		{"0x512bd78f001c0353","391"},						// 0x512bd78f001c0353
		{"0x512bd78f001c02fb","303"},						// 0x512bd78f001c02fb
		{"0x512bd78f001c035d","401"},						// 0x512bd78f001c035d
		{"0x512bd78f001c0306","314"},						// 0x512bd78f001c0306
		{"0x524ee0d600b00000","585"},						// 0x524ee0d600b00000
		{"0x512bd78f001c0341","373"},						// 0x512bd78f001c0341
		{"0x512bd78f001c038e","450"},						// 0x512bd78f001c038e
		{"0x512bd78f001c0380","436"},						// 0x512bd78f001c0380
		{"0x53079a1300b00002","656"},						// 0x53079a1300b00002
		{"0x51ffba7100b00000","556"},						// 0x51ffba7100b00000
		{"0x512bd78f001c0386","442"},						// 0x512bd78f001c0386
		{"0x51fc389600b0000a","554"},						// 0x51fc389600b0000a
		{"0x512bd78f001c033f","371"},						// 0x512bd78f001c033f
		{"0x5385fd1700b00000","687"},						// 0x5385fd1700b00000
		{"0x512bd78f001c02d6","266"},						// 0x512bd78f001c02d6
		{"0x512bd78f001c02c8","252"},						// 0x512bd78f001c02c8
		{"0x512bd78f001c02d5","704"},						// 0x512bd78f001c02d5
		{"0x5244e09900800002","573"},						// 0x5244e09900800002
		{"0x512bd78f001c02bb","699"},						// 0x512bd78f001c02bb
		{"0x512bd78f001c02c0","702"},						// 0x512bd78f001c02c0
		{"0x512bd78f001c02bf","243"},						// 0x512bd78f001c02bf
		{"0x512bd78f001c02ca","254"},						// 0x512bd78f001c02ca
		{"0x512bd78f001c02d8","268"},						// 0x512bd78f001c02d8
		{"0x5244a49800800001","572"},						// 0x5244a49800800001
		{"0x512bd78f001c02c4","248"},						// 0x512bd78f001c02c4
		{"0x512bd78f001c02c2","246"},						// 0x512bd78f001c02c2
		{"0x512bd78f001c02d7","267"},						// 0x512bd78f001c02d7
		{"0x512bd78f001c02d2","262"},						// 0x512bd78f001c02d2
		{"0x512bd78f001c02c7","251"},						// 0x512bd78f001c02c7
		{"0x512bd78f001c02c1","245"},						// 0x512bd78f001c02c1
		{"0x512bd78f001c02d4","264"},						// 0x512bd78f001c02d4
		{"0x512bd78f001c02bc","700"},						// 0x512bd78f001c02bc
		{"0x512bd78f001c02c6","250"},						// 0x512bd78f001c02c6
		{"0x512bd78f001c02be","242"},						// 0x512bd78f001c02be
		{"0x512bd78f001c02cc","256"},						// 0x512bd78f001c02cc
		{"0x512bd78f001c02cb","255"},						// 0x512bd78f001c02cb
		{"0x512bd78f001c02d3","263"},						// 0x512bd78f001c02d3
		{"0x512bd78f001c02bd","701"},						// 0x512bd78f001c02bd
		{"0x512bd78f001c02d9","269"},						// 0x512bd78f001c02d9
		{"0x512bd78f001c02b9","697"},						// 0x512bd78f001c02b9
		{"0x512bd78f001c02c3","247"},						// 0x512bd78f001c02c3
		{"0x512bd78f001c02c5","703"},						// 0x512bd78f001c02c5
		{"0x512bd78f001c02ba","698"},						// 0x512bd78f001c02ba
		{"0x512bd78f001c02d1","261"},						// 0x512bd78f001c02d1
		{"0x512bd78f001c02cd","257"},						// 0x512bd78f001c02cd
		{"0x512bd78f001c02cf","259"},						// 0x512bd78f001c02cf
		{"0x513ba57a00b00000","513"},						// 0x513ba57a00b00000
		{"0x516eb18500b00003","523"},						// 0x516eb18500b00003
		{"0x512bd78f001c02ce","258"},						// 0x512bd78f001c02ce
		{"0x512bd78f001c02d0","260"},						// 0x512bd78f001c02d0
		{"0x5249e85800b00001","574"},						// 0x5249e85800b00001
		{"0x5136395a00b00002","470"},						// 0x5136395a00b00002
		{"0x513638f600b00001","469"},						// 0x513638f600b00001
		{"0x513693fe00b00000","488"},						// 0x513693fe00b00000
		{"0x5136375300b00000","468"},						// 0x5136375300b00000
		{"0x518bb81600b00000","526"},						// 0x518bb81600b00000
		{"0x525c3f7900b00000","607"},						// 0x525c3f7900b00000
		{"0x524f284400b00000","591"},						// 0x524f284400b00000
		{"0x520a649300b00000","562"},						// 0x520a649300b00000
		{"0x512bd78f001c02e3","279"},						// 0x512bd78f001c02e3
		{"0x51368c6500b00005","486"},						// 0x51368c6500b00005
		{"0x513688a200b00000","482"},						// 0x513688a200b00000
		{"0x51368a2b00b00003","484"},						// 0x51368a2b00b00003
		{"0x513bac2b00b00001","516"},						// 0x513bac2b00b00001
		{"0x513bac1d00b00000","515"},						// 0x513bac1d00b00000
		{"0x51367bb200b00001","480"},						// 0x51367bb200b00001
		{"0x5138e0c000b0000d","502"},						// 0x5138e0c000b0000d
		{"0x5138e0b800b0000c","501"},						// 0x5138e0b800b0000c
		{"0x512bd78f001c0357","395"},						// 0x512bd78f001c0357
		{"0x512bd78f001c02ee","290"},						// 0x512bd78f001c02ee
		{"0x53078ebe00b00000","652"},						// 0x53078ebe00b00000
		{"0x52d9a95c00b00000","633"},						// 0x52d9a95c00b00000
		{"0x534845c500b00000","685"},						// 0x534845c500b00000
		{"0x512bd78f001c0382","438"},						// 0x512bd78f001c0382
		{"0x512bd78f001c0311","325"},						// 0x512bd78f001c0311
		{"0x5136255e00b00000","463"},						// 0x5136255e00b00000
		{"0x512bd78f001c0349","381"},						// 0x512bd78f001c0349
		{"0x524ee90900b00004","589"},						// 0x524ee90900b00004
		{"0x512bd78f001c0276","716"},						// 0x512bd78f001c0276
		{"0x512bd78f001c0278","718"},						// 0x512bd78f001c0278
		{"0x512bd78f001c0279","719"},						// 0x512bd78f001c0279
		{"0x51b63b6300b90000","720"},						// 0x51b63b6300b90000
		{"0x512bd78f001c0277","717"},						// 0x512bd78f001c0277
		{"0x52e6d78500b00000","721"},						// 0x52e6d78500b00000
		{"0x512bd78f001c03f1","729"},						// 0x512bd78f001c03f1
		{"0x512bd78f001c03ea","722"},						// 0x512bd78f001c03ea
		{"0x512bd78f001c03fa","738"},						// 0x512bd78f001c03fa
		{"0x512bd78f001c03ee","726"},						// 0x512bd78f001c03ee
		{"0x512bd78f001c03f3","731"},						// 0x512bd78f001c03f3
		{"0x512bd78f001c03eb","723"},						// 0x512bd78f001c03eb
		{"0x512bd78f001c03f4","732"},						// 0x512bd78f001c03f4
		{"0x512bd78f001c03ed","725"},						// 0x512bd78f001c03ed
		{"0x512bd78f001c03f2","730"},						// 0x512bd78f001c03f2
		{"0x512bd78f001c03f6","734"},						// 0x512bd78f001c03f6
		{"0x512bd78f001c03f8","736"},						// 0x512bd78f001c03f8
		{"0x512bd78f001c03f9","737"},						// 0x512bd78f001c03f9
		{"0x512bd78f001c03ec","724"},						// 0x512bd78f001c03ec
		{"0x512bd78f001c03ef","727"},						// 0x512bd78f001c03ef
		{"0x512bd78f001c03f5","733"},						// 0x512bd78f001c03f5
		{"0x512bd78f001c03f0","728"},						// 0x512bd78f001c03f0
		{"0x512bd78f001c03f7","735"},						// 0x512bd78f001c03f7
		{"0x512bd78f001c0397","746"},						// 0x512bd78f001c0397
		{"0x512bd78f001c0390","739"},						// 0x512bd78f001c0390
		{"0x512bd78f001c03a0","755"},						// 0x512bd78f001c03a0
		{"0x512bd78f001c0394","743"},						// 0x512bd78f001c0394
		{"0x512bd78f001c0399","748"},						// 0x512bd78f001c0399
		{"0x512bd78f001c0391","740"},						// 0x512bd78f001c0391
		{"0x512bd78f001c039a","749"},						// 0x512bd78f001c039a
		{"0x512bd78f001c0393","742"},						// 0x512bd78f001c0393
		{"0x512bd78f001c0398","747"},						// 0x512bd78f001c0398
		{"0x512bd78f001c039c","751"},						// 0x512bd78f001c039c
		{"0x512bd78f001c039e","753"},						// 0x512bd78f001c039e
		{"0x512bd78f001c039f","754"},						// 0x512bd78f001c039f
		{"0x512bd78f001c0392","741"},						// 0x512bd78f001c0392
		{"0x512bd78f001c0395","744"},						// 0x512bd78f001c0395
		{"0x512bd78f001c039b","750"},						// 0x512bd78f001c039b
		{"0x512bd78f001c0396","745"},						// 0x512bd78f001c0396
		{"0x512bd78f001c039d","752"},						// 0x512bd78f001c039d
		{"0x512bd78f001c03e4","964"},						// 0x512bd78f001c03e4
		{"0x512bd78f001c03e5","965"},						// 0x512bd78f001c03e5
		{"0x512bd78f001c03e6","966"},						// 0x512bd78f001c03e6
		{"0x512bd78f001c03e7","967"},						// 0x512bd78f001c03e7
		{"0x512bd78f001c03e8","968"},						// 0x512bd78f001c03e8
		{"0x512bd78f001c03de","959"},						// 0x512bd78f001c03de
		{"0x512bd78f001c03df","960"},						// 0x512bd78f001c03df
		{"0x512bd78f001c03e0","961"},						// 0x512bd78f001c03e0
		{"0x512bd78f001c03e1","962"},						// 0x512bd78f001c03e1
		{"0x512bd78f001c03e2","963"},						// 0x512bd78f001c03e2
		{"0x5136644f00b00003","987"},						// 0x5136644f00b00003
		{"0x51365f1300b00003","984"},						// 0x51365f1300b00003
		{"0x5138f32200b00017","1000"},						// 0x5138f32200b00017
		{"0x51368e7400b00007","990"},						// 0x51368e7400b00007
		{"0x51365f1500b00004","985"},						// 0x51365f1500b00004
		{"0x5138e13300b00010","997"},						// 0x5138e13300b00010
		{"0x5136644b00b00002","986"},						// 0x5136644b00b00002
		{"0x5138dce700b00005","994"},						// 0x5138dce700b00005
		{"0x5137c3e700b00002","992"},						// 0x5137c3e700b00002
		{"0x51368a1100b00002","989"},						// 0x51368a1100b00002
		{"0x5138e06000b0000b","996"},						// 0x5138e06000b0000b
		{"0x51364a07001c0000","983"},						// 0x51364a07001c0000
		{"0x5265a16700b00001","1004"},						// 0x5265a16700b00001
		{"0x5138f74000b0001a","1001"},						// 0x5138f74000b0001a
		{"0x513ba6da00b00002","1002"},						// 0x513ba6da00b00002
		{"0x5136645100b00004","988"},						// 0x5136645100b00004
		{"0x5138dce000b00004","993"},						// 0x5138dce000b00004
		{"0x5138f31b00b00016","999"},						// 0x5138f31b00b00016
		{"0x51368e7c00b00008","991"},						// 0x51368e7c00b00008
		{"0x5138e05b00b0000a","995"},						// 0x5138e05b00b0000a
		{"0x5138e13500b00011","998"},						// 0x5138e13500b00011
		{"0x513baee600b00002","1003"},						// 0x513baee600b00002
		{"0x512bd78f001c0017","950"},						// 0x512bd78f001c0017
		{"0x512bd78f001c0007","934"},						// 0x512bd78f001c0007
		{"0x512bd78f001c001b","954"},						// 0x512bd78f001c001b
		{"0x512bd78f001c000e","941"},						// 0x512bd78f001c000e
		{"0x512bd78f001c0018","951"},						// 0x512bd78f001c0018
		{"0x512bd78f001c0008","935"},						// 0x512bd78f001c0008
		{"0x512bd78f001c0006","933"},						// 0x512bd78f001c0006
		{"0x512bd78f001c000a","937"},						// 0x512bd78f001c000a
		{"0x512bd78f001c0014","947"},						// 0x512bd78f001c0014
		{"0x512bd78f001c0003","930"},						// 0x512bd78f001c0003
		{"0x512bd78f001c0016","949"},						// 0x512bd78f001c0016
		{"0x512bd78f001c001e","957"},						// 0x512bd78f001c001e
		{"0x512bd78f001c0012","945"},						// 0x512bd78f001c0012
		{"0x512bd78f001c0005","932"},						// 0x512bd78f001c0005
		{"0x512bd78f001c001d","956"},						// 0x512bd78f001c001d
		{"0x512bd78f001c001c","955"},						// 0x512bd78f001c001c
		{"0x512bd78f001c0019","952"},						// 0x512bd78f001c0019
		{"0x512bd78f001c000c","939"},						// 0x512bd78f001c000c
		{"0x512bd78f001c000b","938"},						// 0x512bd78f001c000b
		{"0x512bd78f001c001f","958"},						// 0x512bd78f001c001f
		{"0x512bd78f001c0015","948"},						// 0x512bd78f001c0015
		{"0x512bd78f001c001a","953"},						// 0x512bd78f001c001a
		{"0x512bd78f001c0001","928"},						// 0x512bd78f001c0001
		{"0x512bd78f001c000f","942"},						// 0x512bd78f001c000f
		{"0x512bd78f001c0009","936"},						// 0x512bd78f001c0009
		{"0x512bd78f001c0013","946"},						// 0x512bd78f001c0013
		{"0x512bd78f001c000d","940"},						// 0x512bd78f001c000d
		{"0x512bd78f001c0002","929"},						// 0x512bd78f001c0002
		{"0x512bd78f001c0011","944"},						// 0x512bd78f001c0011
		{"0x512bd78f001c0004","931"},						// 0x512bd78f001c0004
		{"0x512bd78f001c0000","927"},						// 0x512bd78f001c0000
		{"0x512bd78f001c0010","943"},						// 0x512bd78f001c0010
		{"0x51fbf05800b00023", "4727"},    //  "Bear_Falcon_GreenBrown"
		{"0x512bd78f001c0043", "4720"},    //  "Bear_Falcon_BlackBrown"
		{"0x512bd78f001c0044", "4721"},    //  "Bear_Falcon_BlackWhite"
		{"0x512bd78f001c0047", "4722"},    //  "Bear_Falcon_WhiteYellow"
		{"0x512bd78f001c0048", "4723"},    //  "Bear_Falcon_PinkWhite"
		{"0x5282929100b0000a", "4745"},    //  "Bear_Falcon_SkinBlue"
		{"0x528292a500b0000b", "4746"},    //  "Bear_Falcon_SkinPink"
		{"0x51fae52200b00002", "4653"},    //  "Eagle_Falcon_BlackRed"
		{"0x51fae56500b00003", "4654"},    //  "Eagle_Falcon_BlueYellow"
		{"0x512bd78f001c0045", "4630"},    //  "Eagle_Falcon_BlackBrown"
		{"0x512bd78f001c0046", "4631"},    //  "Eagle_Falcon_BlackWhite"
		{"0x512bd78f001c0049", "4724"},    //  "Eagle_Falcon_WhiteGrey"
		{"0x512bd78f001c004a", "4728"},    //  "Eagle_Falcon_YellowGrey"
		{"0x5269990d00b00001", "4687"},    //  "Eagle_Falcon_SkinPurple"
		{"0x5269992200b00002", "4688"},    //  "Eagle_Falcon_SkinPink"
		{"0x512bd78f001c002f", "4710"},    //  "Maldavian_Falcon_BlackRed"
		{"0x512bd78f001c0030", "4711"},    //  "Maldavian_Falcon_BlackWhite"
		{"0x512bd78f001c002b", "4706"},    //  "Maldavian_Falcon_BlackGreen"
		{"0x512bd78f001c002c", "4707"},    //  "Maldavian_Falcon_BlackOrange"
		{"0x512bd78f001c0031", "4610"},    //  "Maldavian_Falcon_BlueWhite"
		{"0x512bd78f001c0032", "4611"},    //  "Maldavian_Falcon_BrownGreen"
		{"0x51faec3600b00005", "4655"},    //  "Maldavian_Falcon_PurpleGreen"
		{"0x51faec5300b00006", "4656"},    //  "Maldavian_Falcon_RedYellow"
		{"0x512bd78f001c002d", "4708"},    //  "Maldavian_Falcon_BlackYellow"
		{"0x512bd78f001c002e", "4709"},    //  "Maldavian_Falcon_BlackYGreen"
		{"0x527c048e00b00002", "4743"},    //  "Maldavian_Falcon_SkinBlue"
		{"0x527c049a00b00003", "4744"},    //  "Maldavian_Falcon_SkinPink"
		{"0x51dc946b00b00003", "4737"},    //  "lovebird_Falcon_GreenBlue"
		{"0x512bd78f001c0035", "4614"},    //  "lovebird_Falcon_BlueGreen"
		{"0x512bd78f001c0036", "4615"},    //  "lovebird_Falcon_BlueRed"
		{"0x512bd78f001c0039", "4618"},    //  "lovebird_Falcon_GreenPurple"
		{"0x512bd78f001c003a", "4713"},    //  "lovebird_Falcon_GreenWhite"
		{"0x512bd78f001c0033", "4612"},    //  "lovebird_Falcon_BlackOrange"
		{"0x512bd78f001c0034", "4712"},    //  "lovebird_Falcon_blackWhite"
		{"0x51fbbeeb00b00009", "4657"},    //  "lovebird_Falcon_WhiteRed"
		{"0x51fbbefd00b0000a", "4658"},    //  "lovebird_Falcon_WhiteYellow"
		{"0x527c04b200b00004", "4692"},    //  "lovebird_Falcon_SkinBlue"
		{"0x527c04e700b00005", "4693"},    //  "lovebird_Falcon_SkinPurple"
		{"0x512bd78f001c0037", "4616"},    //  "lovebird_Falcon_BlackWhite"
		{"0x512bd78f001c0038", "4617"},    //  "lovebird_Falcon_BlueBrown"
		{"0x528292d500b0000c", "4747"},    //  "lovebird_Falcon_SkinPink"
		{"0x528292ed00b0000d", "4748"},    //  "lovebird_Falcon_SkinRed"
		{"0x524ed49a00b00001", "4674"},    //  "Cache_Falcon_SkinPurple"
		{"0x524ed4b600b00002", "4675"},    //  "Cache_Falcon_SkinYellow"
		{"0x512bd78f001c0041", "4718"},    //  "five color_Falcon_WhiteRed"
		{"0x512bd78f001c0042", "4719"},    //  "five color_Falcon_WhiteYellow"
		{"0x512bd78f001c003b", "4620"},    //  "five color_Falcon_orangeWhite"
		{"0x512bd78f001c003c", "4621"},    //  "five color_Falcon_purpleWhite"
		{"0x512bd78f001c003f", "4716"},    //  "five color_Falcon_GreenRed"
		{"0x512bd78f001c0040", "4717"},    //  "five color_Falcon_GreenWhite"
		{"0x512bd78f001c003d", "4714"},    //  "five color_Falcon_GreenBlue"
		{"0x512bd78f001c003e", "4715"},    //  "five color_Falcon_GreenPurple"
		{"0x51fbbf4c00b0000b", "4659"},    //  "five color_Falcon_SkinPurple"
		{"0x51fbbf7100b0000c", "4660"},    //  "five color_Falcon_StalkGreen"
		{"0x512bd78f001c004d", "4729"},    //  "five color_Falcon_WhiteGreen"
		{"0x512bd78f001c004e", "4730"},    //  "five color_Falcon_WhiteYellow"
		{"0x512bd78f001c004b", "4636"},    //  "five color_Falcon_WhitePink"
		{"0x512bd78f001c004c", "4637"},    //  "five color_Falcon_WhitePurple"
		{"0x528292f800b0000e", "4698"},    //  "five color_Falcon_SkinGreen"
		{"0x5282930800b0000f", "4699"},    //  "five color_Falcon_SkinPink"
		{"0x512bd78f001c004f", "4731"},    //  "Grey Falcon_Falcon_WhiteLimegreen"
		{"0x512bd78f001c0050", "4732"},    //  "Grey Falcon_Falcon_WhiteYellow"
		{"0x512bd78f001c0051", "4733"},    //  "Grey Falcon_Falcon_WhiteOrange"
		{"0x512bd78f001c0052", "4734"},    //  "Grey Falcon_Falcon_WhitePurple"
		{"0x5266dc5200b00001", "4738"},    //  "Grey Falcon_Falcon_SkinBlue"
		{"0x5266dc6a00b00002", "4739"},    //  "Grey Falcon_Falcon_SkinPink"
		{"0x52cf1f7b00b00007", "4749"},    //  "Vulture_Falcon_SkinPurple"
		{"0x52cf1f9200b00008", "4750"},    //  "Vulture_Falcon_SkinYellow"
		{"0x5269673e00b00001", "4741"},    //  "chenoo_Falcon_SkinGreen"
		{"0x5245b75800b00004", "4672"},    //  "chenoo_Falcon_SkinPink"
		{"0x5245b77100b00005", "4673"},    //  "chenoo_Falcon_SkinRed"
		{"0x52433b3a00b00001", "4669"},    //  "Any Bird_Falcon_SkinGreen"
		{"0x52420aa500b00000", "4664"},    //  "Any Bird_Falcon_SkinBlue"
		{"0x5267e88200b00001", "4684"},    //  "Gui_Falcon_SkinGreen"
		{"0x5267007e00b00001", "4682"},    //  "fowl_Falcon_SkinGreen"
		{"0x5267008900b00002", "4683"},    //  "fowl_Falcon_SkinPink"
		{"0x52cf1fa400b00009", "4751"},    //  "Crow_Falcon_SkinPurple"
		{"0x52cf1fc300b0000a", "4705"},    //  "Crow_Falcon_SkinYellow"
		{"0x525329ff00b00001", "4676"},    //  "Phoenix_Falcon_SkinGreen"
		{"0x52532a0f00b00002", "4677"},    //  "Phoenix_Falcon_SkinPink"
		{"0x52420ac500b00001", "4665"},    //  "Phoenix_Falcon_SkinBlue"
		{"0x52420aeb00b00002", "4666"},    //  "Phoenix_Falcon_SkinGreen"
		{"0x5267f39300b00003", "4740"},    //  "Phoenix_Falcon_SkinPink"
		{"0x52796f4100b00000", "4742"},    //  "Phoenix_Falcon_SkinRed"
		{"0x5245b19200b00001", "4670"},    //  "Tico_Falcon_SkinBlue"
		{"0x5245b1a500b00002", "4671"},    //  "Tico_Falcon_SkinPink"
		{"0x52420b0400b00003", "4667"},    //  "Tico_Falcon_SkinBlue"
		{"0x52420b1400b00004", "4668"},    //  "Tico_Falcon_SkinRed"
		{"0x525331fa00b00000", "4678"},    //  "Zenik_Falcon_SkinGreen"
		{"0x5253326900b00002", "4679"},    //  "Zenik_Falcon_SkinPink"
		{"0x5282936c00b00010", "4700"},    //  "Zenik_Falcon_SkinBlue"
		{"0x5282938200b00011", "4701"},    //  "Zenik_Falcon_SkinRed"
		{"0x512bd78f001c0057", "4648"},    //  "other_Falcon_BlackRed"
		{"0x512bd78f001c0058", "4649"},    //  "other_Falcon_BlackWhite"
		{"0x512bd78f001c0059", "4650"},    //  "other_Falcon_BlueYellow"
		{"0x512bd78f001c005a", "4651"},    //  "other_Falcon_BlackWhite"
		{"0x512bd78f001c0055", "4725"},    //  "other_Falcon_OliveGrey"
		{"0x512bd78f001c0056", "4726"},    //  "other_Falcon_OrangeYellow"
		{"0x512bd78f001c0053", "4735"},    //  "other_Falcon_GreyOrange"
		{"0x512bd78f001c0054", "4736"},    //  "other_Falcon_GreyPurple"
		{"0x51fbbf8600b0000d", "4661"},    //  "other_Falcon_StalkGreen"
		{"0x51fbbfaa00b0000e", "4662"},    //  "other_Falcon_StalkPurple"
		{"0x51c31b4800b00009", "5344"},    //  "Civil War_Falcon_BlackRed"
		{"0x51c31b7600b0000b", "5346"},    //  "Civil War_Falcon_BlackWhite"
		{"0x51c31b7500b0000a", "5345"},    //  "Civil War_Falcon_BlueYellow"
		{"0x51c31b7800b0000c", "5347"},    //  "Civil War_Falcon_RedBlue"
		{"0x51c31a8200b00008", "5343"},    //  "Civil War_Falcon_BlueWhite"
		{"0x5266a9df00b00000", "5460"},    //  "MachoFalcon"
		{"0x5266abbb00b00002", "5461"},    //  "666"
		{"0x5266b8df00b00003", "5462"},    //  "5x5"
		{"0x5266b8e600b00004", "5463"},    //  "2016"
		{"0x5266b8fe00b00006", "5465"},    //  "uSwitch"
		{"0x5266b90400b00007", "5466"},    //  "uTerran"
		{"0x5266b8f400b00005", "5464"},    //  "OhThree"
		{"0x5266b90f00b00008", "5467"},    //  "uGateway"
		{"0x5266b91c00b00009", "5468"},    //  "uPanel"
		{"0x512bd78f001c00b8", "4793"},    //  "Falcon Head"
		{"0x512bd78f001c00be", "4799"},    //  "Flap"
		{"0x512bd78f001c00bc", "4797"},    //  "Tiger_key"
		{"0x512bd78f001c00c6", "4807"},    //  "Polar_key"
		{"0x512bd78f001c00c3", "4804"},    //  "Snow_key"
		{"0x512bd78f001c00c5", "4806"},    //  "Red_key"
		{"0x512bd78f001c00bb", "4796"},    //  "Big_key"
		{"0x512bd78f001c00bf", "4800"},    //  "Swood_key"
		{"0x512bd78f001c00c4", "4805"},    //  "Round_key"
		{"0x512bd78f001c00ba", "4795"},    //  "Flat_key"
		{"0x512bd78f001c00c2", "4803"},    //  "Sand_key"
		{"0x512bd78f001c00bd", "4798"},    //  "Eagle_key"
		{"0x512bd78f001c00c0", "4801"},    //  "Drop_key"
		{"0x512bd78f001c00c1", "4802"},    //  "Pubic_key"
		{"0x512bd78f001c00b9", "4794"},    //  "Jaws_Key"
		{"0x51c31cab00b0000e", "5349"},    //  "Tail Feather"
		{"0x512bd78f001c00c7", "5516"},    //  "sand"
		{"0x512bd78f001c00ce", "5523"},    //  "round"
		{"0x512bd78f001c00cb", "5520"},    //  "jaws"
		{"0x512bd78f001c00d1", "5525"},    //  "tiger"
		{"0x512bd78f001c00ca", "5519"},    //  "flat"
		{"0x512bd78f001c00cf", "5524"},    //  "swoop"
		{"0x512bd78f001c00d0", "4817"},    //  "six color_Falcon_WhiteBlue"
		{"0x512bd78f001c00c8", "5517"},    //  "drop"
		{"0x512bd78f001c00cc", "5521"},    //  "polar"
		{"0x512bd78f001c00cd", "5522"},    //  "big"
		{"0x512bd78f001c00c9", "5518"},    //  "eagle"
		{"0x512bd78f001c00d2", "4819"},    //  "eight color_Falcon_WhiteBlue"
		{"0x512bd78f001c00d7", "4824"},    //  "two tone_Falcon_BlackPink"
		{"0x512bd78f001c00d5", "4822"},    //  "two tone_Falcon_BlackGreen"
		{"0x512bd78f001c00df", "5530"},    //  "swood"
		{"0x512bd78f001c00dc", "5527"},    //  "red"
		{"0x512bd78f001c00de", "5529"},    //  "snow"
		{"0x512bd78f001c00d4", "4821"},    //  "two tone_Falcon_BlackBlue"
		{"0x512bd78f001c00d8", "4825"},    //  "two tone_Falcon_BlackRed"
		{"0x512bd78f001c00dd", "5528"},    //  "styx"
		{"0x512bd78f001c00d3", "4820"},    //  "two tone_Falcon_BlackRed"
		{"0x512bd78f001c00db", "5526"},    //  "flap"
		{"0x512bd78f001c00d6", "4823"},    //  "two tone_Falcon_BlackGreen"
		{"0x512bd78f001c00d9", "4826"},    //  "two tone_Falcon_BlackPurple"
		{"0x512bd78f001c00da", "4827"},    //  "two tone_Falcon_BlackYellow"
		{"0x512bd78f001c00ec", "5533"},    //  "Brackets"
		{"0x512bd78f001c00ef", "5536"},    //  "Due Heart"
		{"0x512bd78f001c00ee", "5535"},    //  "comma key"
		{"0x512bd78f001c00f3", "5538"},    //  "Memo Wing"
		{"0x512bd78f001c00f0", "4849"},    //  "Best Feather_Falcon_BlackBlue"
		{"0x512bd78f001c00f1", "4850"},    //  "Best Friend_Falcon_redCoral"
		{"0x524de31700b00001", "5445"},    //  "Best Friend_Falcon_blackBlue"
		{"0x512bd78f001c00ed", "5534"},    //  "Colon and Semi Colon"
		{"0x524de2df00b00000", "5444"},    //  "Best Feather_Falcon_redCoral"
		{"0x512bd78f001c00f2", "5537"},    //  "Italic M"
		{"0x512bd78f001c00e0", "5531"},    //  "Centenial Man_Falcon_BlackBlue"
		{"0x512bd78f001c00e3", "4836"},    //  "Quasimodo_Falcon_BlackBlue"
		{"0x5237238300b00002", "5407"},    //  "Quasimodo_Falcon_redCoral"
		{"0x512bd78f001c00e1", "4834"},    //  "Delete_Falcon_BlackBlue"
		{"0x512bd78f001c00e2", "5532"},    //  "Waving Hand"
		{"0x512bd78f001c00e4", "4837"},    //  "Tim Tim_Falcon_BlackBlue"
		{"0x512bd78f001c00e6", "4839"},    //  "I and J_Falcon_BlackBlue"
		{"0x525c381500b00000", "5447"},    //  "I and J_Falcon_redCoral"
		{"0x525c382f00b00002", "5449"},    //  "Delete_Falcon_skyGray"
		{"0x525c385d00b00003", "5450"},    //  "Delete_Falcon_redCoral"
		{"0x512bd78f001c00e5", "4838"},    //  "placeholder_Falcon_redCoral"
		{"0x512bd78f001c00e7", "4840"},    //  "Centenial Man_Falcon_redCoral"
		{"0x525c38ab00b00004", "5451"},    //  "Centenial Man_Falcon_skyGray"
		{"0x525c381c00b00001", "5448"},    //  "Quasimodo_Falcon_skyGray"
		{"0x512bd78f001c00f4", "4853"},    //  "the heart_Falcon_BlackPurple"
		{"0x512bd78f001c00fa", "4859"},    //  "the heart_Falcon_PinkGold"
		{"0x512bd78f001c00f8", "4857"},    //  "the heart_Falcon_BluePurple"
		{"0x512bd78f001c00fd", "4862"},    //  "the heart_Falcon_GoldYellow"
		{"0x512bd78f001c0104", "4869"},    //  "the heart_Falcon_YelloRedgeGold"
		{"0x512bd78f001c0101", "4866"},    //  "the heart_Falcon_RedGold"
		{"0x512bd78f001c0103", "4868"},    //  "the heart_Falcon_YelloGold"
		{"0x512bd78f001c00f7", "4856"},    //  "the heart_Falcon_BluePink"
		{"0x512bd78f001c00fc", "4861"},    //  "the heart_Falcon_GoldRedChrom"
		{"0x512bd78f001c0102", "4867"},    //  "the heart_Falcon_YellowGreenGold"
		{"0x512bd78f001c00f6", "4855"},    //  "the heart_Falcon_BlackGold"
		{"0x512bd78f001c0100", "4865"},    //  "the heart_Falcon_YellowPurpleGold"
		{"0x512bd78f001c00f9", "4858"},    //  "the heart_Falcon_BluePurpleGold"
		{"0x512bd78f001c00fe", "4863"},    //  "the heart_Falcon_PurpleCoulus"
		{"0x512bd78f001c00ff", "4864"},    //  "the heart_Falcon_PurpleGold"
		{"0x512bd78f001c00fb", "4860"},    //  "the heart_Falcon_BluePurpleGoldRed"
		{"0x512bd78f001c00f5", "4854"},    //  "the heart_Falcon_BlackBoldGold"
		{"0x512bd78f001c0105", "5539"},    //  "Star and Moon_west"
		{"0x512bd78f001c010b", "4876"},    //  "Star and Moon_Falcon_YellowPurple"
		{"0x512bd78f001c0109", "5540"},    //  "Star and Moon_Falcon_YellowBlue"
		{"0x512bd78f001c0108", "4873"},    //  "Star and Moon_Falcon_WhitePurple"
		{"0x512bd78f001c010c", "4877"},    //  "Star and Moon_Falcon_YellowRed"
		{"0x512bd78f001c0107", "4872"},    //  "Star and Moon_Falcon_WhiteBlue"
		{"0x512bd78f001c010a", "4875"},    //  "Star and Moon_Falcon_YellowGreen"
		{"0x512bd78f001c0106", "4871"},    //  "Star and Moon_Falcon_WhiteCoral"
		{"0x512bd78f001c0110", "4881"},    //  "Star and Moon_Falcon_CoralYellow"
		{"0x512bd78f001c0111", "4882"},    //  "Star and Moon_Falcon_CoralPurple"
		{"0x512bd78f001c0117", "4888"},    //  "Star and Moon_Falcon_PurplePink"
		{"0x512bd78f001c0114", "4885"},    //  "Star and Moon_Falcon_stalkYellow"
		{"0x512bd78f001c010e", "4879"},    //  "Star and Moon_Falcon_BluePurple"
		{"0x512bd78f001c0112", "4883"},    //  "Star and Moon_filcon_CoralRed"
		{"0x512bd78f001c010d", "4878"},    //  "Star and Moon_filcon_BlueStalk"
		{"0x512bd78f001c0115", "4886"},    //  "Star and Moon_filcon_stalkPurple"
		{"0x512bd78f001c0116", "4887"},    //  "Star and Moon_filcon_stalkRed"
		{"0x512bd78f001c0113", "4884"},    //  "Star and Moon_filcon_PurpleYellow"
		{"0x512bd78f001c010f", "4880"},    //  "Star and Moon_filcon_redPurple"
		{"0x512bd78f001c0125", "4902"},    //  "Eye Key_falcon_GreyCoral"
		{"0x512bd78f001c011e", "4895"},    //  "Eye Key_falcon_BluePurple"
		{"0x512bd78f001c011c", "5544"},    //  "Eye Key_left"
		{"0x512bd78f001c0120", "4897"},    //  "Eye Key_falcon_GreenCoral"
		{"0x512bd78f001c0127", "4904"},    //  "Eye Key_falcon_PurpleCoral"
		{"0x512bd78f001c0124", "4901"},    //  "Eye Key_falcon_PinkCoral"
		{"0x512bd78f001c0126", "4903"},    //  "Eye Key_falcon_PinkStalk"
		{"0x512bd78f001c011b", "5543"},    //  "Eye Key_right"
		{"0x512bd78f001c011f", "4896"},    //  "Eye Key_falcon_BlueCoral"
		{"0x512bd78f001c011a", "5542"},    //  "Eye Key_box"
		{"0x512bd78f001c0123", "4900"},    //  "Eye Key_falcon_PinkGrey"
		{"0x512bd78f001c011d", "4894"},    //  "Eye Key_falcon_BlackCoral"
		{"0x512bd78f001c0118", "4889"},    //  "Eye Key_falcon_BlackBlue"
		{"0x512bd78f001c0121", "4898"},    //  "Eye Key_falcon_BlueGrey"
		{"0x512bd78f001c0122", "4899"},    //  "Eye Key_falcon_GreyGreen"
		{"0x512bd78f001c0119", "5541"},    //  "Eye Key_none"
		{"0x512bd78f001c0135", "4918"},    //  "A and Q_Falcon_GreyCoral"
		{"0x512bd78f001c012e", "4911"},    //  "A and Q_Falcon_CoralBlue"
		{"0x512bd78f001c012c", "4909"},    //  "A and Q_Falcon_CoralWhite"
		{"0x512bd78f001c0130", "4913"},    //  "A and Q_Falcon_BlueRed"
		{"0x512bd78f001c0136", "4919"},    //  "A and Q_Falcon_RedWhite"
		{"0x512bd78f001c0133", "4916"},    //  "A and Q_Falcon_PurpleGrey"
		{"0x512bd78f001c012b", "4908"},    //  "A and Q_Falcon_CoralRed"
		{"0x512bd78f001c012f", "4912"},    //  "A and Q_Falcon_CoralYellow"
		{"0x512bd78f001c0134", "4917"},    //  "A and Q_Falcon_RedGrey"
		{"0x512bd78f001c012a", "4907"},    //  "A and Q_Falcon_BlueWhite"
		{"0x512bd78f001c012d", "4910"},    //  "A and Q_Falcon_YellowRed"
		{"0x512bd78f001c0128", "4905"},    //  "A and Q_Falcon_Blue"
		{"0x512bd78f001c0131", "4914"},    //  "A and Q_Falcon_GreenPurple"
		{"0x512bd78f001c0132", "4915"},    //  "A and Q_Falcon_GreenYellow"
		{"0x512bd78f001c0129", "4906"},    //  "A and Q_Falcon_BlueYellow"
		{"0x512bd78f001c0139", "4922"},    //  "W and Y_Falcon_PurpleGreen"
		{"0x512bd78f001c013c", "4925"},    //  "W and Y_Falcon_RedGreen"
		{"0x512bd78f001c013a", "4923"},    //  "W and Y_Falcon_RedCoral"
		{"0x512bd78f001c013e", "4927"},    //  "W and Y_Falcon_YellowCoral"
		{"0x512bd78f001c0138", "4921"},    //  "W and Y_Falcon_PurpleGrey"
		{"0x512bd78f001c013b", "4924"},    //  "W and Y_Falcon_RedGrey"
		{"0x512bd78f001c0137", "4920"},    //  "W and Y_Falcon_PurpleGreen"
		{"0x512bd78f001c013d", "4926"},    //  "W and Y_Falcon_YellowCoral"
		{"0x512bd78f001c0141", "4930"},    //  "W and Y_Falcon_YellowPurple"
		{"0x5266b98e00b0000a", "5469"},    //  "ThunderFalcon"
		{"0x5266b99f00b0000b", "5470"},    //  "Thumbs Up"
		{"0x512bd78f001c0144", "4933"},    //  "Thumbs Up_Falcon_PurpleRed"
		{"0x5266b9c800b0000d", "5472"},    //  "Diamond Key"
		{"0x512bd78f001c0143", "4932"},    //  "Thumbs Up_Falcon_PurpleYellow"
		{"0x512bd78f001c0142", "4931"},    //  "Thumbs Up_Falcon_PurplePink"
		{"0x512bd78f001c0140", "4929"},    //  "Thumbs Up_Falcon_PurpleGreen"
		{"0x5266b9b000b0000c", "5471"},    //  "Thumbs Down"
		{"0x512bd78f001c014e", "4943"},    //  "Thumbs Down_Falcon_YellowRed"
		{"0x512bd78f001c014b", "4940"},    //  "Thumbs Down_Falcon_YellowGreen"
		{"0x512bd78f001c0149", "4938"},    //  "Thumbs Down_Falcon_YellowBlue"
		{"0x512bd78f001c0152", "4947"},    //  "Thumbs Down_Falcon_RedGrey"
		{"0x512bd78f001c014f", "4944"},    //  "Thumbs Down_Falcon_RedCoral"
		{"0x512bd78f001c0151", "4946"},    //  "Thumbs Down_Falcon_RedBlue"
		{"0x512bd78f001c0148", "4937"},    //  "Thumbs Down_Falcon_YellowBlack"
		{"0x512bd78f001c014c", "4941"},    //  "Thumbs Down_Falcon_YellowPurple"
		{"0x512bd78f001c0150", "4945"},    //  "Thumbs Down_Falcon_RedGreen"
		{"0x512bd78f001c0147", "4936"},    //  "Thumbs Down_Falcon_PurpleYellow"
		{"0x512bd78f001c014a", "4939"},    //  "Thumbs Down_Falcon_YellowgGrey"
		{"0x512bd78f001c0145", "4934"},    //  "Thumbs Down_Falcon_CoralBlue"
		{"0x512bd78f001c014d", "4942"},    //  "Thumbs Down_Falcon_YellowCoral"
		{"0x512bd78f001c0146", "4935"},    //  "Thumbs Down_Falcon_PurpleCoral"
		{"0x512bd78f001c0154", "4949"},    //  "Cab_Falcon_PurpleCoral"
		{"0x512bd78f001c0155", "4950"},    //  "Cab_Falcon_PurpleGreen"
		{"0x512bd78f001c0157", "4952"},    //  "Cab_Falcon_PurpleRed"
		{"0x512bd78f001c0153", "4948"},    //  "Cab_Falcon_PurpleBlue"
		{"0x512bd78f001c0158", "4953"},    //  "Cab_Falcon_PurpleYellow"
		{"0x512bd78f001c0156", "4951"},    //  "Cab_Falcon_PurpleGrey"
		{"0x512bd78f001c0166", "4967"},    //  "{}_Falcon_GreyYellow"
		{"0x512bd78f001c015f", "4960"},    //  "{}_Falcon_BlueCoral"
		{"0x512bd78f001c015d", "4958"},    //  "{}_Falcon_BlackYellow"
		{"0x512bd78f001c0163", "4964"},    //  "{}_Falcon_CoralYellow"
		{"0x512bd78f001c0165", "4966"},    //  "{}_Falcon_GreyPurple"
		{"0x512bd78f001c015c", "4957"},    //  "{}_Falcon_BlackRed"
		{"0x512bd78f001c0160", "4961"},    //  "{}_Falcon_CoralBlue"
		{"0x512bd78f001c0164", "4965"},    //  "{}_Falcon_CoralRed"
		{"0x512bd78f001c015b", "4956"},    //  "{}_Falcon_BlackBlue"
		{"0x512bd78f001c015e", "4959"},    //  "{}_Falcon_BlueGreen"
		{"0x512bd78f001c0159", "4954"},    //  "{}_Falcon_BlackCoral"
		{"0x512bd78f001c0161", "4962"},    //  "{}_Falcon_CoralGreen"
		{"0x512bd78f001c0162", "4963"},    //  "{}_Falcon_CoralPurple"
		{"0x512bd78f001c015a", "4955"},    //  "{}_Falcon_BlackGreen"
		{"0x512bd78f001c013f", "4928"},    //  "{}_Falcon_YellowBlack"
		{"0x524de11600b00009", "5443"},    //  "Arrow Left_Head"
		{"0x524ddf3700b00000", "5434"},    //  "Colon_Body"
		{"0x524ddf9700b00002", "5436"},    //  "{}_scratch"
		{"0x524ddfc800b00006", "5440"},    //  "{}_Body_Falcon_none"
		{"0x524ddfb500b00005", "5439"},    //  "{}_Body_Falcon_BlackPurple"
		{"0x524ddfa300b00003", "5437"},    //  "{}_Body_Falcon_BlackGreen"
		{"0x524ddf9500b00001", "5435"},    //  "Comma_Body"
		{"0x524de06400b00007", "5441"},    //  "{}_Body_Falcon_BlackRed"
		{"0x524de11000b00008", "5442"},    //  "Arrow Left_Body"
		{"0x524ddfae00b00004", "5438"},    //  "{}_Body_Falcon_BlackBlue"
		{"0x52445d8600b00000", "5420"},    //  "two tone_feet"
		{"0x52445e2900b00002", "5422"},    //  "{}_feet"
		{"0x52445e2b00b00003", "5423"},    //  "Tim Tim_feet"
		{"0x52445e3800b00004", "5424"},    //  "the heart_feet"
		{"0x52445e6c00b00008", "5428"},    //  "W and Y_feet"
		{"0x52445e4700b00006", "5426"},    //  "Star and Moon_feet"
		{"0x52445e7300b00009", "5429"},    //  "Eye Key_feet"
		{"0x52445e2000b00001", "5421"},    //  "A and Q_feet"
		{"0x52445e7a00b0000a", "5430"},    //  "Arrow Left_feet"
		{"0x52445e4d00b00007", "5427"},    //  "Comma_feet"
		{"0x52445e3f00b00005", "5425"},    //  "Eagle_key_feet"
		{"0x512bd78f001c0167", "4968"},    //  "three color_Falcon_BlackCoral"
		{"0x512bd78f001c016d", "4974"},    //  "three color_Falcon_BlackYellow"
		{"0x512bd78f001c016b", "4972"},    //  "three color_Falcon_CoralGreen"
		{"0x512bd78f001c0170", "4977"},    //  "three color_Falcon_CoralYellow"
		{"0x512bd78f001c0177", "4984"},    //  "three color_Falcon_PurpleRed"
		{"0x512bd78f001c0174", "4981"},    //  "three color_Falcon_PurpleBlue"
		{"0x512bd78f001c0176", "4983"},    //  "three color_Falcon_PurpleGrey"
		{"0x512bd78f001c016a", "4971"},    //  "three color_Falcon_CoralYellow"
		{"0x512bd78f001c016f", "4976"},    //  "three color_Falcon_GreenGrey"
		{"0x512bd78f001c0175", "4982"},    //  "three color_Falcon_PurpleGreen"
		{"0x512bd78f001c0169", "4970"},    //  "three color_Falcon_CoralPurple"
		{"0x512bd78f001c0173", "4980"},    //  "three color_Falcon_PurpleCoral"
		{"0x512bd78f001c016c", "4973"},    //  "three color_Falcon_GreenCoral"
		{"0x512bd78f001c0171", "4978"},    //  "three color_Falcon_GreenGrey"
		{"0x512bd78f001c0172", "4979"},    //  "three color_Falcon_GreenYellow"
		{"0x512bd78f001c016e", "4975"},    //  "three color_Falcon_GreenBlack"
		{"0x512bd78f001c0168", "4969"},    //  "three color_Falcon_CoralBlue"
		{"0x512bd78f001c0179", "4986"},    //  "four color_Falcon_BlackPurple"
		{"0x512bd78f001c017a", "4987"},    //  "four color_Falcon_BlackYellow"
		{"0x512bd78f001c017b", "4988"},    //  "four color_Falcon_BlackGreen"
		{"0x512bd78f001c017c", "4989"},    //  "four color_Falcon_BlackRed"
		{"0x512bd78f001c0178", "4985"},    //  "four color_Falcon_BlackBlue"
		{"0x512bd78f001c018c", "5005"},    //  "five color_Falcon_PurpleGrey"
		{"0x512bd78f001c0183", "4996"},    //  "five color_Falcon_PurpleCoral"
		{"0x512bd78f001c0181", "4994"},    //  "five color_Falcon_PurpleBlue"
		{"0x512bd78f001c0185", "4998"},    //  "five color_Falcon_PurpleGreen"
		{"0x512bd78f001c0189", "5002"},    //  "five color_Falcon_PurpleYellow"
		{"0x512bd78f001c018b", "5004"},    //  "five color_Falcon_PurpleRed"
		{"0x512bd78f001c0180", "4993"},    //  "five color_Falcon_PurpleBlack"
		{"0x512bd78f001c0184", "4997"},    //  "five color_Falcon_PurpleGrey"
		{"0x512bd78f001c018a", "5003"},    //  "five color_Falcon_PurplePink"
		{"0x512bd78f001c017f", "4992"},    //  "five color_Falcon_PurpleBlue"
		{"0x512bd78f001c0188", "5001"},    //  "five color_Falcon_PurpleYellow"
		{"0x512bd78f001c0182", "4995"},    //  "five color_Falcon_PurpleCoral"
		{"0x512bd78f001c017d", "4990"},    //  "five color_Falcon_PurpleBlack"
		{"0x512bd78f001c018d", "5006"},    //  "six color_Falcon_PurpleYellow"
		{"0x512bd78f001c0193", "5012"},    //  "six color_Falcon_purpleBlue"
		{"0x512bd78f001c0191", "5010"},    //  "six color_Falcon_PurpleBlue"
		{"0x512bd78f001c0195", "5014"},    //  "six color_Falcon_PurpleGrey"
		{"0x512bd78f001c019b", "5020"},    //  "six color_Falcon_PurpleRed"
		{"0x512bd78f001c0199", "5018"},    //  "six color_Falcon_PurpleGreen"
		{"0x512bd78f001c019a", "5019"},    //  "six color_Falcon_PurpleGrey"
		{"0x512bd78f001c0190", "5009"},    //  "six color_Falcon_PurpleGrey"
		{"0x512bd78f001c0194", "5013"},    //  "six color_Falcon_PurpleGreen"
		{"0x512bd78f001c0197", "5016"},    //  "six color_Falcon_PurpleYellow"
		{"0x512bd78f001c018e", "5007"},    //  "six color_Falcon_PurpleGreen"
		{"0x512bd78f001c0192", "5011"},    //  "six color_Falcon_PurpleBlue"
		{"0x512bd78f001c0196", "5015"},    //  "six color_Falcon_PurpleGrey"
		{"0x512bd78f001c0198", "5017"},    //  "six color_Falcon_PurpleYellow"
		{"0x512bd78f001c018f", "5008"},    //  "six color_Falcon_purpleBlue"
		{"0x512bd78f001c0186", "4999"},    //  "six color_Falcon_PurpleBlue"
		{"0x512bd78f001c0187", "5000"},    //  "six color_Falcon_PurpleYellow"
		{"0x512bd78f001c017e", "4991"},    //  "six color_Falcon_PurpleGreen"
		{"0x512bd78f001c019f", "5024"},    //  "seven color_Falcon_PurpleGrey"
		{"0x512bd78f001c01a2", "5027"},    //  "seven color_Falcon_purpleRed"
		{"0x512bd78f001c01a0", "5025"},    //  "seven color_Falcon_PurpleGreen"
		{"0x512bd78f001c01a3", "5028"},    //  "seven color_Falcon_PurpleYellow"
		{"0x512bd78f001c019d", "5022"},    //  "seven color_Falcon_PurpleBlue"
		{"0x512bd78f001c01a1", "5026"},    //  "seven color_Falcon_PurpleGrey"
		{"0x512bd78f001c019c", "5021"},    //  "seven color_Falcon_purpleBrown"
		{"0x512bd78f001c019e", "5023"},    //  "seven color_Falcon_PurpleBlue"
		{"0x5200297200b00004", "5367"},    //  "{}_Falcon_Body"
		{"0x5269774100b00001", "5474"},    //  "{}_Comma_Body"
		{"0x526977af00b00002", "5475"},    //  "{}_Colon_Body"
		{"0x526977c100b00004", "5477"},    //  "{}_Eagle_Body"
		{"0x526977b900b00003", "5476"},    //  "{}_Eye_Body"
		{"0x5269879a00b00000", "5486"},    //  "{}_EightColor_Body"
		{"0x526977ca00b00005", "5478"},    //  "{}_Flap_Body"
		{"0x526977d700b00006", "5479"},    //  "{}_FourColor_Body"
		{"0x526976d400b00000", "5473"},    //  "{}_A_Body"
		{"0x52697ccf00b00008", "5481"},    //  "{}_Jaws_Body"
		{"0x52697cc300b00007", "5480"},    //  "{}_Heart_Body"
		{"0x52697cde00b0000a", "5482"},    //  "{}_Key_Body"
		{"0x52697cec00b0000c", "5484"},    //  "{}_Sand_Body"
		{"0x52697ce600b0000b", "5483"},    //  "{}_Six_Body"
		{"0x52697cfe00b0000e", "5485"},    //  "{}_Swoop_Body"
		{"0x512bd78f001c01a4", "5029"},    //  "two color_Falcon_GreyBlue"
		{"0x512bd78f001c01a5", "5030"},    //  "two color_Falcon_OliveYellow"
		{"0x512bd78f001c023e", "5182"},    //  "Wish You Wings_Falcon_WhiteBlue"
		{"0x512bd78f001c023c", "5180"},    //  "Wish You Wings_Falcon_PurpleCoral"
		{"0x512bd78f001c023d", "5181"},    //  "Wish You Wings_Falcon_WhiteGreen"
		{"0x512bd78f001c023b", "5179"},    //  "Wish You Wings_Falcon_BlueWhite"
		{"0x512bd78f001c01a8", "5033"},    //  "two color_Falcon_PurpleCoral"
		{"0x512bd78f001c01a7", "5032"},    //  "two color_Falcon_CoralRed"
		{"0x512bd78f001c01a6", "5031"},    //  "two color_Falcon_CoralYellow"
		{"0x512bd78f001c01ac", "5037"},    //  "two color_Falcon_RedGrey"
		{"0x512bd78f001c0263", "5218"},    //  "{}_Falcon_PurpleBlack"
		{"0x512f9bce00b00000", "5251"},    //  "Blank falcon 14 segment_none"
		{"0x512bd78f001c01a9", "5034"},    //  "two color_Falcon_CoralGreen"
		{"0x512bd78f001c01ab", "5036"},    //  "two color_Falcon_RedBlue"
		{"0x512bd78f001c01aa", "5035"},    //  "two color_Falcon_RedGreen"
		{"0x520027bf00b00002", "5365"},    //  "evil_falcon_head_tipper"
		{"0x520131b300b00015", "5392"},    //  "evil_falcon_body_yellow"
		{"0x520131cf00b0001b", "5398"},    //  "evil_falcon_body_orange"
		{"0x520131cd00b0001a", "5397"},    //  "evil_falcon_body_red"
		{"0x520131cb00b00019", "5396"},    //  "evil_falcon_body_purple"
		{"0x520131ca00b00018", "5395"},    //  "evil_falcon_body_metal"
		{"0x520131c800b00017", "5394"},    //  "evil_falcon_body_gray"
		{"0x520131c500b00016", "5393"},    //  "evil_falcon_body_green"
		{"0x5200293200b00003", "5366"},    //  "cartoony_falcon_head_tipper"
		{"0x520130f600b0000e", "5385"},    //  "cartoony_falcon_body_yellow"
		{"0x5201310c00b00014", "5391"},    //  "cartoony_falcon_body_orange"
		{"0x5201310300b0000f", "5386"},    //  "cartoony_falcon_body_red"
		{"0x5201310600b00011", "5388"},    //  "cartoony_falcon_body_purple"
		{"0x5201310a00b00013", "5390"},    //  "cartoony_falcon_body_metal"
		{"0x5201310400b00010", "5387"},    //  "cartoony_falcon_body_gray"
		{"0x5201310800b00012", "5389"},    //  "cartoony_falcon_body_green"
		{"0x512bd78f001c0262", "5217"},    //  "manly_head_Tipper_none"
		{"0x51c380da00b00000", "5350"},    //  "manly_head_Tipper_none"
		{"0x51c386c500b00005", "5355"},    //  "manly_body_segment_3_yellow"
		{"0x51c386c400b00004", "5354"},    //  "manly_body_segment_2_yellow"
		{"0x51c386c200b00003", "5353"},    //  "manly_body_segment_1_yellow"
		{"0x51c386e100b00006", "5356"},    //  "manly_body_segment_4_yellow"
		{"0x51c3867900b00001", "5351"},    //  "manly_body_Piece_Yellow"
		{"0x51c386c100b00002", "5352"},    //  "manly_body_connect_yellow"
		{"0x512bd78f001c01b7", "5048"},    //  "wasp_Falcon_GreenYellow"
		{"0x512bd78f001c01b3", "5044"},    //  "wasp_Falcon_PurpleRed"
		{"0x512bd78f001c01b1", "5042"},    //  "wasp_Falcon_PurpleGreen"
		{"0x512bd78f001c01b6", "5047"},    //  "wasp_Falcon_PurpleYellow"
		{"0x512bd78f001c01bc", "5053"},    //  "wasp_Falcon_YellowRed"
		{"0x512bd78f001c01ba", "5051"},    //  "wasp_Falcon_YellowGreen"
		{"0x512bd78f001c01bb", "5052"},    //  "wasp_Falcon_YellowGrey"
		{"0x512bd78f001c01b0", "5041"},    //  "wasp_Falcon_PurpleCoral"
		{"0x512bd78f001c01b5", "5046"},    //  "wasp_Falcon_PurpleGrey"
		{"0x512bd78f001c01b8", "5049"},    //  "wasp_Falcon_RedCoral"
		{"0x512bd78f001c01ae", "5039"},    //  "wasp_Falcon_PurpleBlack"
		{"0x512bd78f001c01b2", "5043"},    //  "wasp_Falcon_PurpleGrey"
		{"0x512bd78f001c01ad", "5038"},    //  "wasp_Falcon_PurpleBlack"
		{"0x512bd78f001c01b9", "5050"},    //  "wasp_Falcon_PurpleBlue"
		{"0x512bd78f001c01b4", "5045"},    //  "wasp_Falcon_PurpleGreen"
		{"0x512bd78f001c01af", "5040"},    //  "wasp_Falcon_CoralGreen"
		{"0x512bd78f001c01bd", "5054"},    //  "wasp_Falcon_YellowGreen"
		{"0x5237200700b00001", "5406"},    //  "quasimodo_head_Tipper_none"
		{"0x52371f3c00b00000", "5405"},    //  "centenial_man_body_redCoral"
		{"0x523723b700b00003", "5408"},    //  "dob3_m_ramirez_body_redCoral"
		{"0x513f904e00b00003", "5283"},    //  "Craned Neck_Falcon_BlackBlue"
		{"0x512e2c5400b00000", "5220"},    //  "Craned Neck_head_Falcon_none"
		{"0x512bd78f001c0258", "5208"},    //  "Craned Neck_Falcon_BlueRed"
		{"0x512bd78f001c025d", "5213"},    //  "Craned Neck_Falcon_GreenWhite"
		{"0x513f906800b00005", "5285"},    //  "Craned Neck_Falcon_CoralWhite"
		{"0x513f902b00b00000", "5280"},    //  "Craned Neck_Falcon_BlackCoral"
		{"0x512bd78f001c0259", "5209"},    //  "Craned Neck_Falcon_BlueGreen"
		{"0x513f905b00b00004", "5284"},    //  "Craned Neck_Falcon_CoralRed"
		{"0x512bd78f001c025a", "5210"},    //  "Craned Neck_Falcon_BlueWhite"
		{"0x513f903f00b00002", "5282"},    //  "Craned Neck_Falcon_BlackWhite"
		{"0x513f923100b00000", "5288"},    //  "Craned Neck_Falcon_WhitePurple"
		{"0x512bd78f001c025b", "5211"},    //  "Craned Neck_Falcon_CoralBlue"
		{"0x512bd78f001c0257", "5207"},    //  "Craned Neck_Falcon_BlueCoral"
		{"0x513f91a800b00001", "5287"},    //  "Craned Neck_Falcon_BlueWhite"
		{"0x513f903800b00001", "5281"},    //  "Craned Neck_Falcon_BlackBlue"
		{"0x512bd78f001c025c", "5212"},    //  "Craned Neck_Falcon_CoralGreen"
		{"0x513f919900b00000", "5286"},    //  "Craned Neck_Falcon_BlueBlack"
		{"0x512bd78f001c01be", "5055"},    //  "Crest_Falcon_GreyOrange"
		{"0x512bd78f001c01c3", "5060"},    //  "Crest_Falcon_GreyYellow"
		{"0x512bd78f001c01c1", "5058"},    //  "Crest_Falcon_GreyOrange"
		{"0x512bd78f001c01c0", "5057"},    //  "Crest_Falcon_GreyGreen"
		{"0x512bd78f001c01c4", "5061"},    //  "Crest_Falcon_GreyPurple"
		{"0x512bd78f001c01c5", "5062"},    //  "Crest_Falcon_GreyRed"
		{"0x512bd78f001c01bf", "5056"},    //  "Crest_Falcon_GreyBlue"
		{"0x512bd78f001c01c2", "5059"},    //  "Crest_Falcon_GreyPurple"
		{"0x512bd78f001c01c6", "5063"},    //  "Crest_Falcon_YellowOrange"
		{"0x512bd78f001c0231", "5169"},    //  "Crest_head_Falcon_GreyYellow"
		{"0x512bd78f001c025e", "5214"},    //  "Crest_Falcon_GreyYellow"
		{"0x5244ae0500b00000", "5433"},    //  "Crest_left_Crest_right"
		{"0x512bd78f001c0233", "5171"},    //  "Crest_Falcon_GreyRed"
		{"0x512bd78f001c01c7", "5064"},    //  "Crest_Falcon_YellowPurple"
		{"0x512bd78f001c01d0", "5073"},    //  "Crest_Falcon_PurpleBlue"
		{"0x512bd78f001c01ce", "5071"},    //  "Crest_Falcon_PurpleGreen"
		{"0x512bd78f001c01cc", "5069"},    //  "Crest_Falcon_PurpleCoral"
		{"0x512bd78f001c01d2", "5075"},    //  "Crest_Falcon_PurpleRed"
		{"0x512bd78f001c01d8", "5081"},    //  "Crest_Falcon_PurpleYellow"
		{"0x512bd78f001c01d6", "5079"},    //  "Crest_Falcon_PurpleGreen"
		{"0x512bd78f001c01d7", "5080"},    //  "Crest_Falcon_PurpleYellow"
		{"0x512bd78f001c01cb", "5068"},    //  "Crest_Falcon_PurpleBlack"
		{"0x512bd78f001c01d4", "5077"},    //  "Crest_Falcon_PurpleCoral"
		{"0x512bd78f001c01c9", "5066"},    //  "Crest_Falcon_CoralBlue"
		{"0x512bd78f001c01d1", "5074"},    //  "Crest_Falcon_PurpleRed"
		{"0x512bd78f001c01cd", "5070"},    //  "Crest_Falcon_PurpleBlue"
		{"0x512bd78f001c01c8", "5065"},    //  "Crest_Falcon_YellowCoral"
		{"0x512bd78f001c01d3", "5076"},    //  "Crest_Falcon_PurpleBlue"
		{"0x512bd78f001c01d5", "5078"},    //  "Crest_Falcon_PurpleGrey"
		{"0x512bd78f001c01cf", "5072"},    //  "Crest_Falcon_PurpleBrown"
		{"0x512bd78f001c01ca", "5067"},    //  "Crest_Falcon_PurpleCoral"
		{"0x520029b700b00005", "5368"},    //  "someone_that_I_used_to_know_V47_tw_head_tipper"
		{"0x521e676200b00000", "5399"},    //  "falcon_shape_V40_legs_body_none"
		{"0x521e6cb500b00002", "5401"},    //  "falcon_shape_V40_legs_body_GreenCoral"
		{"0x521e6cab00b00001", "5400"},    //  "falcon_shape_V40_legs_body_BlackRed"
		{"0x521e6d1800b00004", "5403"},    //  "falcon_shape_V40_legs_body_YelloYello"
		{"0x521e6d5500b00005", "5404"},    //  "falcon_shape_V40_legs_body_YellowGreen"
		{"0x521e6cbb00b00003", "5402"},    //  "falcon_shape_V40_legs_body_GreenWhite"
		{"0x520118e500b00008", "5369"},    //  "falcon_shape_V41_legs_head_tipper"
		{"0x5201216900b0000c", "5383"},    //  "falcon_shape_V41_legs_torso_yellow"
		{"0x5201216500b0000a", "5381"},    //  "falcon_shape_V41_legs_torso_red"
		{"0x5201218d00b0000d", "5384"},    //  "falcon_shape_V41_legs_torso_orange"
		{"0x5201216400b00009", "5380"},    //  "falcon_shape_V41_legs_torso_purple"
		{"0x5201216100b00007", "5378"},    //  "falcon_shape_V41_legs_torso_metal"
		{"0x5201216700b0000b", "5382"},    //  "falcon_shape_V41_legs_torso_gray"
		{"0x5201216200b00008", "5379"},    //  "falcon_shape_V41_legs_torso_green"
		{"0x512bd78f001c01d9", "5082"},    //  "Crest_Falcon_YellowGrey"
		{"0x512e2cfa00b0000a", "5230"},    //  "the big dipper_Falcon_head_Head_none"
		{"0x512e2c9100b00002", "5222"},    //  "the big dipper_Falcon_head_BlackBlue"
		{"0x512e2b5b00b00000", "5219"},    //  "the big dipper_Falcon_head_body_none"
		{"0x512e2c8800b00001", "5221"},    //  "the big dipper_Falcon_head_CoralWhite"
		{"0x512e2ca700b00005", "5225"},    //  "the big dipper_Falcon_head_BlueWhite"
		{"0x512e2c9800b00003", "5223"},    //  "the big dipper_Falcon_head_BlackGreen"
		{"0x512e2ce600b00007", "5227"},    //  "the big dipper_Falcon_head_BlueRed"
		{"0x526688fe00b00002", "5454"},    //  "the big dipper_falcon_left_foot_left_OrangeCoral"
		{"0x512e2cac00b00006", "5226"},    //  "the big dipper_Falcon_head_CoralBlue"
		{"0x512e2cf500b00009", "5229"},    //  "the big dipper_Falcon_head_CoralGreen"
		{"0x512e2cee00b00008", "5228"},    //  "the big dipper_Falcon_head_CoralRed"
		{"0x526688d800b00000", "5452"},    //  "the big dipper_falcon_right_foot_right_BlueCoral"
		{"0x512e2f5700b0000d", "5232"},    //  "the big dipper_Falcon_head_RedCoral"
		{"0x512e2f8b00b00014", "5238"},    //  "the big dipper_Falcon_head_BlueYellow"
		{"0x512e2f7500b00011", "5235"},    //  "the big dipper_Falcon_head_YellowBlue"
		{"0x512e2f6900b0000f", "5233"},    //  "the big dipper_Falcon_head_WhiteBlue"
		{"0x512e2f8000b00012", "5236"},    //  "the big dipper_Falcon_head_RedBlue"
		{"0x512e2f8600b00013", "5237"},    //  "the big dipper_Falcon_head_RedGreen"
		{"0x512e2fdc00b00015", "5239"},    //  "the big dipper_Falcon_head_RedYellow"
		{"0x5266891400b00003", "5455"},    //  "the big dipper_falcon_left_foot_left_PurpleCoral"
		{"0x512e2ca100b00004", "5224"},    //  "the big dipper_Falcon_head_CoralWhite"
		{"0x512e2f6f00b00010", "5234"},    //  "the big dipper_Falcon_head_YellowCoral"
		{"0x512e2f4800b0000b", "5231"},    //  "ursa minor_Falcon_head_body_none"
		{"0x526688e900b00001", "5453"},    //  "the big dipper_falcon_right_foot_right_OrangeGreen"
		{"0x512bd78f001c01db", "5084"},    //  "Crest_Falcon_YellowPurple"
		{"0x512bd78f001c01da", "5083"},    //  "Crest_Falcon_YellowPurple"
		{"0x513e3a9300b00001", "5257"},    //  "ursa_Falcon_body_arm_left_BlackCoral"
		{"0x513e3bef00b00000", "5261"},    //  "ursa_Falcon_body_arm_left_CoralBlack"
		{"0x513e3a8a00b00000", "5256"},    //  "ursa_Falcon_body_arm_left_BlackBlue"
		{"0x513e3aa400b00002", "5258"},    //  "ursa_Falcon_body_arm_left_BlackGreen"
		{"0x513e3b0d00b00004", "5260"},    //  "ursa_Falcon_body_arm_left_BlueRed"
		{"0x5266892800b00004", "5456"},    //  "the big dipper_falcon_right_foot_right_PurpleCoral"
		{"0x513e3a3000b00000", "5255"},    //  "ursa_Falcon_body_arm_left_BlackBlue"
		{"0x513e3af200b00003", "5259"},    //  "ursa_Falcon_body_arm_left_BlackCoral"
		{"0x513e3d3700b00003", "5269"},    //  "ursa_Falcon_body_left_CoralBlack"
		{"0x512bd78f001c01dc", "5085"},    //  "Crest_Falcon_PurpleYellow"
		{"0x512bd78f001c01e1", "5090"},    //  "Crest_Falcon_GreyOrange"
		{"0x512bd78f001c01e4", "5093"},    //  "Crest_Falcon_PurpleBlue"
		{"0x512bd78f001c01e7", "5096"},    //  "Crest_Falcon_PurpleCoral"
		{"0x512bd78f001c01e2", "5091"},    //  "Crest_Falcon_PurpleGrey"
		{"0x512bd78f001c01e9", "5098"},    //  "Crest_Falcon_PurpleRed"
		{"0x512bd78f001c01e8", "5097"},    //  "Crest_Falcon_PurpleGreen"
		{"0x5266894700b00005", "5457"},    //  "the big dipper_falcon_left_foot_left_PurpleBlue"
		{"0x512bd78f001c01e6", "5095"},    //  "Crest_Falcon_PurpleBlue"
		{"0x512bd78f001c01e3", "5092"},    //  "Crest_Falcon_PurpleOrange"
		{"0x512bd78f001c01e0", "5089"},    //  "Crest_Falcon_PurpleGrey"
		{"0x512bd78f001c01e5", "5094"},    //  "Crest_Falcon_PurpleCoral"
		{"0x5266895900b00006", "5458"},    //  "the big dipper_falcon_left_foot_left_PinkBlue"
		{"0x512bd78f001c01de", "5087"},    //  "Crest_Falcon_CoralBlue"
		{"0x513e3c2a00b00004", "5265"},    //  "ursa_Falcon_body_left_BlueRed"
		{"0x512bd78f001c01dd", "5086"},    //  "Crest_Falcon_YellowBlue"
		{"0x513e3cf500b00002", "5268"},    //  "ursa_Falcon_body_left_CoralBlue"
		{"0x512bd78f001c01df", "5088"},    //  "Crest_Falcon_YellowCoral"
		{"0x513e3c2400b00003", "5264"},    //  "ursa_Falcon_body_left_BlueRed"
		{"0x513e3ce700b00001", "5267"},    //  "ursa_Falcon_body_left_BlueCoral"
		{"0x526689be00b00007", "5459"},    //  "the big dipper_falcon_left_foot_left_PurpleBlue"
		{"0x513e446b00b00000", "5270"},    //  "ursa_Falcon_body_left_CarnationOrange"
		{"0x513e3ccd00b00000", "5266"},    //  "ursa_Falcon_body_left_BlueCoral"
		{"0x513e3c1b00b00002", "5263"},    //  "ursa_Falcon_body_left_BlueCoral"
		{"0x513e3c1200b00001", "5262"},    //  "ursa_Falcon_body_left_BlueRed"
		{"0x52011cf100b00009", "5370"},    //  "falcon_modern_retrograde"
		{"0x5201204200b00002", "5373"},    //  "falcon_modern_retrograde"
		{"0x5201203c00b00000", "5371"},    //  "falcon_modern_direct"
		{"0x5201209a00b00006", "5377"},    //  "falcon_modern_retrograde"
		{"0x5201209700b00004", "5375"},    //  "falcon_modern_direct"
		{"0x5201209500b00003", "5374"},    //  "falcon_modern_retrograde"
		{"0x5201203e00b00001", "5372"},    //  "falcon_modern_direct"
		{"0x5201209900b00005", "5376"},    //  "falcon_modern_direct"
		{"0x512bd78f001c01eb", "5100"},    //  "Crest_Falcon_CoralBlue"
		{"0x51880e5400b00001", "5328"},    //  "singularit_battlefalcon_vk_left_vk_BlueBlack"
		{"0x51880e5900b00005", "5332"},    //  "singularit_battlefalcon_lz_left_lz_BlackCoral"
		{"0x51880e5800b00004", "5331"},    //  "singularit_battlefalcon_vk_left_vk_CoralGreen"
		{"0x51880e5500b00002", "5329"},    //  "singularit_battlefalcon_vk_left_vk_CoralBlack"
		{"0x51880e5600b00003", "5330"},    //  "singularit_battlefalcon_vk_left_vk_CoralGreen"
		{"0x51880e5200b00000", "5327"},    //  "singularit_battlefalcon_vk_left_vk_none"
		{"0x51880e5b00b00006", "5333"},    //  "singularit_battlefalcon_lz_left_lz_BlackCoral"
		{"0x512bd78f001c01ea", "5099"},    //  "Crest_Falcon_CoralGreen"
		{"0x51880e9200b00007", "5334"},    //  "singularit_battlefalcon_lz_left_lz_CoralBlue"
		{"0x512bd78f001c01ec", "5101"},    //  "Crest_Falcon_CoralPurple"
		{"0x51ed6c9300b00005", "5362"},    //  "wester_man_body_CoralPurple"
		{"0x51ed6c9100b00004", "5361"},    //  "wester_man_body_BlackRed"
		{"0x51ed6c8e00b00002", "5359"},    //  "wester_man_body_BlackWhite"
		{"0x51ed6cdd00b00006", "5363"},    //  "wester_man_body_PurpleWhite"
		{"0x51ed6c9000b00003", "5360"},    //  "wester_man_body_BlackYellow"
		{"0x51ed6c8c00b00001", "5358"},    //  "wester_man_body_BlackOrange"
		{"0x512bd78f001c01ed", "5102"},    //  "Crest_Falcon_CoralPurple"
		{"0x51ed6d2000b00007", "5364"},    //  "wester_man_body_YellowWhite"
		{"0x51ed6c8000b00000", "5357"},    //  "wester_man_body_BlackCoral"
		{"0x512e326700b00017", "5241"},    //  "microraptor_Falcon_head_Head_none"
		{"0x512e319200b00016", "5240"},    //  "microraptor_Falcon_head_n_body_none"
		{"0x513e469400b00006", "5277"},    //  "microraptor_Falcon_body_arm_Left_BlueWhite"
		{"0x513e469300b00005", "5276"},    //  "microraptor_Falcon_body_arm_Left_BlueBlackLeft"
		{"0x513e468e00b00002", "5273"},    //  "microraptor_Falcon_body_arm_Left_BlueBlack"
		{"0x513e469500b00007", "5278"},    //  "microraptor_Falcon_body_arm_Left_BlackRedBlue"
		{"0x512e327000b00018", "5242"},    //  "microraptor_Falcon_head_Head_none"
		{"0x513e467200b00000", "5271"},    //  "microraptor_Falcon_body_left_PurpleOrange"
		{"0x513e467500b00001", "5272"},    //  "microraptor_Falcon_body_left_BlueBlack"
		{"0x513e469000b00003", "5274"},    //  "microraptor_Falcon_body_left_BlackBlue"
		{"0x513e469200b00004", "5275"},    //  "microraptor_Falcon_body_left_BlueBlack"
		{"0x513e469700b00008", "5279"},    //  "microraptor_Falcon_body_left_PurpleOrange"
		{"0x512e333b00b0001b", "5245"},    //  "microraptor_Falcon_head_head_BluePurple"
		{"0x512e334300b0001f", "5249"},    //  "microraptor_Falcon_head_head_OrangePurple"
		{"0x512e334400b00020", "5250"},    //  "microraptor_Falcon_head_head_OrangePurple"
		{"0x512e333100b0001a", "5244"},    //  "microraptor_Falcon_head_head_BluePurple"
		{"0x513f92ee00b00009", "5297"},    //  "microraptor_Falcon_falcon_left_PurpleRed"
		{"0x512e333d00b0001c", "5246"},    //  "microraptor_Falcon_head_head_BluePurple"
		{"0x513f92de00b00007", "5295"},    //  "microraptor_Falcon_falcon_left_PurpleOrange"
		{"0x513f92be00b00003", "5291"},    //  "microraptor_Falcon_falcon_left_PurpleBlue"
		{"0x512e32c500b00019", "5243"},    //  "microraptor_Falcon_head_head_OrangePurple"
		{"0x513f92cf00b00005", "5293"},    //  "microraptor_Falcon_falcon_left_PurpleOrange"
		{"0x513f92d700b00006", "5294"},    //  "microraptor_Falcon_falcon_left_PurpleBlack"
		{"0x513f92b700b00002", "5290"},    //  "microraptor_Falcon_falcon_left_PurpleBlue"
		{"0x512e334000b0001e", "5248"},    //  "microraptor_Falcon_head_head_OrangePurple"
		{"0x513f92e500b00008", "5296"},    //  "microraptor_Falcon_falcon_left_PurpleRed"
		{"0x513f92c500b00004", "5292"},    //  "microraptor_Falcon_falcon_left_PurpleBlue"
		{"0x512e333e00b0001d", "5247"},    //  "microraptor_Falcon_head_head_BluePurple"
		{"0x513f92a500b00001", "5289"},    //  "microraptor_Falcon_falcon_left_PurpleOrange"
		{"0x512bd78f001c01ee", "5103"},    //  "Crest_Falcon_CoralPurple"
		{"0x512bd78f001c01ef", "5104"},    //  "Crest_Falcon_CoralPurple"
		{"0x512bd78f001c01f5", "5110"},    //  "Crest_Falcon_CoralPurple"
		{"0x512bd78f001c01f3", "5108"},    //  "Crest_Falcon_CoralGreen"
		{"0x512bd78f001c01f2", "5107"},    //  "Crest_Falcon_CoralRed"
		{"0x512bd78f001c01f7", "5112"},    //  "Crest_Falcon_CoralYellow"
		{"0x512bd78f001c01f6", "5111"},    //  "Crest_Falcon_CoralGreen"
		{"0x512bd78f001c01f0", "5105"},    //  "Crest_Falcon_CoralGreen"
		{"0x512bd78f001c01f4", "5109"},    //  "Crest_Falcon_CoralPurple"
		{"0x512bd78f001c01f1", "5106"},    //  "Crest_Falcon_CoralBlue"
		{"0x512bd78f001c01f8", "5113"},    //  "Crest_Falcon_CoralYellow"
		{"0x512bd78f001c01f9", "5114"},    //  "Crest_Falcon_CoralRed"
		{"0x512bd78f001c01fa", "5115"},    //  "Crest_Falcon_PurpleCoral"
		{"0x512bd78f001c0234", "5172"},    //  "Crest_head_Falcon_CoralPurple"
		{"0x512bd78f001c0200", "5121"},    //  "Crest_Falcon_CoralGreen"
		{"0x512bd78f001c01fe", "5119"},    //  "Crest_Falcon_CoralBlue"
		{"0x512bd78f001c01fc", "5117"},    //  "Crest_Falcon_CoralBlue"
		{"0x512bd78f001c0201", "5122"},    //  "Crest_Falcon_CoralRed"
		{"0x512bd78f001c01ff", "5120"},    //  "Crest_Falcon_CoralYellow"
		{"0x512bd78f001c01fd", "5118"},    //  "Crest_Falcon_CoralGreen"
		{"0x512bd78f001c01fb", "5116"},    //  "Crest_Falcon_CoralPurple"
		{"0x512bd78f001c00e9", "4842"},    //  "Best Friend_Falcon_BlackBlue"
		{"0x5327356300b00001", "5511"},    //  "west_body_blackPink"
		{"0x5327357900b00002", "5512"},    //  "west_body_yellowRed"
		{"0x512bd78f001c00ea", "4843"},    //  "Best Friend_Falcon_redCoral"
		{"0x5327358c00b00003", "5513"},    //  "west_body_blueRed"
		{"0x512bd78f001c00e8", "4841"},    //  "Best Feather_Falcon_redCoral"
		{"0x5327355000b00000", "5510"},    //  "west_body_blackBlue"
		{"0x532735ad00b00004", "5514"},    //  "west_body_blackYellow"
		{"0x512bd78f001c00eb", "4844"},    //  "Quasimodo_Falcon_BlackBlue"
		{"0x532735c300b00005", "5515"},    //  "west_body_blackYellow"
		{"0x52445f6000b0000b", "5431"},    //  "Quasimodo_feet"
		{"0x52445fab00b0000c", "5432"},    //  "Centenial Man_feet"
		{"0x512bd78f001c0249", "5193"},    //  "Quasimodo_Falcon_head_BlackBlue"
		{"0x512bd78f001c024b", "5195"},    //  "Centenial Man_Falcon_head_raven_BlackBlue"
		{"0x512bd78f001c024d", "5197"},    //  "Riddler_Falcon_head_buildings_BlackBlue"
		{"0x512bd78f001c024a", "5194"},    //  "Quasimodo_Falcon_head_raven_BlackBlue"
		{"0x512bd78f001c024c", "5196"},    //  "Centenial Man_Falcon_head_BlackBlue"
		{"0x52e9621000b00000", "5509"},    //  "new_trex_falcon_body_none"
		{"0x5277ed2000b00000", "5500"},    //  "born_to_run2016_saxophone_none"
		{"0x52781d2600b00002", "5502"},    //  "born_to_run2016_saxphonist_yellow_none"
		{"0x52781d1e00b00001", "5501"},    //  "born_to_run2016_saxphonist_blue_none"
		{"0x52d9ab9e00b00005", "5507"},    //  "born_to_hustle2016_money_sign_none"
		{"0x52d9abca00b00006", "5508"},    //  "born_to_hustle2016_winky_face_red_lips_none"
		{"0x52781d2d00b00003", "5503"},    //  "born_to_run2016_saxphonist_red_none"
		{"0x52781d3500b00004", "5504"},    //  "born_to_hustle2016_money_sign_none"
		{"0x512bd78f001c0260", "5215"},    //  "Riddler_Falcon_head_body_none"
		{"0x512bd78f001c0261", "5216"},    //  "Riddler_Falcon_head_buildings_skullDark"
		{"0x512bd78f001c0202", "5123"},    //  "Volcanic_Eruption_Falcon_head_body_none"
		{"0x512bd78f001c0203", "5124"},    //  "Volcanic_Eruption_Falcon_head_torso_none"
		{"0x512bd78f001c0204", "5125"},    //  "Volcanic_Eruption_Falcon_head_volcano_none"
		{"0x512bd78f001c0205", "5126"},    //  "Volcanic_Eruption_Falcon_head_volcano_wOrange"
		{"0x514c952e00b00005", "5303"},    //  "Steven_Universe_falcon_characters_steven"
		{"0x514c95ae00b00008", "5305"},    //  "Steven_Universe_falcon_characters_greg"
		{"0x514c952a00b00004", "5302"},    //  "Steven_Universe_falcon_characters_pudding"
		{"0x514c952700b00002", "5300"},    //  "Steven_Universe_falcon_bottom_GamG"
		{"0x514c952800b00003", "5301"},    //  "Steven_Universe_falcon_characters_bismuth"
		{"0x514c95b000b00009", "5306"},    //  "Steven_Universe_falcon_characters_lion"
		{"0x514c952600b00001", "5299"},    //  "Steven_Universe_falcon_bottom_PPKYGRBlue"
		{"0x514c953000b00006", "5304"},    //  "Steven_Universe_falcon_characters_mrsUniverse"
		{"0x514c952300b00000", "5298"},    //  "Steven_Universe_falcon_bottom_BPGOYYGreen"
		{"0x514c976500b0001c", "5325"},    //  "Steven_Universe_falcon_characters_pearl"
		{"0x512bd78f001c0238", "5176"},    //  "Steven_Universe_Falcon_head_BPKKSNone"
		{"0x514c977e00b0001d", "5326"},    //  "Steven_Universe_falcon_characters_pearl"
		{"0x512bd78f001c023a", "5178"},    //  "Steven_Universe_Falcon_head_BPPKSCoral"
		{"0x514c976200b0001a", "5323"},    //  "Steven_Universe_falcon_characters_lars"
		{"0x512bd78f001c0239", "5177"},    //  "Steven_Universe_Falcon_head_BPKKSSenga"
		{"0x514c976300b0001b", "5324"},    //  "Steven_Universe_falcon_characters_connie"
		{"0x512bd78f001c0207", "5127"},    //  "Steven_Universe_Falcon_head_head_horn_none_all_none"
		{"0x512bd78f001c020b", "5131"},    //  "Steven_Universe_Falcon_head_head_horn_none_all_GrayCoral"
		{"0x512bd78f001c0209", "5129"},    //  "Steven_Universe_Falcon_head_head_horn_none_all_PurpleBlack"
		{"0x512bd78f001c0208", "5128"},    //  "Steven_Universe_Falcon_head_head_horn_none_all_YellowGreen"
		{"0x512bd78f001c020d", "5133"},    //  "Steven_Universe_Falcon_head_head_horn_none_all_OrangePurple"
		{"0x512bd78f001c020c", "5132"},    //  "Steven_Universe_Falcon_head_head_horn_none_all_YellowPurple"
		{"0x512bd78f001c020a", "5130"},    //  "Steven_Universe_Falcon_head_head_horn_none_all_YellowYellow"
		{"0x512bd78f001c020f", "5135"},    //  "Steven_Universe_Falcon_head_head_horn_none_all_PurpleOrange"
		{"0x512bd78f001c0210", "5136"},    //  "Steven_Universe_Falcon_head_head_horn_none_all_PurplePink"
		{"0x512bd78f001c020e", "5134"},    //  "Steven_Universe_Falcon_head_head_horn_none_all_PurpleYellow"
		{"0x512bd78f001c0212", "5138"},    //  "Steven_Universe_Falcon_head_head_horn_none_all_StalkOrange"
		{"0x5254383000b00000", "5446"},    //  "x_gon_give_it_to_ya_vkBodyRed"
		{"0x512bd78f001c0213", "5139"},    //  "Steven_Universe_Falcon_head_head_horn_none_all_StalkStalk"
		{"0x513e376600b00001", "5253"},    //  "x_gon_give_it_to_ya_vkBodyOrangeLeft"
		{"0x512bd78f001c0211", "5137"},    //  "Steven_Universe_Falcon_head_head_horn_none_all_wPurple"
		{"0x513e373b00b00000", "5252"},    //  "x_gon_give_it_to_ya_head_falcon_head_1CarnationYello"
		{"0x512bd78f001c0214", "5140"},    //  "Steven_Universe_Falcon_head_head_horn_none_all_wPurplePink"
		{"0x513e379d00b00002", "5254"},    //  "x_gon_give_it_to_ya_head_falcon_head_1RedYello"
		{"0x512bd78f001c021f", "5151"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_GreenOrange"
		{"0x512bd78f001c021b", "5147"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_GreenPink"
		{"0x512bd78f001c0219", "5145"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_none"
		{"0x512bd78f001c0225", "5157"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_WhiteWhite"
		{"0x512bd78f001c0223", "5155"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_StalkStalk"
		{"0x512bd78f001c0224", "5156"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_StalkYellow"
		{"0x512bd78f001c0218", "5144"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_BluePurple"
		{"0x512bd78f001c021d", "5149"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_GreenYellow"
		{"0x512bd78f001c0221", "5153"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_PurpleStalk"
		{"0x512bd78f001c0216", "5142"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_GraySkin"
		{"0x512bd78f001c021e", "5150"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_GreenBlue"
		{"0x512bd78f001c021a", "5146"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_GreenPurple"
		{"0x512bd78f001c0215", "5141"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_BrownSkin"
		{"0x512bd78f001c0220", "5152"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_GreenYellow"
		{"0x512bd78f001c0222", "5154"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_SkinSkinb"
		{"0x512bd78f001c021c", "5148"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_GreenYellow"
		{"0x512bd78f001c0217", "5143"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_OrangeCoral"
		{"0x512bd78f001c0229", "5161"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_omePurple"
		{"0x512bd78f001c0226", "5158"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_gePurple"
		{"0x512bd78f001c0228", "5160"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_StalkWhite"
		{"0x512bd78f001c0227", "5159"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_StalkWhitTheWhit"
		{"0x512bd78f001c0232", "5170"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_RedGearStalk"
		{"0x512bd78f001c022a", "5162"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_None"
		{"0x514c965a00b00010", "5313"},    //  "Steven_Universe_falcon_Gems_Body_Zircon"
		{"0x514c965b00b00011", "5314"},    //  "Steven_Universe_falcon_Gems_Body_AllGems"
		{"0x514c965700b0000e", "5311"},    //  "Steven_Universe_falcon_Gems_Body_Ruby"
		{"0x514c965900b0000f", "5312"},    //  "Steven_Universe_falcon_Gems_Body_Topaz"
		{"0x514c965600b0000d", "5310"},    //  "Steven_Universe_falcon_Gems_Body_Sapphire"
		{"0x514c965200b0000c", "5309"},    //  "Steven_Universe_falcon_Gems_Body_Peridot"
		{"0x514c965000b0000b", "5308"},    //  "Steven_Universe_falcon_Gems_Body_Pearl"
		{"0x514c964f00b0000a", "5307"},    //  "Steven_Universe_falcon_Gems_Body_None"
		{"0x512bd78f001c022c", "5164"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_Fade"
		{"0x512bd78f001c022b", "5163"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_Cotton"
		{"0x512bd78f001c022d", "5165"},    //  "Steven_Universe_Falcon_head_middle_horn_none_all_Shadow"
		{"0x526adae300b00002", "5489"},    //  "uHatCap_head_tipper_none"
		{"0x526adb3f00b00003", "5490"},    //  "uHatCap_head_black"
		{"0x526adb4600b00004", "5491"},    //  "uHatCap_head_purple"
		{"0x526adbee00b00007", "5494"},    //  "uHatCap_head_neon"
		{"0x526adb5400b00006", "5493"},    //  "uHatCap_head_orange"
		{"0x526adb4d00b00005", "5492"},    //  "uHatCap_head_blue"
		{"0x526adac300b00001", "5488"},    //  "uHatCap_head_multiple"
		{"0x526accce00b00000", "5487"},    //  "uHatCap_head_red"
		{"0x512bd78f001c0240", "5184"},    //  "Wish You Wings_Falcon_head_feet_BlackBlue"
		{"0x512bd78f001c0242", "5186"},    //  "Wish You Wings_Falcon_head_feet_BlueWhite"
		{"0x512bd78f001c0245", "5189"},    //  "Wish You Wings_Falcon_head_feet_WhitePurple"
		{"0x512bd78f001c0241", "5185"},    //  "Wish You Wings_Falcon_head_feet_BlackWhite"
		{"0x512bd78f001c0244", "5188"},    //  "Wish You Wings_Falcon_head_feet_YellowBlue"
		{"0x512bd78f001c024f", "5199"},    //  "Wish You Wings_Falcon_head_wings_left_BlueWhite"
		{"0x512bd78f001c0251", "5201"},    //  "Wish You Wings_Falcon_head_wings_left_WhiteBlue"
		{"0x512bd78f001c0254", "5204"},    //  "Wish You Wings_Falcon_head_wings_left_PurpleYello"
		{"0x512bd78f001c0250", "5200"},    //  "Wish You Wings_Falcon_head_wings_left_CoralWhite"
		{"0x512bd78f001c0253", "5203"},    //  "Wish You Wings_Falcon_head_wings_left_WhiteGreen"
		{"0x512bd78f001c0256", "5206"},    //  "Wish You Wings_Falcon_head_wings_left_WhiteYellow"
		{"0x512bd78f001c0252", "5202"},    //  "Wish You Wings_Falcon_head_wings_left_WhiteCoral"
		{"0x512bd78f001c024e", "5198"},    //  "Wish You Wings_Falcon_head_wings_left_BlackYellow"
		{"0x512bd78f001c0255", "5205"},    //  "Wish You Wings_Falcon_head_wings_left_WhiteRed"
		{"0x512bd78f001c0247", "5191"},    //  "Wish You Wings_Falcon_head_wings_left_BlueBlack"
		{"0x512bd78f001c0243", "5187"},    //  "Wish You Wings_Falcon_head_wings_left_BlueBoldYellow"
		{"0x512bd78f001c023f", "5183"},    //  "Wish You Wings_Falcon_head_wings_left_BlackBlue"
		{"0x512bd78f001c0246", "5190"},    //  "Wish You Wings_Falcon_head_wings_left_WhiteBlue"
		{"0x512bd78f001c0248", "5192"},    //  "Wish You Wings_Falcon_head_wings_left_WhiteCoral"
		{"0x51c319a900b00007", "5342"},    //  "vk_new_falcon_high_mountain_takhang_body_whitesky"
		{"0x51c3190a00b00006", "5341"},    //  "vk_new_falcon_high_mountain_takhang_body_redgrey"
		{"0x512bd78f001c0235", "5173"},    //  "Wish You Wings_Falcon_head_body_none"
		{"0x51c3185c00b00003", "5338"},    //  "vk_new_falcon_high_mountain_takhang_body_blueeyes"
		{"0x512bd78f001c0236", "5174"},    //  "Wish You Wings_Falcon_head_body_OrangeCoral"
		{"0x51c3185d00b00004", "5339"},    //  "vk_new_falcon_high_mountain_takhang_body_brownCold"
		{"0x51c3185b00b00002", "5337"},    //  "vk_new_falcon_high_mountain_takhang_body_blackgrey"
		{"0x512bd78f001c0237", "5175"},    //  "Wish You Wings_Falcon_head_body_PurplePink"
		{"0x51c3185900b00001", "5336"},    //  "vk_new_falcon_high_mountain_takhang_body_blackcold"
		{"0x51c318ae00b00005", "5340"},    //  "vk_new_falcon_high_mountain_takhang_body_whitecold"
		{"0x51c3185800b00000", "5335"},    //  "vk_new_falcon_high_mountain_takhang_body_blackblue"
		{"0x512bd78f001c022e", "5166"},    //  "Steven_Universe_Falcon_head_wings_purple_none"
		{"0x514c96e600b00018", "5321"},    //  "Steven_Universe_falcon_centerLine_Topaz"
		{"0x514c96e700b00019", "5322"},    //  "Steven_Universe_falcon_centerLine_white"
		{"0x512bd78f001c0230", "5168"},    //  "Steven_Universe_Falcon_head_wings_black_none"
		{"0x514c96e400b00017", "5320"},    //  "Steven_Universe_falcon_centerLine_Ruby"
		{"0x514c96e300b00016", "5319"},    //  "Steven_Universe_falcon_centerLine_red"
		{"0x514c96e100b00015", "5318"},    //  "Steven_Universe_falcon_centerLine_Purple"
		{"0x514c96df00b00014", "5317"},    //  "Steven_Universe_falcon_centerLine_Peridot"
		{"0x514c96dd00b00013", "5316"},    //  "Steven_Universe_falcon_centerLine_Pearl"
		{"0x512bd78f001c022f", "5167"},    //  "Steven_Universe_Falcon_head_wings_black_none"
		{"0x514c96db00b00012", "5315"},    //  "Steven_Universe_falcon_centerLine_None!"
		{"0x523c862e00b00000", "5409"},    //  "quality_slots_falcon_bottom"
		{"0x523cac6b00b00007", "5416"},    //  "quality_slots_falcon_bottom"
		{"0x523cac2f00b00003", "5412"},    //  "quality_slots_falcon_bottom"
		{"0x523cac8900b0000a", "5419"},    //  "quality_slots_falcon_bottom"
		{"0x523cac3100b00004", "5413"},    //  "quality_slots_falcon_bottom"
		{"0x523cac7200b00008", "5417"},    //  "quality_slots_falcon_bottom"
		{"0x523cac7e00b00009", "5418"},    //  "quality_slots_falcon_bottom"
		{"0x523cac2600b00001", "5410"},    //  "quality_slots_falcon_bottom"
		{"0x523cac2800b00002", "5411"},    //  "quality_slots_falcon_bottom"
		{"0x523cac6200b00006", "5415"},    //  "quality_slots_falcon_bottom"
		{"0x523cac3500b00005", "5414"},    //  "quality_slots_falcon_bottom"
		{"0x51c31c2d00b0000d", "5348"},    //  "vk_new_falcon_high_mountain_butterland_tail"
		{"0x527035e300b00000", "5495"},    //  "urban_falcon_Tail2"
		{"0x527149de00b00002", "5497"},    //  "urban_falcon_Tail1"
		{"0x527149b500b00001", "5496"},    //  "urban_falcon_Sky"
		{"0x52d9ab5b00b00003", "5505"},    //  "urban_falcon_blob"
		{"0x52d9ab7400b00004", "5506"},    //  "urban_falcon_ground"
		{"0x527149f600b00003", "5498"},    //  "urban_falcon_falconstation_eye"
		{"0x52714a0100b00004", "5499"},    //  "urban_falcon_falconstation_pattern"
	};
	
}
