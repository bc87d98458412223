/*
 * Drives the edit popup for the plant patch currently selected in Zone. Show caches that patch and
 * its plant def, loads the plant icon, pushes or re-tracks an analytics card, and registers
 * TTUpdate to run every 2 frames; Hide pops the card and removes the callback. TTUpdate recomputes
 * the time left, the progress bar and which of the Finish Now and Pick buttons is visible, while
 * UpdateUI reacts to state changes. ButtonRelease handles picking and a two-step finish-now flow:
 * a queued yes/no dialog showing the star cost, then "YesFinishNow", which charges stars through
 * CanAfford and finishes growth.
 */
using UnityEngine;





public class Popup_PlantPatch_Edit : Popup

{

    public TextMesh labelState;

    public TextMesh labelTimeLeft;

    public Button buttonPickPull;

    public Button buttonFinishNow;

    public TextMesh labelPickPull;

    public ProgressBar timeLeftProgressBar;

    public TextureLoader iconLoader;

    

    /// <summary>
    /// Time left as a TimeSpan, rebuilt by TTUpdate for the formatted label.
    /// </summary>
    private System.TimeSpan timeLeftSpan;

    /// <summary>
    /// State seen at the last Show or UpdateUI; a difference means the patch changed and a new
    /// analytics card is tracked.
    /// </summary>
    private PlantPatchCurrentState lastUpdatePlantPatchState;

    /// <summary>
    /// Patch captured when the confirmation dialog opens, so the yes answer applies to that patch
    /// even if the Zone selection changes meanwhile.
    /// </summary>
    private Transform selectedPlantPatchTrans;

    /// <summary>
    /// Seconds of growth left, set by TTUpdate and read by every star cost calculation in this
    /// class.
    /// </summary>
    private double timeLeft;

    private InventoryItemDef plantDef;

    private PlantPatch cPlantPatch;

    

    public override void ButtonRelease(string inAction)

    {

        switch (inAction)

        {

        case "Pick":

            if (Zone.instance.selectedPlantPatch != null)

            {

                AnalyticsControl.trackEvent("/farm#pick#"+getPlantName());

                PlantPatch plantPatch_Script = Zone.instance.selectedPlantPatch.gameObject.GetComponent<PlantPatch>();

                // Only full-grown or paid plants can be picked; in any other state the action does
                // nothing.
                switch (plantPatch_Script.state)

                {

                case PlantPatchCurrentState.FullGrownPlant:

                case PlantPatchCurrentState.PaidPlant:

                    plantPatch_Script.Pick();

                    break;

                }

            }

            break;

        

        case "FinishNowConfirmation":

            if (Zone.instance.selectedPlantPatch != null)

            {

                selectedPlantPatchTrans = Zone.instance.selectedPlantPatch;

                

                // The cost comes from timeLeft as last set by TTUpdate.
                int numStars = PlayerData.instance.CalculateStarCost(timeLeft);

                // The dialog text key depends on the count: one key when more than one star is
                // needed, another for one or fewer.
                MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(

                    new SequentialPopupItem{

                        seqType = SequentialPopupType.YesNoDialog, 

                        dialogText = LocalizationData.Format((numStars>1)?"4483":"4484",numStars),

                        yesNoOption="FinishNow", 

                        targetResponder=this},

                    false);

                


                // The modal pushed here is popped again in both the "YesFinishNow" and
                // "NoFinishNow" branches.
                AnalyticsControl.pushModal();

                AnalyticsControl.trackModal("/farm#speedUpYesNo#"+getPlantName(),false); 

                

            }

            break;

        

        case "YesFinishNow":



            if (selectedPlantPatchTrans != null)

            {

                PlantPatch plantPatch_Script = selectedPlantPatchTrans.gameObject.GetComponent<PlantPatch>();



                // An already grown plant returns at once, so no stars are charged and
                // base.ButtonRelease is skipped for this action.
                if (plantPatch_Script.state == PlantPatchCurrentState.FullGrownPlant)

                {

                    Debug.Log("*** NOT CHARGING STARS TO FINISH BECAUSE IT IS FINISHED ALREADY!");

                    return;

                }



                int numStars = PlayerData.instance.CalculateStarCost(timeLeft);

                

                // The purchase goes ahead only when CanAfford returns true; ShowFinishConfirmation
                // is passed as its callback.
                if (PlayerData.instance.CanAfford(null, true, 0, numStars, ShowFinishConfirmation))

                {

                    AudioManager.PlaySound("Star Used");
                    AnalyticsControl.trackEvent("/farm#speedUpYes#"+getPlantName()); 

                    AnalyticsControl.popModal();


                    plantPatch_Script.FinishGrowingNow(PlayerData.instance.CalculateStarCost(timeLeft));

                }

            }

            break;

            

        case "NoFinishNow":
             AnalyticsControl.trackEvent("/farm#speedUpNo#"+getPlantName());

             AnalyticsControl.popModal();


            break;

        

            

        default:

            break;

        }



        // Every action except the early return above also reaches the base popup handler.
        base.ButtonRelease(inAction);

    }



    // called from PlayerData only when we can't afford first time.

    public void ShowFinishConfirmation ()

    {

        // Queues the confirmation dialog again, with a cost taken from the current timeLeft.
        ButtonRelease("FinishNowConfirmation");

    }

    

    public override void UpdateUI()

