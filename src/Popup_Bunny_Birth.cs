/*
 * Announces a newborn pet by showing its species name and icon, and offers a Facebook share. When
 * the popup is hidden after the whole tutorial is done, it grants a one-time star reward for each
 * species. The caller must set itemDef and breedSpeciesDef before Show, because UpdateUI and
 * InstantHide read them. Show hides the buttons, and a coroutine brings back the close button
 * after 1.5 seconds and the share button only once the tutorial is done.
 */
using UnityEngine;
using System.Collections;

public class Popup_Bunny_Birth : Popup
{
    /// <summary>
    /// Set in code before the popup is shown, not in the inspector.
    /// </summary>
    [System.NonSerialized]
    public InventoryItemDef itemDef;
    [System.NonSerialized]
    public BreedSpeciesDef breedSpeciesDef;

    public TextMesh speciesLabel;
    public TextureLoader iconLoader;
    public GameObject buttonFB;
    public GameObject buttonClose;
    public GameObject iconStarsFB;
    public TextMesh labelStarsFB;

    public override void Show()
    {
        base.Show();
        buttonFB.SetActiveRecursively(false);
        iconStarsFB.SetActiveRecursively(false);
        buttonClose.SetActiveRecursively(false);

        StartCoroutine(DelayedShowButtons());

        UpdateUI();
    }

    public override void InstantHide()
    {
        base.InstantHide();

        // only reward the user if the tutorial has ended 
        if (MonoSingleton<TutorialManager>.instance.IsEntireTutorialCompleted())
        {
            // The per-species count limits this to the first time; it is raised before the reward
            // amount is checked, so a species with no reward is still marked as done.
            int shareCount = CountData.instance.GetCount(breedSpeciesDef.defID, CountType.BunnyBirthShared);
            if (shareCount == 0)
            {
                CountData.instance.IncrementCount(breedSpeciesDef.defID, CountType.BunnyBirthShared, 1);

                int rewardValue = breedSpeciesDef.postBirthStarReward;
                if (rewardValue > 0)
                {

                    SequentialPopupItem item = new SequentialPopupItem();
                    item.seqType = SequentialPopupType.StarRewardFromBirthAnnouncement;
                    item.value = rewardValue;
                    item.yesNoOption = breedSpeciesDef.defID;
                    item.titleText = LocalizationData.GetString("4475");
                    //must be either 1 or >1 stars
                    if (rewardValue == 1) {
                        item.dialogText = LocalizationData.Format("4473", breedSpeciesDef.storeName);
                    } else {
                        item.dialogText = LocalizationData.Format("4474", rewardValue, breedSpeciesDef.storeName);
                    }
                    

                    MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(item);
                }
            }
        }
    }

    

    IEnumerator DelayedShowButtons()
    {
        yield return new WaitForSeconds(1.5f);
        // The close button only appears after the 1.5-second delay, so the announcement can't be
        // closed right away.
        buttonClose.SetActiveRecursively(true);

        if (!MonoSingleton<TutorialManager>.instance.IsEntireTutorialCompleted())
        {
            buttonFB.SetActiveRecursively(false);
            iconStarsFB.SetActiveRecursively(false);
        }
        else
        {
            buttonFB.SetActiveRecursively(true);
        }
    }

    public override void UpdateUI()
    {
        speciesLabel.text = breedSpeciesDef.storeName;
        iconLoader.SetTextureAndReload(itemDef.iconName);
    }

    public override void ButtonRelease(string inAction)
    {
        switch (inAction)
        {
            case "FBShare":
                // After a post succeeds, OnSuccessfulPost hides the share button and the star
                // icon.
                MonoSingletonNoCreate<FacebookControl>.instance.PostBirthAnnoucement(breedSpeciesDef, itemDef);
                break;
        }
        base.ButtonRelease(inAction);
    }

    /// <summary>
    /// The species argument is not used here; both share controls are simply hidden.
    /// </summary>
    public void OnSuccessfulPost(BreedSpeciesDef inSpeciesDef)
    {
        buttonFB.SetActiveRecursively(false);
        iconStarsFB.SetActiveRecursively(false);
    }
}
