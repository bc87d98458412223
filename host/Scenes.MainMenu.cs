// 4_MainMenu: MainMenuSceneControl, which picks the new-player popup, the saved user's menu, a buddy
// visit or the den; everything it looks up (HUD, popups, MainMenuButtons, splash) lives in 3_Core.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterMainMenuScene()
	{
		EngineHost.RegisterScene(SceneControl.GetSceneName(TTScene.MainMenu), MainMenu);
	}

	public static void MainMenu()
	{
		GameObject root = new GameObject("MainMenuSceneControl");
		MainMenuSceneControl control = root.AddComponent<MainMenuSceneControl>();
		control.monoSingletonInitList = new List<MonoSingletonNoCreateMB>();
		Placeholders.Fill(control);
	}
}