    {

        // did the plant patch change?

        if (cPlantPatch != null && cPlantPatch.state != lastUpdatePlantPatchState)

        {

            // A card is tracked only for the growing and full-grown states, since getAnalyticsURI
            // is empty for any other state.
            string aCode = getAnalyticsURI();

            
            if(aCode!= string.Empty)
            {
                AnalyticsControl.trackCard(aCode,false); 
            }

        }

        if (cPlantPatch != null)
            lastUpdatePlantPatchState = cPlantPatch.state;

        

        

        if (cPlantPatch != null)

        {

            switch (cPlantPatch.state)

            {

            // While growing, only Finish Now, the time label and the progress bar are shown.
            case PlantPatchCurrentState.GrowingPlant:

                buttonPickPull.gameObject.SetActiveRecursively(false);

                buttonFinishNow.gameObject.SetActiveRecursively(true);

                labelTimeLeft.gameObject.active = true;

                timeLeftProgressBar.gameObject.SetActiveRecursively(true);

                buttonPickPull.audioTouchRelease = "bv_tabSelect";

                
                break;

            

            case PlantPatchCurrentState.FullGrownPlant:

                // this is so that you can press pickup and also switch your main tab without getting stuck.

                Zone.instance.SelectTouchable(null);
                break;

            }

        }

    }

    

    // Called every few frames by IntervalControl instead of the Update loop.

    private void TTUpdate (float deltaTime)

    {

        int numStars;

        

        // Clear and paid patches keep whatever labels they had; every other state gets the timer
        // refresh.
        if (cPlantPatch != null && cPlantPatch.state != PlantPatchCurrentState.Clear && cPlantPatch.state != PlantPatchCurrentState.PaidPlant)

        {

            labelState.text = LocalizationData.GetString("4320");//"Growing";

            

            float growthTime = cPlantPatch.growthTime;

            // Example: a growthTime of 600 s with 150 s since planting gives a timeLeft of 450 s,
            // a percentage of 0.75 and a TimeSpan of 7 min 30 s, so the bar shows the fraction
            // still remaining.
            timeLeft = growthTime - cPlantPatch.timeSincePlanted;

            float percentage = (float) (timeLeft / growthTime);

            timeLeftSpan = System.TimeSpan.FromSeconds( timeLeft );



            string timeValue = EpochUtils.timeSpanToFormattedDateString(timeLeftSpan);



            labelTimeLeft.text = string.Format(LocalizationData.GetString("4321"),timeValue);

            timeLeftProgressBar.percentage = percentage;

            timeLeftProgressBar.InitProgressBarOnSelect();

            

            numStars = PlayerData.instance.CalculateStarCost(timeLeft);

            

            // In any other state that reaches this point, such as FullGrownPlant, the pick button
            // replaces Finish Now.
            if (cPlantPatch.state == PlantPatchCurrentState.GrowingPlant)

            {

                buttonFinishNow.gameObject.SetActiveRecursively(true);

                buttonPickPull.gameObject.SetActiveRecursively(false);

            }

            else

            {

                buttonPickPull.gameObject.SetActiveRecursively(true);

                buttonFinishNow.gameObject.SetActiveRecursively(false);



                buttonPickPull.Enable(false);

            }

        }

        // Because TTUpdate is driven by IntervalControl, the base Update runs at the same reduced
        // rate.
        base.Update();

    }

    

    public override void Show ()

    {

        // Read before base.Show changes shown, so the analytics card is pushed only on the first
        // showing, while later Show calls just re-track it.
        bool wasAlreadyShown = this.shown;

        base.Show();

        

        // Set our references

        if (Zone.instance.selectedPlantPatch != null)

        {

            // The selected transform is expected to carry a PlantPatch component.
            cPlantPatch = Zone.instance.selectedPlantPatch.gameObject.GetComponent<PlantPatch>();

            plantDef = cPlantPatch.plantDef;

        }

        else

        {

            cPlantPatch = null;

            plantDef = null;

        }

        

        if ( cPlantPatch != null )

            lastUpdatePlantPatchState = cPlantPatch.state;

        

        if (plantDef != null)

            iconLoader.SetTextureAndReload(plantDef.iconName, string.Empty);

        

        

        UpdateUI();


        if(!wasAlreadyShown)
        {
            AnalyticsControl.pushCard();
        }
        AnalyticsControl.trackCard(getAnalyticsURI(),false);

        // TTUpdate runs every 2 frames from here until Hide removes it.
        IntervalControl.registerFrameCallBack( TTUpdate, 2, true );

        

    }
    /// <summary>
    /// Undoes the card push and the frame callback from Show before the base hide.
    /// </summary>
    public override void Hide ()

    {
        AnalyticsControl.popCard();
        IntervalControl.removeFrameCallBack( TTUpdate );

        base.Hide();

    }
    /// <summary>
    /// Example: a growing patch whose plant has the inGameName "Carrot" gives
    /// "/farm#growing#Carrot"; any state other than growing or full-grown gives an empty string.
    /// </summary>
    string getAnalyticsURI()
    {

        string uri = string.Empty;

        if (cPlantPatch == null)
            return string.Empty;

        switch (cPlantPatch.state)
        {

            case PlantPatchCurrentState.GrowingPlant:
                uri = "/farm#growing#";
                break;
            case PlantPatchCurrentState.FullGrownPlant:

                uri = "/farm#harvest#";

                break;

            default:
                return string.Empty;

        }

        uri += getPlantName();

        
        return uri;

    }
    string getPlantName()
    {
        // plantDef is set in Show and is null when no patch was selected then.
        return plantDef.inGameName;
    }
}
