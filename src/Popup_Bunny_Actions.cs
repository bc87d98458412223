/*
 * Shows the selected pet's card and handles its actions. The card shows name, species, energy,
 * level progress and species and habitat icons. The actions are renaming, species and habitat
 * descriptions, putting the pet away, and selling it after confirmation. Show first turns the
 * action buttons on or off based on the main tutorial, and then UpdateUI can turn the sell button
 * off again. Selling queues a yes/no dialog aimed at this popup, and its "Yes" and "No" answers
 * come back through ButtonRelease.
 */
using UnityEngine;

public class Popup_Bunny_Actions : Popup
{
    public exSprite iconBunny;
    public exSprite iconHabitat;
    public TextMesh energyLabel;
    public ProgressBar energyProgress;
    public TextMesh levelLabel;
    public ProgressBar levelProgress;
    public TextMesh descriptionLabel;
    public TextMesh speciesLabel;
    
    public Button putAwayButton;
    public Button sellButton;
    public Button descriptionButton;
    public TextureLoader iconLoader;
    public TextureLoader iconHabitatLoader;
    
    public override void UpdateUI()
    {
        // Nothing is drawn while the component is disabled or no pet is selected.
        if (!enabled)
        {
            return;
        }

        if (Zone.instance.selectedBunny == null)
        {
            return;
        }


        // Selling is blocked while the player owns two or fewer pets, and before the main
        // tutorial is done.
        if (Zone.instance.GetTotalOwnedBunnyCount() <= 2 || !MonoSingleton<TutorialManager>.instance.IsMainTutorialCompleted())
        {
            sellButton.Disable();
        }
        else
        {
            sellButton.Enable();
        }

        string bunnyName = Zone.instance.selectedBunny.name;
        
        // Example: an 11-character name keeps its first 8 characters plus "..."; a name of 9
        // characters or fewer is kept whole.
        if (bunnyName.Length > 9)
        {
            bunnyName = bunnyName.Substring(0, 8) + "...";
        }

        titleLabel.text = bunnyName;

        FSMBunny bunner = Zone.instance.selectedBunny.GetComponent<FSMBunny>();

        speciesLabel.text = bunner.breedSpeciesDef.storeName;

        // Example: energy 0.7 formats as "0.7" and is shown as ".7". Energy below 0.1, such as
        // 0.05, is shown as "0". Values of 1 or more are left as formatted.
        string strEnergy = bunner.energy.ToString("N1");

        if (strEnergy.StartsWith("0"))
        {
            if (bunner.energy < 0.1)
            {
                strEnergy = "0";
            }
            else
            {
                strEnergy = strEnergy.Replace("0.", ".");
            }
        }

        energyLabel.text = LocalizationData.GetString("4200") + ": " + strEnergy + "/" + bunner.maxEnergy;
        
        // This is a fraction from 0 to 1 of the pet's maximum energy.
        energyProgress.percentage = (bunner.energy / bunner.maxEnergy);
        energyProgress.InitProgressBarOnSelect();
        
        levelLabel.text = LocalizationData.GetString("4174") + ": " + bunner.level;

        // The next level's threshold is capped at the end of the table. At the top level nextLevel
        // can equal lastLevel, and the bar is then shown full.
        float nextLevel =  BreedData.instance.experiencePerLevel[ Mathf.Min(bunner.level + 1, BreedData.instance.experiencePerLevel.Length - 1)];
        // Max keeps the lower index at 0 or above.
        float lastLevel =  BreedData.instance.experiencePerLevel[ Mathf.Max(0, bunner.level)];

        // Example: with the table [0, 100, 250], level 1 and 175 experience, lastLevel is 100 and
        // nextLevel is 250, so the bar is (175 - 100) / 150 = 0.5.
        levelProgress.percentage = (nextLevel > lastLevel) ? (((float)(bunner.experience - lastLevel)) / (nextLevel - lastLevel)) : 1f;
        levelProgress.InitProgressBarOnSelect();

        iconLoader.SetTextureAndReload(bunner.itemDef.iconName);


        HabitatDef habitatDef = BreedData.instance.GetHabitatDefWithID(bunner.breedSpeciesDef.habitatID);
        // The habitat icon comes from the habitat definition linked to the pet's species.
        iconHabitatLoader.SetTextureAndReload(habitatDef.iconName);

    }

    void Start()
    {
        Show();
    }

