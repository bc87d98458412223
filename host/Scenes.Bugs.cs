// The bug log (3_Core HUD): the left bar's bug button opens Bug_Log, a card for each bug pattern with
// the number caught (Button_BugItem labels), closed by its close button. `show` lists the bugs in the
// den with their pattern and tile.
using System.Text;
using UnityEngine;

public static partial class Scenes
{
	static void BugPopups(HUDManager hudManager)
	{
		TapButton(hudManager.leftButtons.bugLogBtn, "Show:Bug_Log", 60f, 210f).targetResponder = hudManager;
		hudManager.leftButtons.bugLogBtn.closesParent = false;
		Popup_Bugs bugLog = (Popup_Bugs)hudManager.GetPopupPrefabWithName("Bug_Log");
		TapButton(Placeholders.Blank<Button>(bugLog.gameObject, "buttonClose"), "Hide", 300f, 300f);
		if (!Game.showParts.Contains(ShowBugs)) Game.showParts.Add(ShowBugs);
	}

	/// <summary>For `show`: each bug in the den, its pattern and its tile.</summary>
	static void ShowBugs(StringBuilder sb)
	{
		if (Zone.instance == null) return;
		foreach (Transform t in Zone.instance.bugGroup)
		{
			FSMBug bug = t.GetComponent<FSMBug>();
			if (bug != null) sb.Append("den: bug ").Append(t.name).Append(" pattern ").Append(bug.patternID).Append(" at ")
				.Append(Mathf.RoundToInt(t.position.x)).Append(',').Append(Mathf.RoundToInt(-t.position.y)).Append('\n');
		}
	}
}
