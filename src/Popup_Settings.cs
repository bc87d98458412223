/*
 * Settings popup. Show sets up the music and sound effect sliders, and Start also fills the
 * version label with a prefix for the build's stage. ButtonRelease sends action strings to the
 * account popup, the newspaper, the feedback page, the localized support site or a return to the
 * main menu.
 */
using UnityEngine;





public class Popup_Settings : Popup

{

    public Slider_Volume musicSlider;

    public Slider_Volume soundFXSlider;

    public Button buttonLink;

    public TextMesh versionText;

    

    

    public override void UpdateUI()

    {

    }
    
    public override void Start()

    {

        base.Start();

        Show();
        if(versionText != null)
        {
            // Stage is checked before Prod, so a folder containing both gets "Stage - "; a Prod
            // folder shows only the version number, and any other folder gets "Dev - ".
            string stageText = "Dev - ";
            if(ConfControl.versionFolder.Contains("Stage"))
            {
                stageText = "Stage - ";
            }
            else if(ConfControl.versionFolder.Contains("Prod"))
            {
                stageText = string.Empty;
            }
            versionText.text = stageText + HUDManager.versionNumber;
        }
    }

    

    public override void Show ()

    {

        base.Show();

        

        musicSlider.InitSliderOnSelect();

        soundFXSlider.InitSliderOnSelect();

        

        

        UpdateUI();
    }

    


    public override void ButtonRelease(string inAction)

    {

        switch (inAction)

        {

        case "ShowPopup":

            // This action opens the account popup only in the player's own den, while "Account"
            // opens it without that check.
            if (UserControl.IsMyDen)

            {

                HUDManager.instance.ShowPopup("Settings_Account_Android", false, false);

            }

            break;
        case "News":
            HTMLManager.showNewspaper(true);
            break;
        case "Feedback":
            HTMLManager.showFeedback(true);
            break;
        case "SupportSite":
            string stringLanguage = LocalizationData.GetFieldNameFromSystemLanguage(LocalizationData.instance.currentLanguage); 

            // The language field name from LocalizationData is appended directly to the configured
            // support URL.
            string supportUrl = ConfControl.SupportURL + stringLanguage;

            print("Support Site: " + supportUrl);

            Application.OpenURL( supportUrl );

            break;
        case "Account":


            HUDManager.instance.ShowPopup("Settings_Account_Android", false, false);

            break;
        
        case "MainMenu":
            // The flag is set before the splash and scene load, so it is already set when the main
            // menu loads.
            SceneControl.isGoingToMainMenuToSwitchUsers = true;
            MonoSingletonNoCreate<SplashScreen>.instance.Show(false);
            SceneControl.LoadScene(TTScene.MainMenu,false,false);
            
        break;
        default:
            break;

        }
        base.ButtonRelease(inAction);

    }

    

    public override void Exit_Popup ()

    {

        

        base.Exit_Popup ();

    }

}
