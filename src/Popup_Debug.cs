/*
 * Debug panel whose buttons send action strings to ButtonRelease. Those actions change the
 * day-cycle time multiplier, the player level, gems, stars and inventory, the free-energy and
 * debug flags, and the HUD silhouette switches. Start looks up an ads component and fills the
 * silhouette On/Off labels from HUDManager. UpdateUI reflects the free-energy flag and the current
 * multiplier on the toggle buttons. Every action is then passed on to the base Popup handler.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * Pop up for debugging integrations
 */
public class Popup_Debug : Popup
{
    //Buttons for the timer options.
    public Button buttonTime1X;
    public Button buttonTime15X;
    public Button buttonTime50X;
    public Button buttonTime5000X;
    public Button buttonFreeEnergy;
    public GameObject birthAnnoucementUI;
    public TextMesh newSaleSilText;
    public TextMesh allBreedingSilText;
    public TextMesh rareBreedingSilText;
    public TextMesh lastNormRareSilText;

    /// <summary>
    /// Set in Start only when a scene object with the looked-up name exists; otherwise it stays
    /// null.
    /// </summary>
    private SponsorPaySDK ads = null;

    public override void Start() {
        base.Start();

        GameObject adsPrefab = GameObject.Find("FyberSDK");
        if (adsPrefab != null)
        {
            ads = adsPrefab.GetComponent<SponsorPaySDK>();
        }

        // Each label is optional here, so Start checks it for null, whereas the silhouette actions
        // in ButtonRelease write to the labels without checks.
        if (newSaleSilText != null)
        {
            newSaleSilText.text = (HUDManager.instance.showNewSaleSilhouette)? "On" : "Off";
        }
        if (allBreedingSilText != null)
        {
            allBreedingSilText.text = (HUDManager.instance.showAllBreeingSilhouettes)? "On" : "Off";
        }
        if (rareBreedingSilText != null)
        {
            rareBreedingSilText.text = (HUDManager.instance.showOnlyRareSilhouettes)? "On" : "Off";
        }
        if (lastNormRareSilText != null)
        {
            // Starts Off whatever the HUDManager flags hold; only the LastNormRareBreeding action
            // sets it On.
            lastNormRareSilText.text = "Off";
        }
    }

    public override void Show() {
        base.Show();

        UpdateUI();
    }

    static public int questIdx = -1;
    static public Dictionary<int, string> quests;

    static public int newName = 1;

