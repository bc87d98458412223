// The tutorial's scene data (5_Main): the den's first room the tutorial has the new pet dig, 17 earth
// tiles from the surface row down to the geode's four (its mine opens once they are dug), clear of
// the HUD's bars under the tutorial's camera; the 16th the tile its arrow points at when the pet's
// energy runs short.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void TutorialScene(FSMTutorial fsm)
	{
		fsm.initialDenTiles = new List<Vector2>
		{
			new Vector2(2, 1), new Vector2(3, 1), new Vector2(1, 2), new Vector2(2, 2), new Vector2(3, 2),
			new Vector2(2, 3), new Vector2(3, 3), new Vector2(4, 3), new Vector2(2, 4), new Vector2(3, 4), new Vector2(4, 4), new Vector2(5, 4),
			new Vector2(2, 5), new Vector2(3, 5), new Vector2(4, 5), new Vector2(5, 5), new Vector2(6, 5),
		};
		// The second room, dug for Peck's mini tramp: on from the den's bottom row to the tile its arrow points at (10,4).
		fsm.digRoomTiles = new List<Vector2>
		{
			new Vector2(7, 5), new Vector2(8, 5), new Vector2(9, 5), new Vector2(10, 5), new Vector2(11, 5),
			new Vector2(8, 4), new Vector2(9, 4), new Vector2(10, 4), new Vector2(11, 4), new Vector2(9, 3), new Vector2(10, 3),
		};
		// The market's store on the surface, under the tutorial's market camera: a tap opens the shop.
		fsm.storeModel = new GameObject("StoreModel");
		fsm.storeModel.transform.position = new Vector3(1f, 1f, 0f);
		fsm.storeModel.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 1f);
		fsm.storeModel.AddComponent<StoreButton>().touchUsingHUDCamera = false;
	}

	/// <summary>Peck's dialogs show over the bar of the step they tell of, which stays open under them.</summary>
	static void TutorialPopups(HUDManager hudManager)
	{
		foreach (string name in new[] { "Tutorial_Dialog", "Tutorial_Dialog_No_Ok" })
			hudManager.popupList.Find(p => p.name == name).hidesUI = false;
		// Peck's gift (the mini tramp): its close button takes the gift into the inventory and shows the next popup.
		Button giftClose = TapButton(Placeholders.Blank<Button>(hudManager.popupList.Find(p => p.name == "Gift").popupPrefab.gameObject, "buttonClose"), "Hide", -150f, -230f);
		giftClose.closesParent = false;
		giftClose.transform.localPosition += Vector3.back * 5f;
		// The mode bars' own arrows (the furniture bar's points at the tutorial's furniture), as the tutorial's arrow templates.
		foreach (HUDPopupItem item in hudManager.popupList)
		{
			Popup_ModeBar_Inventory bar = item.popupPrefab as Popup_ModeBar_Inventory;
			if (bar == null || bar.arrow.arrow.GetComponent<Renderer>() != null) continue;
			Placeholders.Fill(bar.arrow.gameObject.AddComponent<ResizeToLabel>());
			bar.arrow.gameObject.AddComponent<ZLayer>();
			bar.arrow.arrow.gameObject.AddComponent<Renderer>();
			bar.arrow.backdrop.gameObject.AddComponent<Renderer>();
		}
	}
}
