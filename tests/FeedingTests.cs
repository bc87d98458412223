using System.Text.RegularExpressions;
using Xunit;

/// <summary>Feeding a pet: food dragged from the food bar onto a pet, or dropped elsewhere and back into the inventory.</summary>
[Collection("GameServer")]
public class FeedingTests
{
	[Fact]
	public void FoodDraggedOntoAPetFeedsItAndFoodDroppedElsewhereReturns()
	{
		// Two carrots (energy 5, experience 2 each) and a hungry pet, Puff.
		string log = DenSave.RunPastTutorial("tap Tutorial_Dialog/buttonOK\nwait 1\ntap Tutorial_Dialog/buttonOK\nwait 1\n"
			+ "tap foodBtn\nwait 1\nshow\n"
			+ "drag 9002_Carrot Puff/mesh\nwait 1\nshow\n"
			+ "wait 6\ndrag 9001_Carrot PlantPatch3\nwait 2\nshow\n", s =>
		{
			for (int i = 0; i < 2; i++) s.playerData.inventory.serializableItems.Add(new BVModels.InventoryItemObj { defID = "300", guid = 9001 + i, ownedNumber = 1 });
			foreach (BVModels.BunnyState bunny in s.gameData.bunnyList.serializableItems.Values) { bunny.name = "Puff"; bunny.energy = 2f; }
			s.gameData.gameCamera.position.x = 13f; // the camera left over the pet
		});

		string[] shows = Regex.Split(log, "(?=level: 5_Main)");
		// The food bar lists the carrots with the energy they give.
		Assert.Contains("ModeBar_Inventory/scroller/buttonsGroup/9002_Carrot/groupPlant/labelEnergy: 5", shows[1]);
		Assert.Contains("den: pet Puff energy 2 experience 1000\ninventory: 2 food", shows[1]);
		// Dropped on the pet: it eats, gains energy and experience, and the carrot leaves the inventory.
		Assert.Contains("den: pet Puff at tile 13,0 (Eat Food From Drag)", shows[2]);
		Assert.Contains("den: pet Puff energy 7 experience 1002\ninventory: 1 food", shows[2]);
		// Dropped on a plant patch: nothing eats it, it returns to the inventory.
		Assert.Contains("den: pet Puff energy 7 experience 1002\ninventory: 1 food", shows[3]);
		Assert.DoesNotContain("Exception:", log);
	}
}
