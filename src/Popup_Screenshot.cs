/*
 * Shows a watermarked screenshot and offers saving it to the gallery or posting it to Facebook,
 * with an optional star award. Show captures the texture, sizes the preview quad, re-enables both
 * buttons and asks NetworkControl whether an award is available. ScreenShotAwardStatusReturn sets
 * canGetAwardForPostingToFB, and UpdateUI then shows the star count from the gift def. Saving
 * subscribes OnSuccessfulGallerySave to ScreenshotManager's event, and that handler unsubscribes
 * and shows an OK dialog. Exit_Popup destroys the texture, deletes the saved file and
 * unsubscribes.
 */
using UnityEngine;


using System.Collections.Generic;



public class Popup_Screenshot : Popup

{

    public GameObject quadIcon;

    public Texture2D texScreenshot;

    public GameObject iconStar;

    public TextMesh labelStarCount;

    public Button saveToDisk;

    public Button postToFacebook;

    public bool canGetAwardForPostingToFB = false;
    
    public override void Show ()

    {

        AudioManager.PlaySound("ajj_cameraFlash");
        Texture2D texOverlay = (Texture2D)Resources.Load("Screenshot_Watermark");

        texScreenshot = ScreenshotManager.GetTexture(texOverlay);

        quadIcon.GetComponent<Renderer>().material.mainTexture = texScreenshot;

        // Width is fixed at 408, and depth follows the screen aspect; e.g. a 1136×640 screen gives
        // 640 / 1136 × 408 ≈ 229.9.
        quadIcon.transform.localScale = new Vector3(408.0f, quadIcon.transform.localScale.y, (float) Screen.height / (float)Screen.width * 408.0f);



        base.Show();

        

        saveToDisk.Enable(true);

        postToFacebook.Enable(true);



        // The award star stays hidden until the server reply in ScreenShotAwardStatusReturn turns
        // it on.
        canGetAwardForPostingToFB = false;

        MonoSingletonNoCreate<NetworkControl>.instance.getScreenshotAwardStatus(ScreenShotAwardStatusReturn, null);



        UpdateUI();

    }


    public override void Hide ()

    {
        base.Hide();

    }


    public override void Exit_Popup ()

    {
        // just so that we don't continue to have it alive in memory.

        // so that the next time we take a picture we don't have it still around.

        if (texScreenshot != null)

        {

            Object.DestroyImmediate(texScreenshot, true);

            // Nulling the field stops a second exit from destroying the texture again.
            texScreenshot = null;

        }

        

        // Any exception from the delete is swallowed; the file is written only by
        // "ShareOnFacebook", so it may not exist.
        try

        {

            ScreenshotManager.DeleteTextureAtPath(Application.persistentDataPath + "/screenshot.png");

        }

        catch

        {

        }

        



        // Removing a handler that was never added has no effect on a C# event.
        ScreenshotManager.ScreenshotFinishedSaving -= OnSuccessfulGallerySave;

        base.Exit_Popup();

    }



    public override void ButtonRelease(string inAction)

    {

        switch (inAction)

        {

            case "SaveToGallery":

            

            Debug.Log("Saving screenshot to gallery");

            // Each press adds the handler once, and OnSuccessfulGallerySave removes it when the
            // save ends.
            ScreenshotManager.ScreenshotFinishedSaving += OnSuccessfulGallerySave;

            StartCoroutine(ScreenshotManager.SaveToGallery("Tunnel_Town", "Tunnel_Town", texScreenshot, true));

            saveToDisk.Disable(true);

                break;

            case "ShareOnFacebook":



                Debug.Log("Sharing screenshot on Facebook");

                // Written to the same path that Exit_Popup deletes.
                ScreenshotManager.SaveTextureToPath(texScreenshot, Application.persistentDataPath + "/screenshot.png");

                MonoSingletonNoCreate<FacebookControl>.instance.PostDenScreenshot(texScreenshot);

                break;

        }





        base.ButtonRelease(inAction);

    }

    

    private void OnShareOnFacebookPopupClose ()

    {

    }

    

    // Called by ScreenshotManager (event)

    public void OnSuccessfulGallerySave ()

    {

        // Unsubscribing first means one save produces one dialog.
        ScreenshotManager.ScreenshotFinishedSaving -= OnSuccessfulGallerySave;

        // The prefab is configured before ShowPopup displays it.
        Popup_OK_Dialog sysPopup = (Popup_OK_Dialog) HUDManager.instance.GetPopupPrefabWithName("OK_Dialog");

        if (ScreenshotManager.photoSaved)

        {

            sysPopup.titleLabel.text = LocalizationData.GetString("4322");//"Thank You!";

            sysPopup.dialogText = LocalizationData.GetString("4323");//"Your photo was saved to your device\'s media library.";

        }

        else

        {

            sysPopup.titleLabel.text = LocalizationData.GetString("5613");//"Save Failed";

            sysPopup.dialogText = LocalizationData.GetString("5614");//"Your photo was unable to be saved, please try again.";

        }

        sysPopup.SetButtonText(LocalizationData.GetString("4190"));//"OK"

        sysPopup.isSequential = false;

        sysPopup.closeOnOkReleased = true;

        HUDManager.instance.ShowPopup("OK_Dialog", false, false);

    }

    

    // Called by FacebookControl (event)

    public void OnSuccessfulPost()

    {

        postToFacebook.Disable(true);



        // The award is requested at most once per showing: the flag is cleared and UpdateUI hides
        // the star.
        if (canGetAwardForPostingToFB)

        {

            Debug.Log("** POSTED! Try to award stars!");

            MonoSingletonNoCreate<NetworkControl>.instance.getScreenshotAward(null, null);

            canGetAwardForPostingToFB = false;

            UpdateUI();

        }

        else

        {

            Debug.Log("** POSTED! Try to award stars!");

        }

    }



    public override void UpdateUI()

    {

        if (canGetAwardForPostingToFB)

        {

            GiftDef giftDef = MonoSingleton<QuestData>.instance.GetGiftDefWithID(GiftDefIds.SHARE_SCREENSHOT_ON_FB);

            iconStar.SetActive(true);

            labelStarCount.text = giftDef.giveStars.ToString();

        }

        else

        {

            iconStar.SetActive(false);

        }

    }

    

    public void ScreenShotAwardStatusReturn(object dataObj=null, string binary="")

    {
       
        // The reply is expected to be a string-keyed dictionary; a missing or false "s" entry ends
        // the handling with an error log.
        Dictionary<string, object> outData = (Dictionary<string, object>) dataObj;

        if (!outData.ContainsKey("s") || !(bool)outData["s"])

        {

            Debug.LogError("Failed to get the status of your screen shot awards");

            return;

        }

        

        // The "sABi" value, parsed as an integer, must be at least 1 for the award to be offered;
        // otherwise the "sAsUnA" value is only logged.
        if (int.Parse(outData["sABi"].ToString()) < 1)

            Debug.Log(" SORRY you cannot get an AWARD right now :("
                     + "  Seconds Until Next Award : " + outData["sAsUnA"] );

        
        else
        {

            Debug.Log(" Yay you can get an award ... hip hip hoooray");

            canGetAwardForPostingToFB = true;

            UpdateUI();


        }

    }
}
