/*
 * Sets a store button's badge icons and bonus text from its item definition ID. For each bonus ID
 * it hides the new, sale and clearance icons, shows the bonus icon, and writes a percentage into
 * bonusAmountName and a localized label into bonusAmountType. Two IDs hide all four icons. Any
 * other ID only hides the bonus icon. All reads and writes go through buttonStore, which must be
 * assigned, with its itemDef set, before BonusAmountUI is called.
 */
using UnityEngine;


/// <summary>
/// This object should be attached to IAP buttons on the Bank popup, it will update the Bonus Amount Icon
/// and Text
/// </summary>
public class Bonus_Amount_Icon : MonoBehaviour
{
	/// <summary>
	/// Supplies itemDef.defID, which picks the switch case, and receives every icon and label
	/// change. A null reference here, or a null itemDef, fails on the switch itself.
	/// </summary>
	public Button_Store buttonStore;

	// use for sale bundles
	public void BonusAmountUI()
	{
		// 20% Bank 999, 60% Bank 960, Sale Bank 1000,  Sale Bank 1500, Free Bank
		switch( buttonStore.itemDef.defID )
		{
			// Every bonus case follows the same pattern: hide the three competing badges, show
			// iconBonus, then set the percentage text and a localized type label. The cases differ
			// only in the percentage string and the localization key.
			case "960": // 20% Bank 999
			{
				buttonStore.iconNew.SetActiveRecursively( false );
				buttonStore.iconSale.SetActiveRecursively( false );
				buttonStore.iconClearance.SetActiveRecursively( false );
				buttonStore.iconBonus.SetActiveRecursively( true );
				buttonStore.bonusAmountName.text = "+20%";
				buttonStore.bonusAmountType.text = LocalizationData.GetString( "4238" );
				break;
			}
				
			case "961": // 60% Bank 960
			{
				buttonStore.iconNew.SetActiveRecursively( false );
				buttonStore.iconSale.SetActiveRecursively( false );
				buttonStore.iconClearance.SetActiveRecursively( false );
				buttonStore.iconBonus.SetActiveRecursively( true );
				buttonStore.bonusAmountName.text = "+60%";
				buttonStore.bonusAmountType.text = LocalizationData.GetString( "4238" );
				break;
			}
				
			case "962": // Sale Bank 1000
			{
				buttonStore.iconNew.SetActiveRecursively( false );
				buttonStore.iconSale.SetActiveRecursively( false );
				buttonStore.iconClearance.SetActiveRecursively( false );
				buttonStore.iconBonus.SetActiveRecursively( true );
				buttonStore.bonusAmountName.text = "+100%";
				buttonStore.bonusAmountType.text = LocalizationData.GetString( "4238" );
				break;
			}
				
			case "963": // Sale Bank 1500
			{
				buttonStore.iconNew.SetActiveRecursively( false );
				buttonStore.iconSale.SetActiveRecursively( false );
				buttonStore.iconClearance.SetActiveRecursively( false );
				buttonStore.iconBonus.SetActiveRecursively( true );
				buttonStore.bonusAmountName.text = "+120%";
				buttonStore.bonusAmountType.text = LocalizationData.GetString( "4238" );
				break;
			}

			// From this case through "968" the type label uses key "4180" instead of "4238". So
			// the same percentage text, such as "+20%" here and in case "960", is shown with a
			// different label.
			case "965": // 20% Star Bank
			{
				buttonStore.iconNew.SetActiveRecursively( false );
				buttonStore.iconSale.SetActiveRecursively( false );
				buttonStore.iconClearance.SetActiveRecursively( false );
				buttonStore.iconBonus.SetActiveRecursively( true );
				buttonStore.bonusAmountName.text = "+20%";
				buttonStore.bonusAmountType.text = LocalizationData.GetString( "4180" );
				break;
			}
				
			case "966": // 100% Star Bank
			{
				buttonStore.iconNew.SetActiveRecursively( false );
				buttonStore.iconSale.SetActiveRecursively( false );
				buttonStore.iconClearance.SetActiveRecursively( false );
				buttonStore.iconBonus.SetActiveRecursively( true );
				buttonStore.bonusAmountName.text = "+100%";
				buttonStore.bonusAmountType.text = LocalizationData.GetString( "4180" );
				break;
			}

			case "967": // 200% Star Bank
			{
				buttonStore.iconNew.SetActiveRecursively( false );
				buttonStore.iconSale.SetActiveRecursively( false );
				buttonStore.iconClearance.SetActiveRecursively( false );
				buttonStore.iconBonus.SetActiveRecursively( true );
				buttonStore.bonusAmountName.text = "+200%";
				buttonStore.bonusAmountType.text = LocalizationData.GetString( "4180" );
				break;
			}

			case "968": // 300% Star Bank
			{
				buttonStore.iconNew.SetActiveRecursively( false );
				buttonStore.iconSale.SetActiveRecursively( false );
				buttonStore.iconClearance.SetActiveRecursively( false );
				buttonStore.iconBonus.SetActiveRecursively( true );
				buttonStore.bonusAmountName.text = "+300%";
				buttonStore.bonusAmountType.text = LocalizationData.GetString( "4180" );
				break;
			}

			// These two IDs show no badge at all. The bonus labels are not written, so they keep
			// whatever text they held before.
			case "964": // Free Bank
			{
				buttonStore.iconNew.SetActiveRecursively( false );
				buttonStore.iconSale.SetActiveRecursively( false );
				buttonStore.iconClearance.SetActiveRecursively( false );
				buttonStore.iconBonus.SetActiveRecursively( false );
				break;
			}
			case "959": // 0% Bank
			{
				buttonStore.iconNew.SetActiveRecursively( false );
				buttonStore.iconSale.SetActiveRecursively( false );
				buttonStore.iconClearance.SetActiveRecursively( false );
				buttonStore.iconBonus.SetActiveRecursively( false );
				break;
			}
			// Unlisted IDs only hide the bonus icon. The new, sale and clearance icons keep
			// whatever state they already had.
			default:
			{
				buttonStore.iconBonus.SetActiveRecursively( false );
				break;
			}
		}
	}
}