    public override void ButtonRelease(string inAction) {
        switch(inAction) {
        case "Time:1X":
            MonoSingleton<DayCycleManager>.instance.timeMultiplier = 1;
            break;
        case "Time:15X":
            MonoSingleton<DayCycleManager>.instance.timeMultiplier = 15;
            break;
        case "Time:50X":
            MonoSingleton<DayCycleManager>.instance.timeMultiplier = 50;
            break;
        case "Time:5000X":
            MonoSingleton<DayCycleManager>.instance.timeMultiplier = 5000;
            break;
        case "Tutorial:Skip":
            MonoSingleton<TutorialManager>.instance.TutorialSkipped();
            break;
        // Adds exactly the experience still missing for the next level's requirement. At 900 XP
        // with the next level requiring 1200, AddExperience receives 300. The level is capped at
        // 40, and the lookup needs levelDefs to have an entry at level + 1.
        case "Level:Plus":
            if( PlayerData.instance.level < 40 ){
                int levelXP = PlayerData.instance.levelDefs[PlayerData.instance.level + 1].requiredExperience - PlayerData.instance.experience;
                PlayerData.instance.AddExperience(levelXP, false);
            }
            break;

        // Sets experience directly to the previous level's requirement, then calls AddExperience
        // with 0. No XP is added, but the normal add path runs on the lowered total.
        case "Level:Minus":
            if( PlayerData.instance.level > 0 ){
                int levelXP = PlayerData.instance.levelDefs[PlayerData.instance.level - 1].requiredExperience;
                PlayerData.instance.experience = levelXP;
                PlayerData.instance.AddExperience(0, false);
            }
            break;


        case "Debug:On":
            MonoSingletonNoCreate<DebugManager>.instance.enableDebugOptions(true);
            break;
        case "Debug:Off":
            MonoSingletonNoCreate<DebugManager>.instance.enableDebugOptions(false);
            break;



        case "Cheat:GetRichQuick":
            PlayerData.instance.AddGems(100000, true);
            PlayerData.instance.AddStars(10000, true);
            break;
            
        case "Give:Gems":
            PlayerData.instance.AddGems(1000, true);
            break;
        case "Give:Stars":
            PlayerData.instance.AddStars(100, true);
            break;
	    // Flips the DebugManager flag; UpdateUI reads the same flag to press or release
	    // buttonFreeEnergy.
	    case "Cheat:FreeEnergy":
            MonoSingletonNoCreate<DebugManager>.instance.freeEnergy = !MonoSingletonNoCreate<DebugManager>.instance.freeEnergy;
            break;
        case "Give:Inventory":
            PlayerData.instance.GiveAllInventory();
            break;
            
        case "Ads:RewardVideo":
            Hide();
            break;
        // Activates the birth announcement UI before this popup hides.
        case "BirthAnnoucements":
            birthAnnoucementUI.SetActive(true);
            Hide();
            break;
        case "GamePause":
            break;
        case "NewSaleSil":
            HUDManager.instance.showNewSaleSilhouette = !HUDManager.instance.showNewSaleSilhouette;
            newSaleSilText.text = (HUDManager.instance.showNewSaleSilhouette)? "On" : "Off";
            break;
        // Toggling all-breeding silhouettes always clears the rare-only flag and sets the
        // last-normal-rare label Off. All three labels are rewritten so they stay consistent with
        // each other.
        case "AllBreeding":
            HUDManager.instance.showAllBreeingSilhouettes = !HUDManager.instance.showAllBreeingSilhouettes;
            HUDManager.instance.showOnlyRareSilhouettes = false;
            allBreedingSilText.text = (HUDManager.instance.showAllBreeingSilhouettes)? "On" : "Off";
            rareBreedingSilText.text = (HUDManager.instance.showOnlyRareSilhouettes)? "On" : "Off";
            lastNormRareSilText.text = "Off";
            break;
        // Rare-only forces all-breeding on and toggles only the rare-only flag.
        case "OnlyRareBreeding":
            HUDManager.instance.showAllBreeingSilhouettes = true;
            HUDManager.instance.showOnlyRareSilhouettes = !HUDManager.instance.showOnlyRareSilhouettes;
            allBreedingSilText.text = (HUDManager.instance.showAllBreeingSilhouettes)? "On" : "Off";
            rareBreedingSilText.text = (HUDManager.instance.showOnlyRareSilhouettes)? "On" : "Off";
            lastNormRareSilText.text = "Off";
            break;
        // Turns both HUD flags off and marks only the last-normal-rare label On.
        case "LastNormRareBreeding":
            HUDManager.instance.showAllBreeingSilhouettes = false;
            HUDManager.instance.showOnlyRareSilhouettes = false;
            allBreedingSilText.text = (HUDManager.instance.showAllBreeingSilhouettes)? "On" : "Off";
            rareBreedingSilText.text = (HUDManager.instance.showOnlyRareSilhouettes)? "On" : "Off";
            lastNormRareSilText.text = "On";
            break;
                        
        default:
            break;
        }
        // Runs after every case, including unrecognised actions and the ones that hide the popup.
        base.ButtonRelease(inAction);
    }





    
    public override void UpdateUI() {
         if( buttonFreeEnergy != null ){
             if(MonoSingletonNoCreate<DebugManager>.instance.freeEnergy){
                 buttonFreeEnergy.PressToggle();
             } else {
                 buttonFreeEnergy.DepressToggle();
             }
         }
         if( buttonTime1X != null ){
             // The float multiplier is truncated to an int. Only 1, 15, 50 and 5000 press a
             // button; any other value leaves the time buttons as they are. Only buttonTime1X is
             // null-checked before the others are used.
             switch((int)(MonoSingleton<DayCycleManager>.instance.timeMultiplier)){
                 case 1:
                     buttonTime1X.TouchPress();
                     break;
                 case 15:
                     buttonTime15X.TouchPress();
                     break;
                 case 50:
                     buttonTime50X.TouchPress();
                     break;
                 case 5000:
                     buttonTime5000X.TouchPress();
                     break;
             }
         }
    }
}
