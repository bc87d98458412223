// 3_Core's parts for the popups the server's messages queue (SequentialPopupManager): the close buttons of the
// star gift, star reward and friend's gift popups, in front so a touch reaches them; closing one shows the next.
using UnityEngine;

public static partial class Scenes
{
	static void MessagePopups(HUDManager hudManager)
	{
		foreach (string name in new[] { "Star_Gift_To_Share", "Star_Reward", "Gift_From_Friend" })
		{
			Button close = TapButton(Placeholders.Blank<Button>(hudManager.popupList.Find(p => p.name == name).popupPrefab.gameObject, "buttonClose"), "Hide", -150f, -230f);
			close.closesParent = false;
			close.transform.localPosition += Vector3.back * 5f;
		}
	}
}
