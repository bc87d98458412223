/*
 * Shows one bunny interacting with the selected furniture: its name, icon, earning rate, energy
 * text and energy bar. Its Eject action removes that bunny by node ID, then clears the selection
 * when no bunnies remain or rearranges the popup otherwise.
 */
using UnityEngine;

public class Button_BunnyInteractItem : Button
{
	/// <summary>
	/// The node on parentPopup.selectedFurniture that Eject removes; -1 when unset.
	/// </summary>
	public int bunnyInteractNodeID = -1;
	
	public TextMesh labelName;
	public TextMesh labelEnergy;
	public TextMesh labelGemsPerMinute;
	public ProgressBar progressEnergy;
	
	public GameObject iconEarnEnergy;
	public GameObject iconEarnGems;
	
	public TextureLoader iconLoader;
	
	public Popup_Furniture_Interacting parentPopup;
	public FSMBunny bunnyFSM;
	
	public override void ButtonRelease(string inAction)
	{
		switch(inAction)
		{
			case "Eject":
				parentPopup.selectedFurniture.EjectBunnyAtID( bunnyInteractNodeID );
				
				// no bunnies? deselect stuff:
				if(parentPopup.selectedFurniture.InteractCount() == 0)
					Zone.instance.SelectTouchable(null);
				else
					parentPopup.RearrangePopup();
				
				break;
		}
		
		base.ButtonRelease(inAction);
	}
	
	public override void UpdateUI()
	{
		// UPDATE VALUES:
		labelName.text = bunnyFSM.name;
		
		iconLoader.SetTextureAndReload( bunnyFSM.itemDef.iconName, "" );
		
		// A positive energy rate is shown first. Otherwise the gems rate is shown, even when it is
		// zero.
		if(bunnyFSM.interactEnergyPerMinute > 0)
		{
			labelGemsPerMinute.text = LocalizationData.Format( "4546", bunnyFSM.interactEnergyPerMinute.ToString( "N1" ) );
			
			iconEarnGems.SetActiveRecursively(false);
			iconEarnEnergy.SetActiveRecursively(true);
		}
		else
		{
			labelGemsPerMinute.text = LocalizationData.Format( "4547", bunnyFSM.interactGemsPerMinute.ToString( "N1" ) );
			
			iconEarnGems.SetActiveRecursively(true);
			iconEarnEnergy.SetActiveRecursively(false);
		}
		
		string fixedEnergyString = bunnyFSM.energy.ToString("N1");
		
		// Drops the leading zero of small energies: 0.5 formats as "0.5" and becomes ".5".
		// Anything below 0.1, such as 0.04 (formatted "0.0"), shows as "0".
		if(fixedEnergyString.StartsWith("0"))
		{
			if(bunnyFSM.energy < 0.1)
				fixedEnergyString = "0";
			else
				fixedEnergyString = fixedEnergyString.Replace("0.", ".");
		}
		
		labelEnergy.text = LocalizationData.GetString("4200") + ": " + fixedEnergyString + "/" + bunnyFSM.maxEnergy;
		// The bar fraction is energy divided by maxEnergy, so 2.5 of 10 gives 0.25.
		progressEnergy.percentage = bunnyFSM.energy / bunnyFSM.maxEnergy;
		progressEnergy.InitProgressBarOnSelect();
    }
}