    public override void Show()
    {
        // Before the main tutorial is done, every action is disabled; otherwise they are all
        // enabled. UpdateUI then also keeps the sell button off while two or fewer pets are owned.
        if(!MonoSingleton<TutorialManager>.instance.IsMainTutorialCompleted())
        {
            putAwayButton.Disable();
            sellButton.Disable();
            descriptionButton.Disable();
        }
        else
        {
            putAwayButton.Enable();
            sellButton.Enable();
            descriptionButton.Enable();
        }

        base.Show();
        UpdateUI();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void ButtonRelease(string inAction)
    {

        switch(inAction){
            case "EditName":
                // The rename popup is told which pet it is editing before it is shown.
                Popup_Bunny_Name renamePopup = (Popup_Bunny_Name)HUDManager.instance.GetPopupPrefabWithName("Bunny_Name");
                renamePopup.selectedBunny = Zone.instance.selectedBunny;
        
                HUDManager.instance.ShowPopup("Bunny_Name");
                AnalyticsControl.pushModal();
                AnalyticsControl.trackModal("/popup#bunnyCard/name");
                break;

            case "Description":
                HUDManager.instance.ShowPopup("Bunny_Description", false, false);
                // Title and text are set on the prefab after ShowPopup has been called.
                Popup_Description popup = (Popup_Description)HUDManager.instance.GetPopupPrefabWithName("Bunny_Description");
                
                FSMBunny bunnerDesc = Zone.instance.selectedBunny.GetComponent<FSMBunny>();
                popup.titleText = bunnerDesc.breedSpeciesDef.storeName;

                popup.SetText(bunnerDesc.breedSpeciesDef.description);
                AnalyticsControl.pushModal();
                AnalyticsControl.trackModal("/popup#bunnyCard/bunnyInfo");

                break;

            case "HabitatDescription":
                HUDManager.instance.ShowPopup("Bunny_Description", false, false);
                Popup_Description popupHab = (Popup_Description)HUDManager.instance.GetPopupPrefabWithName("Bunny_Description");
                
                FSMBunny bunnerHab = Zone.instance.selectedBunny.GetComponent<FSMBunny>();
               
                HabitatDef habitatDef = BreedData.instance.GetHabitatDefWithID(bunnerHab.breedSpeciesDef.habitatID);
                
                popupHab.titleText = habitatDef.name;
                popupHab.SetText(habitatDef.description);
                
                AnalyticsControl.pushModal();
                AnalyticsControl.trackModal("/popup#bunnyCard/habitatInfo"); 
                break;


            case "ReturnToInventory":
                AnalyticsControl.trackEvent("/popup#bunnyCard/putAway");
                Zone.instance.selectedBunny.GetComponent<FSMBunny>().ReturnToInventory();
                break;
            case "Sell":
                FSMBunny bunner = Zone.instance.selectedBunny.GetComponent<FSMBunny>();

                // The sale price comes from the item's store sell value adjusted by the pet's
                // level, and the dialog shows it with thousands separators.
                int storeSellValue = FSMBunny.GetSellValueWithLevel(bunner.itemDef.storeSellValue, bunner.level);

                SequentialPopupItem item = new SequentialPopupItem();
                item.seqType = SequentialPopupType.YesNoDialog;
                item.dialogText = LocalizationData.Format("4472", storeSellValue.ToString("N0"));
                // The dialog is aimed at this popup, so the answer comes back through this method.
                item.targetResponder = this;
                                        
                MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(item);

                AnalyticsControl.pushModal();
                AnalyticsControl.trackModal("/popup#bunnyCard/sellYesNo");

                break;
            case "Yes":
                AudioManager.PlaySound("Buy");
                AnalyticsControl.trackEvent("/popup#bunnyCard/sellYes");
                AnalyticsControl.popModal();
                // The sale is skipped when the selected object has no FSMBunny.
                if (Zone.instance.selectedBunny.GetComponent<FSMBunny>() != null)
                {
                    Zone.instance.selectedBunny.GetComponent<FSMBunny>().Sell();
                }
                break;

            case "No":
                AnalyticsControl.trackEvent("/popup#bunnyCard/sellNo");
                AnalyticsControl.popModal();
                break;

         }
         
        base.ButtonRelease(inAction);
    }
    
    public override void Exit_Popup()
    {
        return;
    }
    
}
