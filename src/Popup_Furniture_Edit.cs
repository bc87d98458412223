/*
 * Edit menu for the furniture selected in Zone. It can put the furniture back into inventory, sell
 * it after a yes/no confirmation, or buy speed upgrades with stars for a dance floor. The
 * confirmations are queued on SequentialPopupManager with this popup as responder. ButtonRelease
 * handles their Yes/No answers, with YesUpgradeSpeed and NoUpgradeSpeed for the upgrade dialog.
 * UpdateUI disables put-away while an egg sits on a dance floor and shows one fill per purchased
 * speed level.
 */
using UnityEngine;

public class Popup_Furniture_Edit : Popup
{
	public Slider_Rotation sliderRotation;
	public Button ReturnToInventoryButton;

	/// <summary>
	/// One object per speed level; UpdateUI activates the first upgradeSpeedLevel of them.
	/// </summary>
	public GameObject[] upgradeSpeedFills;
    public Button upgradeSpeedButton;
	
    public override void ButtonRelease(string inAction){
		switch (inAction){
            case "ReturnToInventory":
                // The item's description becomes part of the analytics path, logged before the
                // furniture is returned.
                Furniture furniture = Zone.instance.selectedFurniture.GetComponent<Furniture>();
                AnalyticsControl.trackEvent("/furniture#putAway/" + furniture.itemDef.description);
                Zone.instance.selectedFurniture.GetComponent<Furniture>().ReturnToInventory();
                break;
				
            case "Sell":
                Furniture f = Zone.instance.selectedFurniture.GetComponent<Furniture>();
                // The sale price is formatted with thousands separators (N0) into localized text
                // 4476. An analytics modal is pushed here, and both the Yes and No cases pop it.
                MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(new SequentialPopupItem {
                    seqType = SequentialPopupType.YesNoDialog,
                    dialogText = LocalizationData.Format(
                        "4476",
                        f.itemDef.storeSellValue.ToString("N0")
                        ),
                    targetResponder = this,
                });
                AnalyticsControl.pushModal();
                AnalyticsControl.trackModal("/furniture#sellYesNo");
                break;
            case "Yes":
                AudioManager.PlaySound("Buy");
                AnalyticsControl.trackEvent("/furniture#sellYes");
                AnalyticsControl.popModal();
                // Only this case checks for a missing Furniture component before acting.
                Furniture furn = Zone.instance.selectedFurniture.GetComponent<Furniture>();
                if (furn != null) {
                    furn.Sell();
                }
                break;
            case "No":
                AnalyticsControl.trackEvent("/furniture#sellNo");
                AnalyticsControl.popModal();
                break;
            case "UpgradeSpeedConfirmation":
                if (Zone.instance.selectedFurniture != null) {
                    DanceFloor danceFloor = Zone.instance.selectedFurniture.GetComponent<DanceFloor>();
                    if (danceFloor != null) {
                        // Level 3 is the cap. The cost table has three entries for levels 0 to 2,
                        // so this check also keeps the index below in range.
                        if (danceFloor.upgradeSpeedLevel >= 3) {
                            Debug.Log("*** NOT CHARGING FOR UPGRADE dancefloor speed because it's already at 3!");
                            return;
                        }
                        int[] upgradeSpeedCost = {
                            1,
                            50,
                            1000,
                        };
                        // Cost is indexed by the current level: level 0 costs 1 star, level 1
                        // costs 50, level 2 costs 1000. A cost of exactly 1 picks text 4478;
                        // anything higher picks 4477.
                        int starsCost = upgradeSpeedCost[danceFloor.upgradeSpeedLevel];
                        MonoSingleton<SequentialPopupManager>.instance.QueuePopupItem(new SequentialPopupItem {
                            seqType = SequentialPopupType.YesNoDialog,
                            dialogText = LocalizationData.Format(
                                (starsCost > 1) ? "4477" : "4478",
                                starsCost
                                ),
                            yesNoOption = "UpgradeSpeed",
                            targetResponder = this,
                        });
                    }
                }
                break;
            case "YesUpgradeSpeed":
                if (Zone.instance.selectedFurniture != null) {
                    DanceFloor danceFloor = Zone.instance.selectedFurniture.GetComponent<DanceFloor>();
                    if (danceFloor != null) {
                        // The cap and cost are recomputed from the dance floor's current level
                        // rather than carried over from the confirmation step.
                        if (danceFloor.upgradeSpeedLevel >= 3) {
                            Debug.Log("*** NOT CHARGING FOR UPGRADE dancefloor speed because it's already at 3!");
                            return;
                        }
                        int[] upgradeSpeedCost = {
                            1,
                            50,
                            1000,
                        };
                        int starsCost = upgradeSpeedCost[danceFloor.upgradeSpeedLevel];
                        // ShowUpgradeSpeedConfirmation is handed to CanAfford as a callback; if
                        // called, it re-enters ButtonRelease and queues a fresh confirmation. The
                        // sound, the upgrade and the refresh run only when CanAfford returns true.
                        if (PlayerData.instance.CanAfford(null, true, 0, starsCost, ShowUpgradeSpeedConfirmation)) {
							AudioManager.PlaySound("Star Used");
                            danceFloor.UpgradeSpeed(starsCost);
                            this.UpdateUI();
                        }
                    }
                }
                break;
            case "NoUpgradeSpeed":
                if (Zone.instance.selectedFurniture != null) {
                    DanceFloor danceFloor = Zone.instance.selectedFurniture.GetComponent<DanceFloor>();
                    if (danceFloor != null) {
                    // Declining reselects the dance floor in Zone.
                    Zone.instance.SelectTouchable(danceFloor.gameObject.GetComponent<DanceFloor>());
                    }
                }
                break;
            case "Upgrade_Rarity":
                break;
        }
        base.ButtonRelease(inAction);
    }

