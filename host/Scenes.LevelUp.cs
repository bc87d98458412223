// The level-up popup's prefab parts (3_Core HUD): its title strings, the intro, star and slate-fade
// animators beside it with the animations they play, and its close button.
using UnityEngine;

public static partial class Scenes
{
	static void LevelUpPopup(HUDManager hudManager)
	{
		Popup_Level_Up levelUp = (Popup_Level_Up)hudManager.popupList.Find(p => p.name == "Level_Up").popupPrefab;
		levelUp.congratulationsList.Add(LocalizationDefIds.C_LEVELUP_TITLE);
		TapButton(levelUp.closeButton, "Hide", 0f, -300f);
		Button_LevelUpItem item = levelUp.buttonTemplate.GetComponent<Button_LevelUpItem>();
		foreach (string clip in new[] { "level_up@slate", "level_up@slate_fast" }) item.slamAnimation.AddClip(new AnimationClip { name = clip, length = 0.5f }, clip);
		levelUp.buttonStarTemplate.GetComponent<Button_LevelUpItemStar>().slamAnimation.AddClip(new AnimationClip { name = "level_up@slate_stars", length = 0.5f }, "level_up@slate_stars");

		LevelUp_slateFade slateFade = HudChild<LevelUp_slateFade>(levelUp.gameObject, "LevelUp_slateFade");
		slateFade.slateFadeObject.AddComponent<Animation>().AddClip(new AnimationClip { name = "level_up@slate_fade", length = 0.5f }, "level_up@slate_fade");
		LevelUp_Initialize intro = HudChild<LevelUp_Initialize>(levelUp.gameObject, "LevelUp_Initialize");
		intro.slateFadeObject = slateFade.slateFadeObject;
		LevelUp_Stars stars = HudChild<LevelUp_Stars>(levelUp.gameObject, "LevelUp_Stars");
		stars.delay = 0.5f;
		foreach (GameObject star in new[] { stars.star1, stars.star2, stars.star3, stars.star4, stars.star5, stars.starScale1, stars.starScale2, stars.starScale3, stars.iconHop })
			star.AddComponent<Animation>();
		stars.iconHop.GetComponent<Animation>().AddClip(new AnimationClip { name = "iconHop", length = 0.3f }, "iconHop");
		// The tutorial's dialogs come first in the same popup queue: their OK closes them.
		Popup_OK_Dialog tutorialDialog = (Popup_OK_Dialog)hudManager.popupList.Find(p => p.name == "Tutorial_Dialog").popupPrefab;
		if (tutorialDialog.buttonOK.GetComponent<BoxCollider>() == null) TapButton(tutorialDialog.buttonOK, "Close", 0f, -150f).closesParent = false;
	}
}
