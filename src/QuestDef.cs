/*
 * Defines one quest row and what happens when it finishes. LoadEntry fills the fields from the
 * chart, Init gives the quest its serializer and guid once, and CompleteQuest either defers an
 * inactive top-level quest through completeWhenUnlocked or marks it done and pays or announces the
 * reward. Top-level fanfare quests wait for CollectReward to mark them collected and queue the
 * completion popup; top-level quests without fanfare pay stars or gems and experience on the spot.
 * Both paths refresh the quest log and save quest state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class QuestDef : CSVReaderItemBase
{
    public bool initted = false;
    public string defName = "-1";
    public long longDefID = -1;
    public string defID = "-1";
    
    public DeltaRemoteSerializable<BVModels.QuestState> serializer;

    public bool isCompleted = false;
    public bool isCollected = false;
    /// <summary>
    /// Set when CompleteQuest runs on an inactive top-level quest; QuestData.RefreshActiveQuests
    /// completes the quest once it activates.
    /// </summary>
    public bool completeWhenUnlocked = false;

    public int guid = -1;
    public int priority = 1000;
    public bool useFanfare = true;
    public exAtlas iconAtlas = null;
    public string iconName = string.Empty;
    public float iconScale = 0.75f;
    public string iconFurnitureColorID = "-1";
    public string atlasName = string.Empty;
    /// <summary>
    /// Holds the master quest's defID, or "-1" for a top-level quest; the quest logic tests against
    /// "-1".
    /// </summary>
    public string isSubQuest = string.Empty;
    public string questName = string.Empty;
    public string questDescription = string.Empty;
    /// <summary>
    /// defIDs of the sub-quests that must all be complete before this master quest completes, read
    /// from an '&amp;'-joined column.
    /// </summary>
    public string[] requiredSubQuests = new string[0];  
    public int requiredQuantity = 1; 
    /// <summary>
    /// Flat counter, compared with requiredQuantity alongside the count of progressByGUID.
    /// </summary>
    public int progress = 0;  
    public List<int> progressByGUID = new List<int>();  
    public int giveGems = 0;  
    public string giveGift = "-1"; 
    public int giveStars = 0;  
    public int giveExp = 0;  
    public int requiredLevel = 0; 
    public string unlockedBy = "-1"; 
    public bool incrementWhenInactive = false;
    public bool isEnabled = false;
    public bool isActiveQuest = false;
    public CountType countType;
    public Dictionary<string, System.Type> backLinks = new Dictionary<string, System.Type>();
    
    public QuestDef()
    {
    }
  
    public override void LoadEntry()
    {
        defName = LoadString("DefName");
        defID = LoadString("DefID");
        isSubQuest = LoadString("SubGroupRef");
        string questNameLString = LoadString("NameLRef"); 
        questName = LocalizationData.instance.Get(questNameLString);
        questDescription = LocalizationData.instance.Get(LoadString("DescriptionLRef"));
        useFanfare = LoadBool("Fanfare");
        requiredQuantity = LoadInt("Quantity");
        giveGems = LoadInt("GemsEarned");
        giveStars = LoadInt("StarsEarned");
        giveExp = LoadInt("ExpEarned");
        giveGift = LoadString("GiftIDRef");
        iconName = LoadString("IconName");
        iconFurnitureColorID = LoadString("IconFurnitureColorIDRef");
        atlasName = LoadString("AtlasName");
        requiredLevel = LoadInt("Level");
        unlockedBy = LoadString("UnlockedByRef");
        incrementWhenInactive = LoadBool("IncrementWhenInactive");
        isEnabled = LoadBool("IsEnabled");
        countType = (CountType)LoadInt("QuestCountType");
        priority = LoadInt("Priority");

        // Split always gives at least one element, so a single ID becomes a one-item array.
        requiredSubQuests = LoadString("RequirementsRef").Split('&');
    }

    public void CompleteQuest()
    {
        Debug.Log(" Quest " + defName + " completed  fanfare=" + useFanfare + "  subQuest=" + isSubQuest + "  name=" + questName);
        
        // Defer completion if not active
        if (!isActiveQuest && isSubQuest == "-1")
        {
             completeWhenUnlocked = true;
             Debug.Log("Quest " + defName + " complete when unlocked");
             return;
        }

        // Sub-quests skip the deferral and complete even while inactive, since RefreshActiveQuests
        // only activates top-level quests.
        isCompleted = true;
        
        Popup_Quest_Items questPopup = (Popup_Quest_Items)HUDManager.instance.GetPopupPrefabWithName("Quest_Log");
        
        if (isSubQuest == "-1")
        {
            // Fanfare quests only throb the quest log here; the reward waits for CollectReward.
            if (useFanfare)
            {
               questPopup.EnableThrob();
            }
            else
            {
               // Stars take precedence: a quest with giveStars 2 and giveGems 5 pays only 2 stars;
               // with giveStars 0 it pays giveGems, even when that is 0.
               if (giveStars > 0)
               {
                   PlayerData.instance.AddStars(giveStars, true);
                   LoggingControl.logCurrencyAction(LogCurrencyType.Stars, giveStars, PlayerData.instance.stars, LogCurrencySourceType.GoalComplete, LogCurrencySourceId.None, defID);
               }
               else
               {
                   PlayerData.instance.AddGems(giveGems, true);
                   LoggingControl.logCurrencyAction(LogCurrencyType.Gems, giveGems, PlayerData.instance.gems, LogCurrencySourceType.GoalComplete, LogCurrencySourceId.None, defID);
               }

               PlayerData.instance.AddExperience(giveExp, true);
               
               LoggingControl.logGoalAction(defID);
               
               // Marked collected at once, so RefreshActiveQuests leaves it out of the badge
               // count.
               isCollected = true;
            }
            
            // The gift popup is queued for any top-level quest with a gift, fanfare or not; an
            // unknown gift ID yields a popup item with a null giftDef.
            if (giveGift != "-1")
            {
                SequentialPopupManager popupManager = MonoSingleton<SequentialPopupManager>.instance;
                
                SequentialPopupItem popupItem = new SequentialPopupItem();
                popupItem.seqType = SequentialPopupType.Gift;
                popupItem.giftDef = MonoSingleton<QuestData>.instance.GetGiftDefWithID(giveGift);
                
                popupManager.QueuePopupItem(popupItem); 
            }
        }
        
        // Runs for sub-quests too, so their completion is saved.
        questPopup.UpdateUI();
        QuestStateDataControl.instance.dataManager.saveData();
    }

    /// <summary>
    /// Marks collected and saves before queueing the completion popup, so the saved state already
    /// shows the reward as taken.
    /// </summary>
    public void CollectReward()
    {
        isCollected = true;
        
        QuestStateDataControl.instance.dataManager.saveData();
        
        Popup_Quest_Items questPopup = (Popup_Quest_Items)HUDManager.instance.GetPopupPrefabWithName("Quest_Log");
        questPopup.UpdateUI();
        
        SequentialPopupManager popupManager = MonoSingleton<SequentialPopupManager>.instance;
        SequentialPopupItem popupItem = new SequentialPopupItem();
        popupItem.seqType = SequentialPopupType.QuestComplete;
        popupItem.questDef = this;
        popupManager.QueuePopupItem(popupItem);
    }

    public void Init(int inGuid = -1)
    {
        if (!initted)
        {
            initted = true;
            
            serializer = new DeltaRemoteSerializable<BVModels.QuestState>(this);
    
            // Any inGuid below 1, including the default -1 and 0, requests a fresh guid; later
            // calls keep whatever guid the first call set.
            if (inGuid < 1)
            {
                guid = MonoSingletonNoCreate<NetworkControl>.instance.guidControl.requestGUID("normal");
            }
            else
            {
                guid = inGuid;
            }
        }
    }

    public void AddBackLink(string backLinkDefID, System.Type backLinkType)
    {
        // Dictionary.Add throws on a defID that is already linked.
        backLinks.Add(backLinkDefID, backLinkType);
    }
}