	/// <summary>
	/// Expects a selected furniture object, since the egg check reads
	/// Zone.instance.selectedFurniture directly.
	/// </summary>
	public override void UpdateUI(){
		// If egg on pad, disable put away button
        bool eggIsOnDancefloor = (Zone.instance.selectedFurniture.GetComponent<Furniture>() is DanceFloor) && (Zone.instance.selectedFurniture.GetComponent<Furniture>() as DanceFloor).hasEgg;
        if(eggIsOnDancefloor){
            ReturnToInventoryButton.Disable(false);
        } else {
            ReturnToInventoryButton.Enable(false);
        }

        // Set the number of filled dancefloor
        if (Zone.instance.selectedFurniture != null) {
            DanceFloor df = Zone.instance.selectedFurniture.GetComponent<DanceFloor>();
            if (df != null) {
                for (int i = 0; i < upgradeSpeedFills.Length; i++) {
                    // Fill i is shown when i + 1 is at most the level. Level 2 lights fills 0 and
                    // 1 and leaves fill 2 off.
                    upgradeSpeedFills[i].SetActive(i + 1 <= df.upgradeSpeedLevel);
                }
                if (df.upgradeSpeedLevel >= 3) {
                    upgradeSpeedButton.Disable(true);
                } else {
                    upgradeSpeedButton.Enable(true);
                }
            }
        }
    }

    public void ShowUpgradeSpeedConfirmation() {
        ButtonRelease("UpgradeSpeedConfirmation");
    }

    /// <summary>
    /// Show sets the put-away button state and initializes the rotation slider before base.Show.
    /// UpdateUI then repeats the same egg check.
    /// </summary>
    public override void Show() {
        // If egg on pad, disable put away button
        bool eggIsOnDancefloor = Zone.instance.selectedFurniture.GetComponent<Furniture>() is DanceFloor
            && (Zone.instance.selectedFurniture.GetComponent<Furniture>() as DanceFloor).hasEgg;
        if (eggIsOnDancefloor) {
			ReturnToInventoryButton.Disable(false);
		} else {
			ReturnToInventoryButton.Enable(false);
		}
        
        if(sliderRotation != null){
             sliderRotation.InitSliderOnSelect();
        }

		base.Show();
		UpdateUI();
	}
}
