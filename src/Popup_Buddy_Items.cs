/*
 * Lists the player's buddies as pooled buttons in a scroller and offers Facebook login, invites, a
 * one-time Like reward and a random burrow visit. Show calls RefreshBuddyButtons, which despawns
 * every existing button and spawns one button per buddy. Each BVBuddy is linked to its button
 * through buddyButton, and UpdateUI uses that link to refresh the buttons, the gift count and the
 * Facebook button state. On low-quality platforms Show makes the modal background fully opaque and
 * turns off the underground camera once it is, and Exit_Popup restores both.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using BVModels;

public class Popup_Buddy_Items : Popup
{
    public GameObject buttonTemplate;
    public GameObject buttonFacebookLike;
    public Rubberband_Scroller scroller;
    public TextMesh labelGiftNum;
    public TextMesh labelFacebook;
    public Button buttonFacebook;

    public bool debugFBWasLiked;

    public override void UpdateUI()
    {
        // The Like button stays hidden after the LikedFacebook flag is set, which the "FB_Like"
        // case does.
        buttonFacebookLike.SetActiveRecursively(!(PlayerData.instance.IsPlayerFlagSet(PlayerFlag.LikedFacebook)));

        SocialProfile fbProfile = MonoSingletonNoCreate<FacebookControl>.instance.profile;
        // The label only changes when a Facebook profile exists and matches the linked social
        // account.
        if (fbProfile != null && UserControl.VerifySocialAccount("fb", fbProfile.socialId))
        {
            labelFacebook.text = "Woohoo";
        }
        else
        {
            labelFacebook.text = LocalizationData.GetString("4258");
        }

        drawNumGifts();

        if (MonoSingleton<BuddyControl>.instance.buddyList != null)
        {
            foreach (BVBuddy buddy in MonoSingleton<BuddyControl>.instance.buddyList)
            {
                if (buddy.buddyButton != null)
                {
                    Button_BuddyItem button = buddy.buddyButton;
                    button.userDef = buddy;
                    button.UpdateUI();
                }
            }
        }

        // The Facebook button is enabled in three cases: no "fb" account is linked, the player is
        // logged in as a different user from the linked one, or the player is not logged in. It is
        // disabled only when logged in as the linked user, and these cases match the branches of
        // "FB_Login".
        if (UserControl.GetSocialAccountByType("fb") == null)
        {
            buttonFacebook.Enable(true);
        }
        else
        {
            if (FB.IsLoggedIn && !UserControl.VerifySocialAccount("fb", AccessToken.CurrentAccessToken.UserId))
            {
                buttonFacebook.Enable(true);
            }
            else
            {
                if (!FB.IsLoggedIn)
                {
                    buttonFacebook.Enable(true);
                }
                else
                {
                    buttonFacebook.Disable(true);
                }

            }
        }
    }

    private void drawNumGifts()
    {
        if (PlayerData.instance.starGifts > 0)
        {
            // Example: 1234567 is shown as "1,234,567". A count at or below zero shows "0".
            labelGiftNum.text = string.Format("{0:#,###0}", PlayerData.instance.starGifts);
        }
        else
        {
            labelGiftNum.text = "0";
        }
    }

    public override void Show()
    {
        base.Show();
        if (PlatformManager.instance.qualityLevel <= PlatformQualityLevel.Low)
        {
            HUDManager.instance.modalPopupBG.maxAlpha = 1f;
            StartCoroutine(DisableCamera());
        }

        // Until the game is fully loaded, the gift label is left blank instead of being filled
        // from player data.
        if(!SceneControl.gameFullyLoaded)
        {
            labelGiftNum.text = String.Empty;
        }
        else
        {
            drawNumGifts();
        }

        RefreshBuddyButtons();

        UpdateUI();
    }

    private IEnumerator DisableCamera()
    {
        // Checks once per frame until the background alpha is exactly 1, which the maxAlpha set in
        // Show allows it to reach.
        while(HUDManager.instance.modalPopupBG.sprite.color.a != 1f)
        {
            yield return null;
        }

        MonoSingletonNoCreate<Camera_Underground>.instance.camera.enabled = false;
    }

    public override void Exit_Popup()
    {
        if (PlatformManager.instance.qualityLevel <= PlatformQualityLevel.Low)
        {
            // Stops a DisableCamera that is still waiting, so it can't switch the camera off after
            // it is turned back on below.
            StopAllCoroutines();
            HUDManager.instance.modalPopupBG.maxAlpha = 0.4f;
            MonoSingletonNoCreate<Camera_Underground>.instance.camera.enabled = true;
        }
    }

    public void RefreshBuddyButtons()
    {
        // The children are copied into a list first, so despawning them does not change the
        // collection being iterated.
        List<Transform> buttonToDespawn = new List<Transform>();
        foreach (Transform trans in scroller.buttonsGroup)
        {
            buttonToDespawn.Add(trans);
        }
        foreach (Transform trans in buttonToDespawn)
        {
            Button_BuddyItem button = trans.GetComponent<Button_BuddyItem>();
            if (button != null)
            {
                button.TouchUnregisterAndDespawn("Button_BuddyItem");
            }
        }
        
        // Scrolling is reset after the old buttons are gone and before the new ones are added.
        scroller.ResetScrolling();
        
        if (MonoSingleton<BuddyControl>.instance.buddyList != null)
        {
            foreach (BVBuddy buddy in MonoSingleton<BuddyControl>.instance.buddyList)
            {
                // The support account is never shown as a button.
                if (buddy.socialAccountType == "d" && buddy.socialId == "ttsupport"){
                    continue;
                }
                // Every button comes from the "Button_BuddyItem" pool, the same pool name used
                // when despawning above.
                GameObject buddyButton = PoolManager.Pools["Button_BuddyItem"].Spawn(buttonTemplate.transform).gameObject;
                buddyButton.name = buddy.sortStr + buddy.alias;
                buddyButton.transform.parent = scroller.buttonsGroup;
                Button_BuddyItem button = buddyButton.GetComponent<Button_BuddyItem>();
                button.userDef = buddy;
                button.scroller = scroller;
                // This back-reference lets UpdateUI refresh each buddy's button without rebuilding
                // the list.
                buddy.buddyButton = button;
                
                buddyButton.SetActiveRecursively(true);
                button.UpdateUI();
            }
        }

        // Layout runs once, after every button has been parented to the group.
        scroller.RearrangeButtons();
        UpdateUI();
    }

    public override void ButtonRelease(string inAction)
    {
        switch(inAction){
        case "FB_Login":

            if (UserControl.GetSocialAccountByType("fb") == null)
            {
                Debug.LogError("**** 1");
                SocialControl.LinkAccount("fb", null, null);
            }
            else if (FB.IsLoggedIn && !UserControl.VerifySocialAccount("fb", AccessToken.CurrentAccessToken.UserId))
            {
                Debug.LogError("**** 2");
                // The popup prefab is fetched and told the account type before it is shown.
                Popup_Notice_LogOut popup = (Popup_Notice_LogOut)HUDManager.instance.GetPopupPrefabWithName("MM_Notice_LogOut");
                popup.socialAccountType = "fb";
                HUDManager.instance.ShowPopup("MM_Notice_LogOut");
            }
            else
            {
                if (!FB.IsLoggedIn)
                {
                    Debug.LogError("**** 3");
                    MonoSingletonNoCreate<FacebookControl>.instance.RequestBuddyList();
                }
                else
                {
                    Debug.LogError("**** 4");
                }

            }
            break;

        case "FB_Invite":
            Debug.LogError("*** FB INVITES");
            MonoSingletonNoCreate<FacebookControl>.instance.SendInvites(); 
            break;

        case "FB_Like":

            // The flag is set first, so the UpdateUI call at the end of this case already hides
            // the Like button.
            PlayerData.instance.SetPlayerFlag(PlayerFlag.LikedFacebook);

            Application.OpenURL("https://facebook.com/ExampleGamePage");

            // The star amount comes from a gift definition looked up by ID and is queued as a
            // reward popup.
            GiftDef giftRef = MonoSingleton<QuestData>.instance.GetGiftDefWithID("720");
            int rewardValue = giftRef.giveStars;

            SequentialPopupItem item = new SequentialPopupItem();
            item.seqType = SequentialPopupType.StarRewardFromFacebookLike;
            item.value = rewardValue;
            item.titleText = LocalizationData.GetString("4291");

            item.dialogText = LocalizationData.GetString("4234");

            MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(item);
            UpdateUI();
            break;

        case "Visit_Random":
            // Visits a random burrow through a fixed social account instead of a real buddy.
            SceneControl.VisitBuddy(new SocialAccount("d", "randomburrow", "randomburrow"));
            break;
        }

        base.ButtonRelease(inAction);
    }

    
}
