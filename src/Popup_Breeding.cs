/*
 * Shows a countdown for the breeding on the selected dance floor and lets the player spend stars
 * to finish it early. Show reads the dance floor from the zone's selected furniture and registers
 * TTUpdate as a frame callback, and Hide removes it. While the floor is breeding, TTUpdate keeps
 * timeLeft, the progress bar and the label current. The speed-up runs through ButtonRelease in
 * order: "FinishNowConfirmation" queues a yes/no dialog aimed at this popup, and the answer is
 * handled by the "YesFinishNow" and "NoFinishNow" cases. Those later steps rely on the
 * selectedDanceFloor and timeLeft fields written by the earlier ones.
 */
using UnityEngine;
using System;

public class Popup_Breeding : Popup
{
    /// <summary>
    /// Set on each Show from the current selection; TTUpdate does nothing while it is null or not
    /// in the Breeding state.
    /// </summary>
    private DanceFloor cDanceFloor;

    public ProgressBar timeLeftProgressBar;

    public TextMesh labelTimeLeft;
    public Button buttonFinishNow;

    private DanceFloor selectedDanceFloor;
    /// <summary>
    /// Seconds left, rewritten by TTUpdate and later used to price the speed-up; once breeding
    /// stops it keeps its last value.
    /// </summary>
    private double timeLeft;
    
    public override void UpdateUI()
    {

    }

    /// <summary>
    /// Example: with breedTime 600 and 150 seconds elapsed, timeLeft is 450, the bar shows 0.75 and
    /// the label shows the 450 seconds formatted as a time span.
    /// </summary>
    private void TTUpdate(float deltaTime)
    {
        if (cDanceFloor != null && cDanceFloor.state == DanceFloorStateEnum.Breeding)
        {
            float totalBreedTime = cDanceFloor.breedTime;
            timeLeft = totalBreedTime - (cDanceFloor.timeSinceStartedBreeding);
            double fractionLeft = timeLeft / totalBreedTime;
            TimeSpan timeLeftSpan = TimeSpan.FromSeconds(timeLeft);

            timeLeftProgressBar.percentage = (float)fractionLeft;
            timeLeftProgressBar.InitProgressBarOnSelect();

            labelTimeLeft.text = EpochUtils.timeSpanToFormattedDateString(timeLeftSpan);
        }
    }

    public override void Show()
    {
        if (Zone.instance.selectedFurniture != null)
        {
            // GetComponent returns null when the selected furniture has no DanceFloor, and
            // TTUpdate then skips its work.
            cDanceFloor = Zone.instance.selectedFurniture.gameObject.GetComponent<DanceFloor>();
        }
        else
        {
            cDanceFloor = null;
        }
        base.Show();

        UpdateUI();

        // Hide removes this callback, so the countdown only runs while the popup is shown.
        IntervalControl.registerFrameCallBack(TTUpdate, 10, true);
    }

    public override void Hide()
    {
        IntervalControl.removeFrameCallBack(TTUpdate);
        base.Hide();
    }

    public override void ButtonRelease(string inAction)
    {
        Debug.Log("Button Release: " + inAction);
        switch (inAction)
        {
        case "BreedStop":
            Debug.Log("BreedCancel");
            selectedDanceFloor = Zone.instance.selectedFurniture.GetComponent<DanceFloor>();
            selectedDanceFloor.CancelBreeding();
            break;
        case "FinishNowConfirmation":
            if (Zone.instance.selectedFurniture != null)
            {
                selectedDanceFloor = Zone.instance.selectedFurniture.GetComponent<DanceFloor>();
                
                if(selectedDanceFloor != null){                
                    // The price is based on timeLeft as last written by TTUpdate, and the text key
                    // depends on whether the price is more than one star.
                    int starCost = PlayerData.instance.CalculateStarCost(timeLeft);
                    SequentialPopupItem item = new SequentialPopupItem();
                    item.seqType = SequentialPopupType.YesNoDialog;
                    item.dialogText = LocalizationData.Format((starCost > 1 ? "4470" : "4471"), starCost);
                    item.yesNoOption = "FinishNow";
                    // Pointing the dialog at this popup routes the player's answer back into this
                    // ButtonRelease.
                    item.targetResponder = this;
                    MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(item);
                    AnalyticsControl.pushModal();
                    AnalyticsControl.trackModal("/danceFloor#speedUpYesNo");
                }
            }

            break;
        case "YesFinishNow":
            
            // Reuses the dance floor stored during the confirmation step, so this case does
            // nothing unless that step ran first.
            if (selectedDanceFloor != null ) {
                //make sure we're on a dancefloor that hasn't already hatched
                if (selectedDanceFloor.hasEgg){
                    Debug.Log("*** NOT CHARGING FOR SPEEDING UP DANCEFLOOR because it\'s already done!");
                    return;
                }

                int starsSpent = PlayerData.instance.CalculateStarCost(timeLeft);
                // If the player can't afford it, ShowFinishConfirmation is passed as the callback
                // and runs the confirmation step again.
                if (PlayerData.instance.CanAfford(null, true, 0, starsSpent, new Action(ShowFinishConfirmation)))
                {
                    AudioManager.PlaySound("Star Used");
                    AnalyticsControl.trackEvent("/danceFloor#speedUpYes");
                    AnalyticsControl.popModal();
                    // The cost is worked out again from the same timeLeft, so it matches the
                    // amount checked by CanAfford.
                    selectedDanceFloor.FinishBreedingNow(PlayerData.instance.CalculateStarCost(timeLeft));
                    Debug.Log("!!!!!!!!!!!! Finish Breeding Now !!!!!!!!!!!");
                }
            }

            break;
           
        case "NoFinishNow":
            if (selectedDanceFloor != null)
            {
                AnalyticsControl.trackEvent("/danceFloor#speedUpNo");
                AnalyticsControl.popModal();
                // After a refusal, the dance floor is selected again in the zone.
                Zone.instance.SelectTouchable(selectedDanceFloor.gameObject.GetComponent<DanceFloor>());
            }
            break;
        }
        base.ButtonRelease(inAction);
    }
    
    /// <summary>
    /// The callback given to CanAfford; it reopens the finish-now confirmation.
    /// </summary>
    public void ShowFinishConfirmation()
    {
        ButtonRelease("FinishNowConfirmation");
    }

    public override void Exit_Popup()
    {
        return;
    }

    /// <summary>
    /// A rewarded video goes down the same "YesFinishNow" path, so the hasEgg and CanAfford checks
    /// still apply.
    /// </summary>
    public override void OnRewardVideoCallback()
    {
        Debug.Log("$$$$$$$$$$ Reward Video Callback $$$$$$$$$$");
        ButtonRelease("YesFinishNow");
    }
}
