/*
 * Holds the quest, player-quest and gift definitions loaded from CSV charts, finds them by their
 * string IDs, and drives quest progress. init loads the charts, preferring asset bundle text over
 * the linked TextAsset, and derives numeric IDs; initQuestDefs then gives each quest its guid and
 * runs the first RefreshActiveQuests. Each single-quest increment or decrement refreshes the
 * active set before and after changing progress, so unlocks by level or by a finished prerequisite
 * take effect at once. Completing the last required sub-quest completes its master quest. Lookups
 * share per-type dictionaries that only fill once the game is fully loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One row of the gift chart; the reward is named by whichever reference column is not "-1", the
/// string used here for every unset ID.
/// </summary>
[Serializable]
public class GiftDef : CSVReaderItemBase
{
    public string defName = "-1";
    public long longDefID = -1;
    public string defID = "-1";
    
    public string bunnyID = "-1";
    public string furnitureID = "-1";
    public string veggieID = "-1";

    public int giveStars = 0;
    public bool isStar = false;
    public bool isGems = false;
    public int giveGems = 0;
    public string description;
    
    public GiftDef()
    {
    }

    /// <summary>
    /// Reads one CSV row. longDefID is not set here but by QuestData.init after the whole chart is
    /// loaded, and the description is stored already localized.
    /// </summary>
    public override void LoadEntry()
    {
        defName = LoadString("DefName");
        defID = LoadString("DefID");
        furnitureID = LoadString("FurnitureIDRef");
        bunnyID = LoadString("BunnyIDRef");
        veggieID = LoadString("VeggieIDRef");
        giveStars = LoadInt("Stars");
        description = LocalizationData.instance.Get(LoadString("DescriptionLRef"));
    }
    
    /// <summary>
    /// Returns the first set reference in the order furniture, bunny, veggie, so a row filling both
    /// furnitureID and bunnyID yields the furniture ID; "-1" comes back when none is set.
    /// </summary>
    public string GetGiftID()
    {
        if (furnitureID != "-1")
            return furnitureID;
        
        if (bunnyID != "-1")
            return bunnyID;
            
        if (veggieID != "-1")
            return veggieID;
            
        return "-1";
    }
}

public class QuestData : MonoSingleton<QuestData>
{
    public TextAsset csvQuestChart;
    public TextAsset csvGiftChart;
    public TextAsset csvPlayerQuestsChart;

    /// <summary>
    /// Each array is a loaded chart and the dictionary after it a lookup cache keyed by defID over
    /// that array; with dontReloadCSVs set, the arrays keep whatever was serialized on the
    /// component.
    /// </summary>
    public QuestDef[] questDefs = new QuestDef[0];
    private Dictionary<string, QuestDef> questDefCache = new Dictionary<string, QuestDef>();
    
    public PlayerQuestDef[] playerQuestDefs = new PlayerQuestDef[0];
    private Dictionary<string, PlayerQuestDef> playerQuestDefCache = new Dictionary<string, PlayerQuestDef>();
    
    public GiftDef[] giftDefs = new GiftDef[0];
    private Dictionary<string, GiftDef> giftDefCache = new Dictionary<string, GiftDef>();
    
    /// <summary>
    /// Guards init so the charts load once; later calls only run the callback.
    /// </summary>
    bool initted = false;
    
    public QuestData()
    {
        
    }

    public void Start()
    {
    }

    public void init(Action callBack)
    {
        // The callback runs on every call, including repeats after the first load.
        if (!initted)
        {
            initted = true;
            //  If the debug manager is telling us not to overrwite changes we've made to the files, don't do it.
            if (!MonoSingletonNoCreate<DebugManager>.instance.dontReloadCSVs)
            {
                LoadCSVQuestChart();
                LoadCSVGiftChart();
                LoadCSVPlayerQuestChart();
            }
            
            // Emptied because entries cached before a reload would point at QuestDef objects from
            // the old array.
            questDefCache.Clear();
            
            foreach(QuestDef def in questDefs) {
                // Numeric IDs come from the hex defID strings and are filled here after loading,
                // since LoadEntry leaves longDefID at -1.
                def.longDefID = DefIDUtil.GetDefIDFromHexString(def.defID);
            }
            
            foreach(GiftDef def in giftDefs) {
                def.longDefID = DefIDUtil.GetDefIDFromHexString(def.defID);
            }
        }

        callBack.Invoke();
    }

    public void initQuestDefs(Action callBack)
    {
        // Init only acts on a quest's first call, so repeated runs keep existing guids; the
        // refresh then sets the starting active flags and HUD badge.
        foreach (QuestDef questDef in questDefs)
        {
            questDef.Init();
        }
        
        RefreshActiveQuests();
        
        callBack.Invoke();
    }
    
    // Returns true or false if a Quest with the specified ID is complete
    public bool IsQuestComplete(string inID)
    {
        // An unknown ID also writes a log line from the lookup before this returns false.
        QuestDef questDef = GetQuestDefWithDefID(inID);

        // If Quest with the ID couldn't be found, just
        // return false (not complete)
        if (questDef != null)
            return questDef.isCompleted;

        return false;
    }
    
    // Checks if quests need to be activated or if they should be complete
    public void RefreshActiveQuests()
    {
        // Counts quests that need the player's attention: finished fanfare quests not yet
        // collected plus active fanfare quests. Example: one completed uncollected fanfare quest
        // and two unlocked unfinished fanfare quests give a badge of 3.
        int badgeCount = 0;
        
        Popup_Quest_Items questPopup = (Popup_Quest_Items)HUDManager.instance.GetPopupPrefabWithName("Quest_Log");

        foreach (QuestDef questDef in questDefs)
        {
            // Only enabled top-level quests ("-1" means no master) are handled; sub-quests and
            // disabled quests keep their flags unchanged here.
            if (questDef.isSubQuest == "-1" &&
                questDef.isEnabled)
            {
                if (questDef.isCompleted)
                {
                    questDef.isActiveQuest = false;
                    
                    if (!questDef.isCollected && questDef.useFanfare)
                    {
                        badgeCount++;
                    }
                }
                else
                {
                    // A quest below the player's level is forced inactive even if it was active
                    // before.
                    if (PlayerData.instance.level >= questDef.requiredLevel)
                    {   
                        if (questDef.unlockedBy == "-1")
                        {
                            // The throb only fires on the change to active, while the badge counts
                            // every active fanfare quest on each refresh.
                            if (!questDef.isActiveQuest)
                            {
                                questDef.isActiveQuest = true;
                                
                                if (questDef.useFanfare)
                                {
                                    questPopup.EnableThrob();
                                }
                            }
                            
                            if (questDef.useFanfare)
                            {
                                badgeCount++;
                            }
                            
                            // Completes a quest whose CompleteQuest was deferred while inactive;
                            // isActiveQuest is already true, so CompleteQuest goes through instead
                            // of deferring again. The flag is cleared first so this happens once.
                            if (questDef.completeWhenUnlocked)
                            {
                                questDef.completeWhenUnlocked = false;
                                questDef.CompleteQuest();
                            }
                        }
                        else
                        {
                            // With a prerequisite, the quest activates only once that quest is
                            // completed; the level check above still applies first.
                            QuestDef unlockedByQuest = GetQuestDefWithDefID(questDef.unlockedBy);
    
                            if (unlockedByQuest != null)
                            {
                                if (unlockedByQuest.isCompleted)
                                {
                                    if (!questDef.isActiveQuest)
                                    {
                                        questDef.isActiveQuest = true;
                                        
                                        if (questDef.useFanfare)
                                        {
                                            questPopup.EnableThrob();
                                        }
                                    }
                                    
                                    if (questDef.useFanfare)
                                    {
                                        badgeCount++;
                                    }
                                    
                                    if (questDef.completeWhenUnlocked)
                                    {
                                        questDef.completeWhenUnlocked = false;
                                        questDef.CompleteQuest();
                                    }
                                }
                                else
                                {
                                    // Set inactive again if the prerequisite is not completed,
                                    // such as after it was reopened by a decrement.
                                    questDef.isActiveQuest = false;
                                }
                            }
                            else
                            {
                                // A missing prerequisite leaves the quest's active flag as it was.
                                Debug.LogError(questDef.defName + " Unlock From Quest ID " + questDef.unlockedBy + " is NULL");
                            }
                        }
                    }
                    else
                    {
                        questDef.isActiveQuest = false;
                    }
                }
            }
        }
        // The badge is pushed every refresh and reflects the whole quest list, not only what
        // changed since the last call.
        HUDManager.instance.SetQuestButtonBadge(badgeCount);
    }
    
    // Decrements a quest by any ID referenced within the passed inID string
    public void DecrementQuestWithID(string inID, int inGUID = -1)
    {
        if ((inID == "-1") || (inID == string.Empty))
            return;

        // '&' joins several IDs; each part is handled on its own with its own refreshes, so "A&B"
        // decrements A and then B.
        string[] arrayIDs = inID.Split('&');

        if (arrayIDs.Length > 0)
        {
            foreach(string arrID in arrayIDs)
            {
                DecrementSingleQuestWithID(arrID, inGUID); 
            }
        }
        else
        {
            DecrementSingleQuestWithID(inID, inGUID);
        }
    }

    // Decrements a single quest
    public void DecrementSingleQuestWithID(string inID, int inGUID = -1)
    {
        //  First refresh the current quests available.
        RefreshActiveQuests();
        
        QuestDef questDef = GetQuestDefWithDefID(inID);

        if (questDef == null)
        {
            Debug.LogError("Error decrementing NULL quest: " + inID);
            return;
        }
        
        QuestDef masterQuestDef = null;

        // For a sub-quest the gate is the master quest's active state, not the sub-quest's, since
        // RefreshActiveQuests only activates top-level quests.
        if (questDef.isSubQuest != "-1")
        {
            masterQuestDef = GetQuestDefWithDefID(questDef.isSubQuest);

            if (masterQuestDef == null)
            {
                Debug.LogError("Error decrementing quest: " + inID + " with NULL master quest: " + questDef.isSubQuest);
                return;    
            }

            if ((!masterQuestDef.isActiveQuest) && (!masterQuestDef.incrementWhenInactive))
            {
                return;
            }
        }
        else
        {
            // Block for quests that aren't active or don't increment if inactive
            if ((!questDef.isActiveQuest) && (!questDef.incrementWhenInactive))
            {
                return;
            }
        }

        // This is a global action, not one based on a List<int> of GUIDs
        if (inGUID == -1)
        {
            // Flat decrement, clamped so progress never drops below zero: progress 0 stays 0.
            questDef.progress--;

            if (questDef.progress < 0)
            {
                questDef.progress = 0;
            }
        }
        else
        {
            // GUID-based progress counts distinct items; removing a GUID not in the list only
            // logs.
            if (questDef.progressByGUID.Contains(inGUID))
            {
                questDef.progressByGUID.Remove(inGUID);
            }
            else
            {
                Debug.LogError("Attempted to remove GUID " + inGUID + " from quest " + questDef.defName + " when not in list");
            }
        }

        // Any decrement reopens a completed quest, whether or not it is now under
        // requiredQuantity; isCollected and the master quest are left alone, and the refresh below
        // reactivates it if its unlock conditions hold.
        if (questDef.isCompleted)
        {
            questDef.isCompleted = false;
        }
        
        RefreshActiveQuests();
    }
    
    public List<QuestDef> SplitQuestDefsFromString(string inID)
    {
        List<QuestDef> outQuestDefs = new List<QuestDef>();
        
        if ((inID == "-1") || (inID == string.Empty))
            return outQuestDefs;

        // Split always yields at least one element, so a single ID ends in the else branch;
        // unknown IDs add null entries to the list.
        string[] arrayIDs = inID.Split('&');

        if (arrayIDs.Length > 1)
        {
            foreach(string arrID in arrayIDs)
            {
                outQuestDefs.Add(GetQuestDefWithDefID(arrID));
            }
        }
        else
        {
            outQuestDefs.Add(GetQuestDefWithDefID(inID));
        }
        
        return outQuestDefs;
    }

    // inID must be the DefID of the Quest
    public void IncrementQuestWithID(string inID, int inCount = 1, int inGUID = -1)
    {
        if ((inID == "-1") || (inID == string.Empty))
            return;

        // Same '&' convention as DecrementQuestWithID: "A&B" increments A and B by inCount each.
        string[] arrayIDs = inID.Split('&');

        if (arrayIDs.Length > 1)
        {
            foreach(string arrID in arrayIDs)
            {
                IncrementSingleQuestWithID(arrID, inCount, inGUID); 
            }
        }
        else
        {
            IncrementSingleQuestWithID(inID, inCount, inGUID);
        }
    }
    
    // Increments a single quest. Can be fed with multiple quest ids using IncrementQuestWithID
    public void IncrementSingleQuestWithID(string inID, int inCount = 1, int inGUID = -1)
    {
        //  First refresh the current quests available.
        RefreshActiveQuests();

        QuestDef questDef = GetQuestDefWithDefID(inID);

        if (questDef == null)
        {
            Debug.LogError("Error incrementing NULL quest: " + inID);
            return;
        }

        QuestDef masterQuestDef = null;

        // Same activity gate as the decrement: a sub-quest counts only while its master is active
        // or set to increment when inactive.
        if (questDef.isSubQuest != "-1")
        {
            masterQuestDef = GetQuestDefWithDefID(questDef.isSubQuest);

            if (masterQuestDef == null)
            {
                Debug.LogError("Error incrementing quest: " + inID + " with NULL master quest: " + questDef.isSubQuest);
                return;    
            }

            if ((!masterQuestDef.isActiveQuest) && (!masterQuestDef.incrementWhenInactive))
            {
                return;
            }
        }
        else
        {
            // Block for quests that aren't active or don't increment if inactive
            if ((!questDef.isActiveQuest) && (!questDef.incrementWhenInactive))
            {
                return;
            }
        }

        //  Don't do anything if the quest is already completed.
        if (questDef.isCompleted)
            return;

        // -1 == Simple flat increment 
        if (inGUID == -1)
        {
            // Completed quests returned above, so progress stops growing once the quest is
            // complete.
            questDef.progress += inCount;
        }
        else
        {
            // A GUID already in the list adds nothing, so the same item counts once.
            if (questDef.progressByGUID.Contains(inGUID) == false)
            {
                questDef.progressByGUID.Add(inGUID);
            }
        }

        // Either counter can finish the quest. Example: requiredQuantity 3 with progress 2 and
        // inCount 1 gives 3 and completes; three distinct GUIDs do the same while progress stays
        // 0.
        if ((questDef.progress >= questDef.requiredQuantity) || 
            (questDef.progressByGUID.Count >= questDef.requiredQuantity))
        {
            // For an inactive top-level quest reached through incrementWhenInactive, CompleteQuest
            // only sets completeWhenUnlocked, so isCompleted stays false until a refresh activates
            // it.
            questDef.CompleteQuest();

            // After a sub-quest completes, the master completes only when every ID in its
            // requiredSubQuests is complete; the first open sub-quest stops the loop.
            if (masterQuestDef != null)
            {
                bool complete = true;

                foreach(string requiredQuest in masterQuestDef.requiredSubQuests)
                {
                    QuestDef subQuest = GetQuestDefWithDefID(requiredQuest);

                    if (!subQuest.isCompleted)
                    {
                        complete = false;
                        break;
                    }
                }

                if (complete)
                {
                    masterQuestDef.CompleteQuest();
                }
            }
        }

        // Refreshing after completion lets quests unlocked by this one activate straight away.
        RefreshActiveQuests();
    }

    // Returns a QuestDef with the matching ID in inID.
    // Returns null if no matching quest could be found based on the ID passed.
    public QuestDef GetQuestDefWithDefID(string inID)
    {
        //  First look for it in the cache
        if (questDefCache.ContainsKey(inID))
            return questDefCache[inID];

        //  If it's not in the cache, do the lookup.
        foreach(QuestDef questDef in questDefs)
        {
            // Linear scan on a cache miss. Results are cached only once
            // SceneControl.gameFullyLoaded is set, so lookups during loading always scan, and
            // misses are never cached, so an unknown ID scans and logs on every call.
            if (questDef.defID == inID)
            {
                // Cache the result for faster lookups in the future.
                if (SceneControl.gameFullyLoaded)
                {
                    questDefCache[inID] = questDef;
                }
                
                return questDef;
            }
        }
        
        Debug.Log ("ERROR: Cannot find QuestDef with ID: " + inID);
        return null;
    }
    
    // Returns a PlayerQuestDef with the matching ID in inID.
    // Returns null if no matching quest could be found based on the ID passed.
    public PlayerQuestDef GetPlayerQuestDefWithDefID(string inID)
    {
        //  First look for it in the cache
        if (playerQuestDefCache.ContainsKey(inID))
            return playerQuestDefCache[inID];

        //  If it's not in the cache, do the lookup.
        foreach(PlayerQuestDef questDef in playerQuestDefs)
        {
            // Same caching rule as GetQuestDefWithDefID, over playerQuestDefs.
            if (questDef.defID == inID)
            {
                // Cache the result for faster lookups in the future.
                if (SceneControl.gameFullyLoaded)
                {
                    playerQuestDefCache[inID] = questDef;
                }
                
                return questDef;
            }
        }
        
        Debug.Log ("ERROR: Cannot find PlayerQuestDef with ID: " + inID);
        return null;
    }
    
    
    // Returns a GiftDef with the matching ID in inID.
    // Returns null if no matching gift could be found based on the ID passed.
    public GiftDef GetGiftDefWithID(string inID)
    {
        //  First look for it in the cache
        if (giftDefCache.ContainsKey(inID))
            return giftDefCache[inID];

        //  If it's not in the cache, do the lookup.
        foreach(GiftDef giftDef in giftDefs)
        {
            // Same caching rule, over giftDefs; LoadCSVGiftChart empties this cache when the chart
            // reloads.
            if (giftDef.defID == inID)
            {
                //  Cache the result for faster lookups in the future.
                if (SceneControl.gameFullyLoaded)
                {
                    giftDefCache[inID] = giftDef;
                }
                    
                return giftDef;
            }
        }
 
        Debug.Log ("ERROR: Cannot find GiftDef with ID: " + inID);
        return null;
    }

    public void LoadCSVQuestChart()
    {
        Debug.Log("Load Quest CSV");
        // Try to load from AB first
        string abData = MonoSingleton<AssetBundleControl>.instance.GetCSVData("Quests");
        // Non-empty asset bundle text wins; csvQuestChart is only read when the bundle has no
        // Quests data.
        if (!string.IsNullOrEmpty(abData))
        {
             questDefs = CSVReader<QuestDef>.LoadCSV("Quests", abData).ToArray();
        }
        else
        {
             questDefs = CSVReader<QuestDef>.LoadCSV("Quests", csvQuestChart.text).ToArray();
        }
        
        // Checks every sub-quest's master reference after loading and only logs; a missing master
        // later makes increments and decrements of that sub-quest return early.
        foreach (QuestDef questDef in questDefs)
        {
            if (questDef.isSubQuest != "-1")
            {
                QuestDef masterQuestDef = GetQuestDefWithDefID(questDef.isSubQuest);
                if (masterQuestDef == null)
                {
                    Debug.LogError("SubQuest " + questDef.questName + " has NULL master quest: " + questDef.isSubQuest);
                }
            }
        }
    }
    
    public void LoadCSVGiftChart()
    {
        if (giftDefCache != null)
        {
            giftDefCache.Clear();
        }
        
        // Try to load from AB first
        string abData = MonoSingleton<AssetBundleControl>.instance.GetCSVData("GiftChart");
        if (!string.IsNullOrEmpty(abData))
        {
            giftDefs = CSVReader<GiftDef>.LoadCSV("GiftChart", abData).ToArray();
        }
        else
        {
            giftDefs = CSVReader<GiftDef>.LoadCSV("GiftChart", csvGiftChart.text).ToArray();
        }
    }
    
    public void LoadCSVPlayerQuestChart()
    {
        if (questDefCache != null)
        {
            questDefCache.Clear();
        }
        
        // Try to load from AB first
        string abData = MonoSingleton<AssetBundleControl>.instance.GetCSVData("PlayerQuestChart");
        // Same bundle-first order as the other charts, under the name PlayerQuestChart.
        if (!string.IsNullOrEmpty(abData))
        {
            playerQuestDefs = CSVReader<PlayerQuestDef>.LoadCSV("PlayerQuestChart", abData).ToArray();
        }
        else
        {
            playerQuestDefs = CSVReader<PlayerQuestDef>.LoadCSV("PlayerQuestChart", csvPlayerQuestsChart.text).ToArray();
        }
    }
    
    //  We've linked our account to Facebook, so let's update player quests
    public void CompleteFacebookLinkQuest()
    {
        // Increments the quest named by questID of every player quest flagged isFacebookLink,
        // through the '&'-aware IncrementQuestWithID.
        foreach(PlayerQuestDef questDef in MonoSingleton<QuestData>.instance.playerQuestDefs)
        {
            if (questDef.isFacebookLink)
            {
                MonoSingleton<QuestData>.instance.IncrementQuestWithID(questDef.questID);
            }
        }
    }
}
