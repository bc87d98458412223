using UnityEngine;

/// <summary>
/// The egg a dance floor lays when breeding ends. Tapped, it hatches: the baby bunny of its species
/// joins the den and the birth popup shows it.
/// </summary>
public class Egg : Furniture
{
	[System.NonSerialized]
	public BreedSpeciesDef breedSpeciesDef;
	public int musicTrackID;
	[System.NonSerialized]
	public DanceFloor danceFloor;

	public override void Init(int inGuid = -1)
	{
		isAnEgg = true;
		base.Init(inGuid);
	}

	public override bool TouchRelease()
	{
		Hatch();
		return true;
	}

	public void Hatch()
	{
		InventoryItemDef bunnyDef = MonoSingleton<ItemData>.instance.GetBunnyItemDefWithSpeciesID(breedSpeciesDef.defID, musicTrackID);
		Debug.Log("Egg hatches into " + breedSpeciesDef.storeName);

		BunnySpawnProps props = new BunnySpawnProps();
		props.guid = MonoSingletonNoCreate<NetworkControl>.instance.guidControl.requestGUID("normal");
		props.tilePos = new Vector2(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(-transform.position.y));
		props.bunnyDefID = bunnyDef.defID;
		props.experience = 0;
		props.energy = 10f;
		MonoSingleton<BunnySpawner>.instance.SpawnBunny(props);
		CountData.instance.IncrementCount(breedSpeciesDef.defID, CountType.BunnyOwned, 1);
		LoggingControl.logInventoryAction(props.guid, LogInvItemType.Bunny, bunnyDef.defID, LogInvAction.PlaceInWorldOrFeed, 0, -1);
		AudioManager.PlaySound("Bunny Birth", transform.position);
		MonoSingleton<FXManager>.instance.CreateDroppedEffect("Portal_Burst", 0f, 0.5f, 3f, transform.position, Quaternion.identity);

		if (danceFloor != null)
		{
			danceFloor.EggHatched();
		}

		Popup_Bunny_Birth popupBirth = (Popup_Bunny_Birth)HUDManager.instance.GetPopupPrefabWithName("Bunny_Birth");
		popupBirth.itemDef = bunnyDef;
		popupBirth.breedSpeciesDef = breedSpeciesDef;
		HUDManager.instance.ShowPopup("Bunny_Birth");

		zone.SelectTouchable(null);
		zone.furnitureCount--;
		FurnitureDataControl.instance.dataManager.removeChild(this);
		TouchUnregister();
		// Taken out of the furniture group now, so the egg count drops this frame and the top bar's
		// pet count counts the baby alone.
		transform.parent = null;
		PlayerData.instance.UpdatePlayerUI();
		Destroy(gameObject);
	}
}
